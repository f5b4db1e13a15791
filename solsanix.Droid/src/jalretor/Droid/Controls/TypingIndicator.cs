using System.Collections.Generic;
using Android.Views.Animations;
using Android.Widget;

namespace jalretor.Droid.Controls
{
    /// <summary>Fades the typing dots in and out one after another, each cycle taking animationTime ms.</summary>
    public class TypingIndicator
    {
        private readonly List<ImageView> _dots;
        private readonly int _animationTime;

        public TypingIndicator(List<ImageView> dots, int animationTime)
        {
            _dots = dots;
            _animationTime = animationTime;
        }

        public void animate()
        {
            for (int i = 0; i < _dots.Count; i++)
            {
                var fade = new AlphaAnimation(1f, 0.2f)
                {
                    Duration = _animationTime / 2,
                    StartOffset = i * _animationTime / _dots.Count,
                    RepeatMode = RepeatMode.Reverse,
                    RepeatCount = Animation.Infinite
                };
                _dots[i].StartAnimation(fade);
            }
        }
    }
}
