using System;

namespace Welrinor
{
    /// <summary>A dialog that reports the pressed button's text when it closes.</summary>
    public interface IWelrinorDialog
    {
        void SubscribeClosed(Action<string> subscriber);
        void ButtonClicked(string text);
    }
}
