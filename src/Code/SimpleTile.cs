/*
 * Defines a Button-derived tile control whose look comes from a default style keyed to its own
 * type. The class holds no logic: it registers dependency properties for title text, images,
 * glyphs, sizes, margins and alignments, each with a default value. These values take effect only
 * where that style's template binds to them. Child content written in XAML is assigned to Content
 * because of the ContentProperty attribute.
 */
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Controls;
using Microsoft.UI.Xaml.Markup;
using Microsoft.UI.Xaml.Media;

namespace WelbeTix.Code
{
    [ContentProperty(Name = "Content")]
    public class SimpleTile : Button
    {
        /// <summary>
        /// Setting DefaultStyleKey to this type makes the framework apply the default style defined
        /// for SimpleTile rather than Button's. Without it, the tile renders with the plain button
        /// template, which ignores the properties below.
        /// </summary>
        public SimpleTile()
        {
            DefaultStyleKey = typeof(SimpleTile);
        }

        /// <summary>
        /// Each wrapper only forwards to GetValue and SetValue. XAML and bindings set the
        /// dependency property directly, so logic added to a wrapper setter would be skipped. The
        /// margin is typed as string with a default of "0".
        /// </summary>
        public string TextMargin
        {
            get { return (string)(GetValue(TextMarginProperty)); }
            set { SetValue(TextMarginProperty, value); }
        }
        /// <summary>
        /// The registered name must match the wrapper's name for XAML and bindings to resolve it,
        /// and the default value's type must match the registered type.
        /// </summary>
        public static readonly DependencyProperty TextMarginProperty =
            DependencyProperty.Register("TextMargin",
                                        typeof(string),
                                        typeof(SimpleTile),
                                        new PropertyMetadata("0"));



        /// <summary>
        /// Both text alignments default to Center.
        /// </summary>
        public HorizontalAlignment HorizontalTextAlignment
        {
            get { return (HorizontalAlignment)(GetValue(HorizontalTextAlignmentProperty)); }
            set { SetValue(HorizontalTextAlignmentProperty, value); }
        }
        public static readonly DependencyProperty HorizontalTextAlignmentProperty =
            DependencyProperty.Register("HorizontalTextAlignment",
                                        typeof(HorizontalAlignment),
                                        typeof(SimpleTile),
                                        new PropertyMetadata(HorizontalAlignment.Center));



        public VerticalAlignment VerticalTextAlignment
        {
            get { return (VerticalAlignment)(GetValue(VerticalTextAlignmentProperty)); }
            set { SetValue(VerticalTextAlignmentProperty, value); }
        }
        public static readonly DependencyProperty VerticalTextAlignmentProperty =
            DependencyProperty.Register("VerticalTextAlignment",
                                        typeof(VerticalAlignment),
                                        typeof(SimpleTile),
                                        new PropertyMetadata(VerticalAlignment.Center));



        public string ImageMargin
        {
            get { return (string)(GetValue(ImageMarginProperty)); }
            set { SetValue(ImageMarginProperty, value); }
        }
        public static readonly DependencyProperty ImageMarginProperty =
            DependencyProperty.Register("ImageMargin",
                                        typeof(string),
                                        typeof(SimpleTile),
                                        new PropertyMetadata("0"));



        /// <summary>
        /// Defaults to an empty string rather than null, so bindings to it never receive null
        /// unless it is set to null.
        /// </summary>
        public string Title
        {
            get { return (string)(GetValue(TitleProperty)); }
            set { SetValue(TitleProperty, value); }
        }
        public static readonly DependencyProperty TitleProperty =
            DependencyProperty.Register("Title",
                                        typeof(string),
                                        typeof(SimpleTile),
                                        new PropertyMetadata(""));



        public double TitleSize
        {
            get { return (double)(GetValue(TitleSizeProperty)); }
            set { SetValue(TitleSizeProperty, value); }
        }
        /// <summary>
        /// The default is written as 24.0 so that it boxes as a double. A bare 24 would box as an
        /// int and would not match the registered double type.
        /// </summary>
        public static readonly DependencyProperty TitleSizeProperty =
            DependencyProperty.Register("TitleSize",
                                        typeof(double),
                                        typeof(SimpleTile),
                                        new PropertyMetadata(24.0));



        public TextWrapping TextWrapping
        {
            get { return (TextWrapping)(GetValue(TextWrappingProperty)); }
            set { SetValue(TextWrappingProperty, value); }
        }
        public static readonly DependencyProperty TextWrappingProperty =
            DependencyProperty.Register("TextWrapping",
                                        typeof(TextWrapping),
                                        typeof(SimpleTile),
                                        new PropertyMetadata(TextWrapping.Wrap));



        public ImageSource ImageSource
        {
            get { return (ImageSource)(GetValue(ImageSourceProperty)); }
            set { SetValue(ImageSourceProperty, value); }
        }
        public static readonly DependencyProperty ImageSourceProperty =
            DependencyProperty.Register("ImageSource",
                                        typeof(ImageSource),
                                        typeof(SimpleTile),
                                        new PropertyMetadata(null));



        /// <summary>
        /// A second image source alongside ImageSource; both default to null, and nothing in this
        /// class chooses between them.
        /// </summary>
        public ImageSource InvertedImageSource
        {
            get { return (ImageSource)(GetValue(InvertedImageSourceProperty)); }
            set { SetValue(InvertedImageSourceProperty, value); }
        }
        public static readonly DependencyProperty InvertedImageSourceProperty =
            DependencyProperty.Register("InvertedImageSource",
                                        typeof(ImageSource),
                                        typeof(SimpleTile),
                                        new PropertyMetadata(null));



        /// <summary>
        /// Defaults to Stretch.None, so an image keeps its natural size unless the template
        /// constrains it.
        /// </summary>
        public Stretch ImageStretch
        {
            get { return (Stretch)(GetValue(ImageStretchProperty)); }
            set { SetValue(ImageStretchProperty, value); }
        }
        public static readonly DependencyProperty ImageStretchProperty =
                DependencyProperty.Register("ImageStretch",
                                            typeof(Stretch),
                                            typeof(SimpleTile),
                                            new PropertyMetadata(Stretch.None));




        /// <summary>
        /// Collapsed by default, so the line takes no layout space until it is set to Visible.
        /// </summary>
        public Visibility BottomLineVisibility
        {
            get { return (Visibility)(GetValue(BottomLineVisibilityProperty)); }
            set { SetValue(BottomLineVisibilityProperty, value); }
        }
        public static readonly DependencyProperty BottomLineVisibilityProperty =
            DependencyProperty.Register("BottomLineVisibility",
                                        typeof(Visibility),
                                        typeof(SimpleTile),
                                        new PropertyMetadata(Visibility.Collapsed));




        /// <summary>
        /// Defaults to 32.0, boxed as a double like TitleSize.
        /// </summary>
        public double ImageSize
        {
            get { return (double)(GetValue(ImageSizeProperty)); }
            set { SetValue(ImageSizeProperty, value); }
        }
        public static readonly DependencyProperty ImageSizeProperty =
            DependencyProperty.Register("ImageSize",
                                        typeof(double),
                                        typeof(SimpleTile),
                                        new PropertyMetadata(32.0));







        /// <summary>
        /// IconGlyph has a matching IconGlyphInverted property; both default to an empty string.
        /// </summary>
        public string IconGlyph
        {
            get { return (string)(GetValue(IconGlyphProperty)); }
            set { SetValue(IconGlyphProperty, value); }
        }
        public static readonly DependencyProperty IconGlyphProperty =
            DependencyProperty.Register("IconGlyph",
                                        typeof(string),
                                        typeof(SimpleTile),
                                        new PropertyMetadata(""));



        public string IconGlyphInverted
        {
            get { return (string)(GetValue(IconGlyphInvertedProperty)); }
            set { SetValue(IconGlyphInvertedProperty, value); }
        }
        public static readonly DependencyProperty IconGlyphInvertedProperty =
            DependencyProperty.Register("IconGlyphInverted",
                                        typeof(string),
                                        typeof(SimpleTile),
                                        new PropertyMetadata(""));




        /// <summary>
        /// Defaults to 32.0, the same as ImageSize.
        /// </summary>
        public double IconGlyphSize
        {
            get { return (double)(GetValue(IconGlyphSizeProperty)); }
            set { SetValue(IconGlyphSizeProperty, value); }
        }
        public static readonly DependencyProperty IconGlyphSizeProperty =
            DependencyProperty.Register("IconGlyphSize",
                                        typeof(double),
                                        typeof(SimpleTile),
                                        new PropertyMetadata(32.0));
    }
}
