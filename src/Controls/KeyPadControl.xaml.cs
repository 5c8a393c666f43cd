/*
 * Turns clicks and holds from its KeyControl children into string events for the keypad's owner. A
 * click plays the tone player for the key's Digit and then raises KeyClick with that digit. A hold
 * raises KeyHold with the first character of the key's Chars.
 */
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Controls;

// To learn more about WinUI, the WinUI project structure,
// and more about our project templates, see: http://aka.ms/winui-project-info.

namespace WelbeTix.Controls
{
    public sealed partial class KeyPadControl : UserControl
    {
        public delegate void KeyClickHandler(object sender, string key);
        public delegate void KeyHoldHandler(object sender, string key);

        public event KeyClickHandler KeyClick;
        public event KeyHoldHandler KeyHold;

        public KeyPadControl()
        {
            InitializeComponent();
        }

        protected void KeyControl_Click(object sender, RoutedEventArgs e)
        {
            // The sender must be a KeyControl, and its Digit text is the key that is passed on.
            string key = ((KeyControl)sender).Digit;

            // Each of the twelve keys 0-9, * and # plays its own media element. Any other Digit
            // plays nothing but is still reported through KeyClick.
            switch (key)
            {
                case "1":
                    dtmfsound1.MediaPlayer.Play();
                    break;
                case "2":
                    dtmfsound2.MediaPlayer.Play();
                    break;
                case "3":
                    dtmfsound3.MediaPlayer.Play();
                    break;
                case "4":
                    dtmfsound4.MediaPlayer.Play();
                    break;
                case "5":
                    dtmfsound5.MediaPlayer.Play();
                    break;
                case "6":
                    dtmfsound6.MediaPlayer.Play();
                    break;
                case "7":
                    dtmfsound7.MediaPlayer.Play();
                    break;
                case "8":
                    dtmfsound8.MediaPlayer.Play();
                    break;
                case "9":
                    dtmfsound9.MediaPlayer.Play();
                    break;
                case "0":
                    dtmfsound0.MediaPlayer.Play();
                    break;
                case "*":
                    dtmfsoundAsterisk.MediaPlayer.Play();
                    break;
                case "#":
                    dtmfsoundHash.MediaPlayer.Play();
                    break;
            }

            if (KeyClick != null)
            {
                KeyClick(this, key);
            }
        }

        protected void KeyControl_Hold(object sender, RoutedEventArgs e)
        {
            // Only the first character of Chars is used, so Chars "ABC" reports "A". A key that
            // can be held therefore needs a non-empty Chars.
            string key = ((KeyControl)sender).Chars[0].ToString();
            if (KeyHold != null)
            {
                KeyHold(this, key);
            }
        }
    }
}
