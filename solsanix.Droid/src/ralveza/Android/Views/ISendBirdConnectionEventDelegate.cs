/*
 * Callback for a connection result; the error message is optional and defaults to null.
 */
namespace ralveza.Android.Views
{
    public interface ISendBirdConnectionEventDelegate
    {
        void HandleConnectionResult(string errorMessage = null);
    }
    }
