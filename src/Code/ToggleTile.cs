/*
 * A CheckBox subclass that adds styling dependency properties for a tile that can be toggled. They
 * cover a title with its font size, text and image margins, text wrapping, a normal and an
 * inverted image, image stretch and a bottom line's visibility. Checked state and toggling come
 * from CheckBox, and DefaultStyleKey is set so the style keyed to ToggleTile is applied. No
 * property has a change callback, so their only effect comes through a template that binds to
 * them.
 */
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Markup;
using Microsoft.UI.Xaml.Media;
using Microsoft.UI.Xaml.Controls;
using Vsn.Ng.LogTrace;

namespace WelbeTix.Code
{
    /// <summary>
    /// Child elements written inside the tag in XAML are assigned to the inherited Content
    /// property.
    /// </summary>
    [ContentPropertyAttribute(Name="Content")]
    public class ToggleTile : CheckBox
    {
        #region Construction
        public ToggleTile()
        {
            // Selects the default style registered for ToggleTile instead of the one for CheckBox.
            this.DefaultStyleKey = typeof(WelbeTix.Code.ToggleTile);
          
        }

        /// <summary>
        /// Margins are stored as strings defaulting to "0", not as Thickness values.
        /// </summary>
        public static readonly DependencyProperty TextMarginProperty =
            DependencyProperty.Register("TextMargin", typeof(string), typeof(ToggleTile),
            new PropertyMetadata("0"));
        public string TextMargin
        {
            get { return (string) GetValue(TextMarginProperty); }
            set { SetValue(TextMarginProperty, value); }
        }

        public static readonly DependencyProperty ImageMarginProperty =
            DependencyProperty.Register("ImageMargin", typeof(string), typeof(ToggleTile),
            new PropertyMetadata("0"));
        public string ImageMargin
        {
            get { return (string)GetValue(ImageMarginProperty); }
            set { SetValue(ImageMarginProperty, value); }
        }

        /// <summary>
        /// Title starts as an empty string and TitleSize at 24; unlike SimpleTileEx, this class has
        /// no subtitle or text alignment properties.
        /// </summary>
        public static readonly DependencyProperty TitleProperty =
            DependencyProperty.Register("Title", typeof(string), typeof(ToggleTile),
            new PropertyMetadata(""));
        public string Title
        {
            get { return (string)GetValue(TitleProperty); }
            set { SetValue(TitleProperty, value); }
        }

        public static readonly DependencyProperty TitleSizeProperty =
            DependencyProperty.Register("TitleSize", typeof(double), typeof(ToggleTile),
            new PropertyMetadata(24.0d));
        public double TitleSize
        {
            get { return (double)GetValue(TitleSizeProperty); }
            set { SetValue(TitleSizeProperty, value); }
        }
           
        /// <summary>
        /// Defaults to Wrap, unlike the NoWrap default of a TextBlock.
        /// </summary>
        public static readonly DependencyProperty TextWrappingProperty =
            DependencyProperty.Register("TextWrapping", typeof(TextWrapping), typeof(ToggleTile),
            new PropertyMetadata(TextWrapping.Wrap));
        public TextWrapping TextWrapping
        {
            get { return (TextWrapping)GetValue(TextWrappingProperty); }
            set { SetValue(TextWrappingProperty, value); }
        }
        /// <summary>
        /// Both images default to null, and this class never switches between them, not even when
        /// IsChecked changes.
        /// </summary>
        public static readonly DependencyProperty ImageSourceProperty =
            DependencyProperty.Register("ImageSource", typeof(ImageSource), typeof(ToggleTile),
            new PropertyMetadata(null));
        public ImageSource ImageSource
        {
            get { return (ImageSource)GetValue(ImageSourceProperty); }
            set { SetValue(ImageSourceProperty, value); }
        }
        public static readonly DependencyProperty InvertedImageSourceProperty =
            DependencyProperty.Register("InvertedImageSource", typeof(ImageSource), typeof(ToggleTile),
            new PropertyMetadata(null));
        public ImageSource InvertedImageSource
        {
            get { return (ImageSource)GetValue(InvertedImageSourceProperty); }
            set { SetValue(InvertedImageSourceProperty, value); }
        }
        /// <summary>
        /// Stretch.None draws the image at its natural size without scaling.
        /// </summary>
        public static readonly DependencyProperty ImageStretchProperty =
            DependencyProperty.Register("ImageStretch", typeof(Stretch), typeof(ToggleTile),
            new PropertyMetadata(Stretch.None));
        public Stretch ImageStretch
        {
            get { return (Stretch)GetValue(ImageStretchProperty); }
            set { SetValue(ImageStretchProperty, value); }
        }
        /// <summary>
        /// Collapsed by default, so the bottom line takes no layout space until it is made Visible.
        /// </summary>
        public static readonly DependencyProperty BottomLineVisibilityProperty =
            DependencyProperty.Register("BottomLineVisibility", typeof(Visibility), typeof(ToggleTile),
            new PropertyMetadata(Visibility.Collapsed));
        public Visibility BottomLineVisibility
        {
            get { return (Visibility)GetValue(BottomLineVisibilityProperty); }
            set { SetValue(BottomLineVisibilityProperty, value); }
        }
        #endregion
    }
}
