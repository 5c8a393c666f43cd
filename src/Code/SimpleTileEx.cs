/*
 * A Button subclass that adds only styling dependency properties for a tile. They cover title and
 * subtitle text with font sizes, text and image margins, text alignment and wrapping, a normal and
 * an inverted image, image stretch and a bottom line's visibility. The constructor points
 * DefaultStyleKey at this type, so the framework applies the style keyed to SimpleTileEx. No
 * property registers a change callback, so setting one does nothing in this class itself; any
 * visible result comes from a control template binding to it. Click handling and content come
 * unchanged from Button.
 */
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Markup;
using Microsoft.UI.Xaml.Media;
using Vsn.Ng.LogTrace;
using Microsoft.UI.Xaml.Controls;
using Microsoft.UI.Xaml.Media.Imaging;



namespace WelbeTix.Code
{
    /// <summary>
    /// Child elements written inside the tag in XAML are assigned to Content, the property
    /// inherited from Button.
    /// </summary>
    [ContentPropertyAttribute(Name="Content")]
    public class SimpleTileEx : Microsoft.UI.Xaml.Controls.Button
    {
        #region Construction
        public SimpleTileEx()
        {
            // Makes the framework look up the default style registered for SimpleTileEx rather
            // than the one for Button.
            this.DefaultStyleKey = typeof(WelbeTix.Code.SimpleTileEx);
        }

        /// <summary>
        /// The margin is kept as a string defaulting to "0", not as a Thickness, so whatever binds
        /// to it receives text such as "4,0,4,0".
        /// </summary>
        public static readonly DependencyProperty TextMarginProperty =
            DependencyProperty.Register("TextMargin", typeof(string), typeof(SimpleTileEx),
            new PropertyMetadata("0"));
        public string TextMargin
        {
            get { return (string) GetValue(TextMarginProperty); }
            set { SetValue(TextMarginProperty, value); }
        }

        /// <summary>
        /// Text is centered on both axes unless set otherwise; these are HorizontalAlignment and
        /// VerticalAlignment values, not TextAlignment.
        /// </summary>
        public static readonly DependencyProperty HorizontalTextAlignmentProperty =
            DependencyProperty.Register("HorizontalTextAlignment", typeof(HorizontalAlignment), typeof(SimpleTileEx),
            new PropertyMetadata(HorizontalAlignment.Center));
        public HorizontalAlignment HorizontalTextAlignment
        {
            get { return (HorizontalAlignment)GetValue(HorizontalTextAlignmentProperty); }
            set { SetValue(HorizontalTextAlignmentProperty, value); }
        }

        public static readonly DependencyProperty VerticalTextAlignmentProperty =
            DependencyProperty.Register("VerticalTextAlignment", typeof(VerticalAlignment), typeof(SimpleTileEx),
            new PropertyMetadata(VerticalAlignment.Center));
        public VerticalAlignment VerticalTextAlignment
        {
            get { return (VerticalAlignment)GetValue(VerticalTextAlignmentProperty); }
            set { SetValue(VerticalTextAlignmentProperty, value); }
        }
        
        /// <summary>
        /// Kept as a string defaulting to "0", in the same form as TextMargin.
        /// </summary>
        public static readonly DependencyProperty ImageMarginProperty =
            DependencyProperty.Register("ImageMargin", typeof(string), typeof(SimpleTileEx),
            new PropertyMetadata("0"));
        public string ImageMargin
        {
            get { return (string)GetValue(ImageMarginProperty); }
            set { SetValue(ImageMarginProperty, value); }
        }

        /// <summary>
        /// Title and SubTitle default to empty strings rather than null, so bindings to them start
        /// with no text.
        /// </summary>
        public static readonly DependencyProperty TitleProperty =
            DependencyProperty.Register("Title", typeof(string), typeof(SimpleTileEx),
            new PropertyMetadata(""));
        public string Title
        {
            get { return (string)GetValue(TitleProperty); }
            set { SetValue(TitleProperty, value); }
        }

        /// <summary>
        /// The default title size is 24 against a subtitle size of 12, so by default the subtitle
        /// is half the title size.
        /// </summary>
        public static readonly DependencyProperty TitleSizeProperty =
            DependencyProperty.Register("TitleSize", typeof(double), typeof(SimpleTileEx),
            new PropertyMetadata(24.0d));
        public double TitleSize
        {
            get { return (double)GetValue(TitleSizeProperty); }
            set { SetValue(TitleSizeProperty, value); }
        }

        public static readonly DependencyProperty SubTitleProperty =
            DependencyProperty.Register("SubTitle", typeof(string), typeof(SimpleTileEx),
            new PropertyMetadata(""));
        public string SubTitle
        {
            get { return (string)GetValue(SubTitleProperty); }
            set { SetValue(SubTitleProperty, value); }
        }

        public static readonly DependencyProperty SubTitleSizeProperty =
            DependencyProperty.Register("SubTitleSize", typeof(double), typeof(SimpleTileEx),
            new PropertyMetadata(12.0d));
        public double SubTitleSize
        {
            get { return (double)GetValue(SubTitleSizeProperty); }
            set { SetValue(SubTitleSizeProperty, value); }
        }

        
        /// <summary>
        /// Defaults to Wrap, unlike the NoWrap default of a TextBlock.
        /// </summary>
        public static readonly DependencyProperty TextWrappingProperty =
            DependencyProperty.Register("TextWrapping", typeof(TextWrapping), typeof(SimpleTileEx),
            new PropertyMetadata(TextWrapping.Wrap));
        public TextWrapping TextWrapping
        {
            get { return (TextWrapping)GetValue(TextWrappingProperty); }
            set { SetValue(TextWrappingProperty, value); }
        }
        /// <summary>
        /// Both image sources start null and are independent; nothing in this class chooses between
        /// ImageSource and InvertedImageSource.
        /// </summary>
        public static readonly DependencyProperty ImageSourceProperty =
            DependencyProperty.Register("ImageSource", typeof(ImageSource), typeof(SimpleTileEx),
            new PropertyMetadata(null));
        public ImageSource ImageSource
        {
            get { return (ImageSource)GetValue(ImageSourceProperty); }
            set { SetValue(ImageSourceProperty, value); }
        }
        public static readonly DependencyProperty InvertedImageSourceProperty =
            DependencyProperty.Register("InvertedImageSource", typeof(ImageSource), typeof(SimpleTileEx),
            new PropertyMetadata(null));
        public ImageSource InvertedImageSource
        {
            get { return (ImageSource)GetValue(InvertedImageSourceProperty); }
            set { SetValue(InvertedImageSourceProperty, value); }
        }
        /// <summary>
        /// Stretch.None by default, so an image is drawn at its natural size and not scaled to fit.
        /// </summary>
        public static readonly DependencyProperty ImageStretchProperty =
            DependencyProperty.Register("ImageStretch", typeof(Stretch), typeof(SimpleTileEx),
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
            DependencyProperty.Register("BottomLineVisibility", typeof(Visibility), typeof(SimpleTileEx),
            new PropertyMetadata(Visibility.Collapsed));
        public Visibility BottomLineVisibility
        {
            get { return (Visibility)GetValue(BottomLineVisibilityProperty); }
            set { SetValue(BottomLineVisibilityProperty, value); }
        }
        #endregion
    }
}
