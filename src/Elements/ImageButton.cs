/*
 * Extends Button with dependency properties that hold separate images, backgrounds, border brushes
 * and foreground brushes for the default, hover, pressed and disabled looks. The class only stores
 * these values through GetValue and SetValue and has no code choosing between them, so a style or
 * template must bind to them by name. Each registered name matches its CLR property, so XAML and
 * bindings can resolve it.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace VelmeLio.Elements
{
    public class ImageButton : Button
    {
        /// <summary>
        /// Registered with no metadata, so all four images default to null until set.
        /// </summary>
        public static readonly DependencyProperty DefaultImageProperty = DependencyProperty.Register("DefaultImage", typeof(DrawingImage), typeof(ImageButton));
        public DrawingImage DefaultImage
        {
            // Bindings, styles and triggers write to the dependency property directly and skip
            // this wrapper, so no logic belongs in it.
            get { return (DrawingImage)GetValue(DefaultImageProperty); }
            set { SetValue(DefaultImageProperty, value); }
        }

        public static readonly DependencyProperty HoverImageProperty = DependencyProperty.Register("HoverImage", typeof(DrawingImage), typeof(ImageButton));
        public DrawingImage HoverImage
        {
            get { return (DrawingImage)GetValue(HoverImageProperty); }
            set { SetValue(HoverImageProperty, value); }
        }

        public static readonly DependencyProperty PressedImageProperty = DependencyProperty.Register("PressedImage", typeof(DrawingImage), typeof(ImageButton));
        public DrawingImage PressedImage
        {
            get { return (DrawingImage)GetValue(PressedImageProperty); }
            set { SetValue(PressedImageProperty, value); }
        }

        /// <summary>
        /// The disabled state has an image but no matching background, border or foreground
        /// property.
        /// </summary>
        public static readonly DependencyProperty DisabledImageProperty = DependencyProperty.Register("DisabledImage", typeof(DrawingImage), typeof(ImageButton));
        public DrawingImage DisabledImage
        {
            get { return (DrawingImage)GetValue(DisabledImageProperty); }
            set { SetValue(DisabledImageProperty, value); }
        }

        /// <summary>
        /// Defaults to the shared Brushes.Transparent, so an unset background draws nothing but
        /// still receives mouse hits, unlike a null brush.
        /// </summary>
        public static readonly DependencyProperty NormalBackgroundProperty = DependencyProperty.Register("NormalBackground", typeof(Brush), typeof(ImageButton), new PropertyMetadata(Brushes.Transparent));
        public Brush NormalBackground
        {
            get { return (Brush)GetValue(NormalBackgroundProperty); }
            set { SetValue(NormalBackgroundProperty, value); }
        }

        public static readonly DependencyProperty HoverBackgroundProperty = DependencyProperty.Register("HoverBackground", typeof(Brush), typeof(ImageButton), new PropertyMetadata(Brushes.Transparent));
        public Brush HoverBackground
        {
            get { return (Brush)GetValue(HoverBackgroundProperty); }
            set { SetValue(HoverBackgroundProperty, value); }
        }

        public static readonly DependencyProperty PressedBackgroundProperty = DependencyProperty.Register("PressedBackground", typeof(Brush), typeof(ImageButton), new PropertyMetadata(Brushes.Transparent));
        public Brush PressedBackground
        {
            get { return (Brush)GetValue(PressedBackgroundProperty); }
            set { SetValue(PressedBackgroundProperty, value); }
        }

        /// <summary>
        /// The default border is transparent, while the hover and pressed border brushes below
        /// default to null.
        /// </summary>
        public static readonly DependencyProperty DefaultBorderBrushProperty = DependencyProperty.Register("DefaultBorderBrush", typeof(Brush), typeof(ImageButton), new PropertyMetadata(Brushes.Transparent));
        public Brush DefaultBorderBrush
        {
            get { return (Brush)GetValue(DefaultBorderBrushProperty); }
            set { SetValue(DefaultBorderBrushProperty, value); }
        }

        /// <summary>
        /// An explicit null default, which has the same effect as registering without metadata.
        /// </summary>
        public static readonly DependencyProperty HoverBorderBrushProperty = DependencyProperty.Register("HoverBorderBrush", typeof(Brush), typeof(ImageButton), new PropertyMetadata(null));
        public Brush HoverBorderBrush
        {
            get { return (Brush)GetValue(HoverBorderBrushProperty); }
            set { SetValue(HoverBorderBrushProperty, value); }
        }

        public static readonly DependencyProperty PressedBorderBrushProperty = DependencyProperty.Register("PressedBorderBrush", typeof(Brush), typeof(ImageButton), new PropertyMetadata(null));
        public Brush PressedBorderBrush
        {
            get { return (Brush)GetValue(PressedBorderBrushProperty); }
            set { SetValue(PressedBorderBrushProperty, value); }
        }

        /// <summary>
        /// The three foreground brushes have no default and stay null until set.
        /// </summary>
        public static readonly DependencyProperty ForegroundColorProperty = DependencyProperty.Register("ForegroundColor", typeof(Brush), typeof(ImageButton));
        public Brush ForegroundColor
        {
            get { return (Brush)GetValue(ForegroundColorProperty); }
            set { SetValue(ForegroundColorProperty, value); }
        }

        public static readonly DependencyProperty ForegroundColorHoverProperty = DependencyProperty.Register("ForegroundColorHover", typeof(Brush), typeof(ImageButton));
        public Brush ForegroundColorHover
        {
            get { return (Brush)GetValue(ForegroundColorHoverProperty); }
            set { SetValue(ForegroundColorHoverProperty, value); }
        }

        /// <summary>
        /// Named ForegroundColorPress rather than ForegroundColorPressed, so XAML must use this
        /// exact name.
        /// </summary>
        public static readonly DependencyProperty ForegroundColorPressProperty = DependencyProperty.Register("ForegroundColorPress", typeof(Brush), typeof(ImageButton));
        public Brush ForegroundColorPress
        {
            get { return (Brush)GetValue(ForegroundColorPressProperty); }
            set { SetValue(ForegroundColorPressProperty, value); }
        }
    }
}
