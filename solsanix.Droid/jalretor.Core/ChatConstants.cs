namespace jalretor.Core.Constants
{
    public static class ChatConstants
    {
        public enum Fonts
        {
            AvenirBody,
            AvenirTime,
            AvenirGroupName,
            AvenirDate,
            AvenirChannels,
            NierGothicNoKern
        }
    }
}
