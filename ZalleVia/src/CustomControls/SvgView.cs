/*
 * Draws an SVG embedded resource into a SkiaSharp canvas view, scaled and optionally tinted.
 * Setting Image loads the picture through a cache shared by every instance. Changes to the size,
 * fit or color properties all run the same path, CalculateSize then InvalidateSurface, and the
 * paint handler draws with the matrix and pixel sizes that CalculateSize stored. CalculateSize
 * also sets the canvas view's width and height requests, so layout follows the chosen fit.
 * Disabling swaps ImageColor for DisableColor and restores the earlier color when the view is
 * enabled again.
 */
using System;
using System.Reflection;
using Xamarin.Forms;
using SkiaSharp;
using SkiaSharp.Extended.Svg;
using SkiaSharp.Views.Forms;
using System.IO;
using System.Collections.Generic;
using ZalleVia.Utility;

namespace ZalleVia.CustomControls
{
    /// <summary>
    /// Cache shared by all SvgView instances and keyed by the Image string. LoadSvg adds entries
    /// and never removes them, so each distinct resource that loads successfully is parsed once per
    /// process.
    /// </summary>
    public static class SvgViewCache
    {
        public static IDictionary<string, SKSvg> SvgCache { get; set; } = new Dictionary<string, SKSvg>();
    }

    public class SvgView : ContentView
    {
        /// <summary>
        /// Created in the constructor, which hooks its PaintSurface event and makes it this view's
        /// content. Its size requests are written by CalculateSize.
        /// </summary>
        public SKCanvasView CanvasView;

        public SvgView()
        {
            CanvasView = new SKCanvasView();
            CanvasView.PaintSurface += SvgView_PaintSurface;
            this.Content = CanvasView;
        }

        /// <summary>
        /// Pixel size of the scaled picture, written by CalculateSize. Zero means there is nothing
        /// to draw, and the paint handler returns after clearing.
        /// </summary>
        private double CalculatedHeight { get; set; }
        private double CalculatedWidth { get; set; }
        private SKSvg SvgImage { get; set; }
        /// <summary>
        /// Scale matrix from SVG cull-rect units to canvas pixels. CalculateSize rebuilds it and
        /// SvgView_PaintSurface applies it.
        /// </summary>
        public SKMatrix SvgMatrix { get; set; }
        private static Assembly mainPclAssembly;

        /// <summary>
        /// Returns the assembly that holds the embedded SVGs. Unless it was set beforehand, the
        /// first read takes the assembly of the running Application subclass and keeps it. The read
        /// throws InvalidOperationException when no Application exists yet.
        /// </summary>
        public static Assembly MainPclAssembly
        {
            set
            {
                mainPclAssembly = value;
            }
            get
            {
                if (mainPclAssembly == null)
                {
                    if (Xamarin.Forms.Application.Current == null)
                        throw new InvalidOperationException();
                    mainPclAssembly = Xamarin.Forms.Application.Current.GetType().GetTypeInfo().Assembly;
                }
                return mainPclAssembly;
            }
        }

        #region DisableColor BindableProperty
        /// <summary>
        /// Default gray that takes the place of ImageColor while IsDisabled is true.
        /// </summary>
        public static readonly BindableProperty DisableColorProperty =
            BindableProperty.Create(
                propertyName: "DisableColor",
                returnType: typeof(Xamarin.Forms.Color),
                declaringType: typeof(SvgView),
                defaultValue: Xamarin.Forms.Color.FromHex("#A9A9A9"),
                defaultBindingMode: BindingMode.OneWay);

        public Xamarin.Forms.Color DisableColor
        {
            get { return (Xamarin.Forms.Color)GetValue(DisableColorProperty); }
            set { SetValue(DisableColorProperty, value); }
        }
        #endregion

        #region IsDisabled BindableProperty
        public static readonly BindableProperty IsDisabledProperty =
            BindableProperty.Create(
                propertyName: "IsDisabled",
                returnType: typeof(bool),
                declaringType: typeof(SvgView),
                defaultValue: false,
                defaultBindingMode: BindingMode.OneWay,
                propertyChanged: DisableChanged
            );

        public bool IsDisabled
        {
            get { return (bool)GetValue(IsDisabledProperty); }
            set { SetValue(IsDisabledProperty, value); }
        }

        /// <summary>
        /// Holds ImageColor from the moment the view was disabled, so that enabling can put it
        /// back.
        /// </summary>
        private Xamarin.Forms.Color CachedImageColor { get; set; }

        /// <summary>
        /// Disabling turns off IsEnabled and swaps ImageColor for DisableColor. That ImageColor
        /// change fires CanvasColorChanged, which redraws, so no extra redraw call is needed here.
        /// Enabling writes the saved color back.
        /// </summary>
        private static void DisableChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var control = bindable as SvgView;
            if (control == null)
                return;
            bool isDisable = newValue != null && (bool)newValue;
            if (isDisable)
            {
                control.IsEnabled = false;
                control.CachedImageColor = control.ImageColor;
                control.ImageColor = control.DisableColor;
            }
            else
            {
                control.IsEnabled = true;
                control.ImageColor = control.CachedImageColor;
            }


        }
        #endregion

        #region Image BindableProperty
        /// <summary>
        /// The file name under the "ZalleVia.SVG." resource prefix. Null or empty clears the image.
        /// </summary>
        public static BindableProperty ImageProperty =
            BindableProperty.Create(
                propertyName: "Image",
                returnType: typeof(string),
                declaringType: typeof(SvgView),
                defaultValue: string.Empty,
                defaultBindingMode: BindingMode.OneWay,
                propertyChanged: ImageSourceChanged
            );

        public string Image
        {
            get => GetValue(ImageProperty).ToString();

            set => SetValue(ImageProperty, value);
        }
        #endregion

        #region FitType BindableProperty
        /// <summary>
        /// Defaults to Vertical. A change recomputes the matrix and size through CanvasSizeChanged.
        /// </summary>
        public static readonly BindableProperty FitTypeProperty =
            BindableProperty.Create(
                propertyName: "FitType",
                returnType: typeof(FitType),
                declaringType: typeof(SvgView),
                defaultValue: FitType.Vertical,
                defaultBindingMode: BindingMode.OneWay,
                propertyChanged: CanvasSizeChanged
            );

        public FitType FitType
        {
            get => (FitType)GetValue(FitTypeProperty);

            set => SetValue(FitTypeProperty, value);
        }
        #endregion

        #region IsDefaultColor BindableProperty
        public static readonly BindableProperty IsDefaultColorProperty =
            BindableProperty.Create(
                propertyName: "IsDefaultColor",
                returnType: typeof(bool),
                declaringType: typeof(SvgView),
                defaultValue: false,
                defaultBindingMode: BindingMode.OneWay,
                propertyChanged: CanvasColorChanged
            );

        public bool IsDefaultColor
        {
            get => (bool)GetValue(IsDefaultColorProperty);

            set => SetValue(IsDefaultColorProperty, value);
        }
        #endregion

        #region ImageColor BindableProperty
        public static readonly BindableProperty ImageColorProperty =
            BindableProperty.Create(
                propertyName: "ImageColor",
                returnType: typeof(Xamarin.Forms.Color),
                declaringType: typeof(SvgView),
                defaultValue: Xamarin.Forms.Color.Black,
                defaultBindingMode: BindingMode.OneWay,
                propertyChanged: CanvasColorChanged
            );

        public Xamarin.Forms.Color ImageColor
        {
            get => (Xamarin.Forms.Color)GetValue(ImageColorProperty);

            set => SetValue(ImageColorProperty, value);
        }
        #endregion

        #region HorizontalMargin BindableProperty
        /// <summary>
        /// Has no change callback, so a new value only takes effect on the next redraw caused by
        /// another property. Only the HorizontalFill case reads it.
        /// </summary>
        public static readonly BindableProperty HorizontalMarginProperty =
            BindableProperty.Create(
                propertyName: "HorizontalMargin",
                returnType: typeof(int),
                declaringType: typeof(SvgView),
                defaultValue: 0,
                defaultBindingMode: BindingMode.OneWay
            );

        public int HorizontalMargin
        {
            get => (int)GetValue(HorizontalMarginProperty);

            set => SetValue(HorizontalMarginProperty, value);
        }
        #endregion

        #region SvgWidth BindableProperty
        /// <summary>
        /// SvgWidth and SvgHeight must both be non-zero for anything to be drawn, in every FitType.
        /// This includes HorizontalFill, which does not otherwise use them in its calculation.
        /// </summary>
        public static readonly BindableProperty SvgWidthProperty =
            BindableProperty.Create(
                propertyName: "SvgWidth",
                returnType: typeof(int),
                declaringType: typeof(SvgView),
                defaultValue: 0,
                defaultBindingMode: BindingMode.OneWay,
                propertyChanged: CanvasSizeChanged
            );

        public int SvgWidth
        {
            get => (int)GetValue(SvgWidthProperty);

            set => SetValue(SvgWidthProperty, value);
        }
        #endregion

        #region SvgHeight BindableProperty
        public static readonly BindableProperty SvgHeightProperty =
            BindableProperty.Create(
                propertyName: "SvgHeight",
                returnType: typeof(int),
                declaringType: typeof(SvgView),
                defaultValue: 0,
                defaultBindingMode: BindingMode.OneWay,
                propertyChanged: CanvasSizeChanged
            );

        public int SvgHeight
        {
            get => (int)GetValue(SvgHeightProperty);

            set => SetValue(SvgHeightProperty, value);
        }
        #endregion

        /// <summary>
        /// A non-empty string loads the picture, from the cache or the resource. Null or empty
        /// drops the picture. Either way the size is recomputed and the canvas repainted; with no
        /// picture, the calculated size becomes zero and the paint only clears.
        /// </summary>
        private static void ImageSourceChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var control = (SvgView)bindable;
            if (newValue != null)
            {
                var imageSource = newValue as string;
                if (imageSource != null && !string.IsNullOrEmpty(imageSource))
                    control.LoadSvg();
                else
                    control.SvgImage = null;
            }
            else
                control.SvgImage = null;
            control.ReDradCanvas();
        }

        /// <summary>
        /// Uses the cache first. On a miss it parses the embedded resource "ZalleVia.SVG." + Image.
        /// A failed load is only written to the console and is not cached, so a later load tries
        /// again.
        /// </summary>
        public void LoadSvg()
        {
            var imageSrc = Image;
            // A cache hit reuses the already parsed SKSvg and opens no resource stream.
            if (SvgViewCache.SvgCache.TryGetValue(imageSrc, out var sKSvg))
            {
                SvgImage = sKSvg;
                return;
            }

            // A fresh SKSvg is assigned before loading. After a failed load, SvgImage is an SKSvg
            // with no Picture, and the Picture null checks in CalculateSize and the paint handler
            // treat that as no image.
            SvgImage = new SKSvg();
            // For example, Image "home.svg" opens "ZalleVia.SVG.home.svg".
            // GetManifestResourceStream returns null for an unknown name, and that null is passed
            // on to Load.
            var stream = MainPclAssembly.GetManifestResourceStream("ZalleVia.SVG." + imageSrc);
            try
            {
                SvgImage.Load(stream); 
                SvgViewCache.SvgCache.Add(imageSrc, SvgImage);
            }
            catch (Exception exp)
            {
                Console.WriteLine(exp);
            }
        }

        /// <summary>
        /// Color changes also rerun CalculateSize, because both callbacks share ReDradCanvas.
        /// </summary>
        private static void CanvasColorChanged(BindableObject bindable, object oldValue, object newValue)
        {
            ((SvgView)bindable).ReDradCanvas();
        }

        private static void CanvasSizeChanged(BindableObject bindable, object oldValue, object newValue)
        {
            ((SvgView)bindable).ReDradCanvas();
        }

        /// <summary>
        /// Works in pixels. SvgMatrix maps cull-rect units to pixels, and CalculatedWidth and
        /// CalculatedHeight are the picture's size in pixels. In the CustomSize, Vertical and
        /// Horizontal cases, the canvas requests are those pixel sizes divided by
        /// App.DeviceDensity. In the zero cases the existing size requests are left unchanged.
        /// </summary>
        private void CalculateSize()
        {
            if (SvgImage == null || SvgImage.Picture == null)
            {
                this.CalculatedHeight = 0;
                this.CalculatedWidth = 0;
                return;
            }
            if (this.SvgHeight == 0 || this.SvgWidth == 0)
            {
                this.CalculatedHeight = 0;
                this.CalculatedWidth = 0;
                return;
            }
            if (this.FitType == FitType.HorizontalFill)
            {
                SKRect cullRect = this.SvgImage.Picture.CullRect;
                float aspectRatio = cullRect.Height / cullRect.Width;
                // Fills the device width minus HorizontalMargin and keeps the aspect ratio. For
                // example, a cull rect of 100x50 with DeviceWidth 360, margin 20 and density 2
                // gives canvasWidth 340, canvasHeight 170, scale 6.8 and a pixel size of 680x340.
                double canvasWidth = App.DeviceWidth - this.HorizontalMargin;
                double canvasHeight = canvasWidth * aspectRatio;
                float scale = (float)(canvasWidth * App.DeviceDensity / cullRect.Width);
                this.SvgMatrix = SKMatrix.CreateScale(scale, scale);
                this.CalculatedHeight = cullRect.Height * scale;
                this.CalculatedWidth = cullRect.Width * scale;
                this.CanvasView.WidthRequest = canvasWidth;
                this.CanvasView.HeightRequest = canvasHeight;
            }
            else if (this.FitType == FitType.CustomSize)
            {
                SKRect cullRect = this.SvgImage.Picture.CullRect;
                // The two axes are scaled independently, so the picture stretches to exactly
                // SvgWidth by SvgHeight. For example, a 24x12 cull rect with both sides converting
                // to 96 pixels gives scaleX 4 and scaleY 8.
                double scaleX = this.SvgWidth.IntDpToPixel() / cullRect.Width;
                double scaleY = this.SvgHeight.IntDpToPixel() / cullRect.Height;
                this.SvgMatrix = SKMatrix.CreateScale((float)scaleX, (float)scaleY);
                this.CalculatedHeight = cullRect.Height * scaleY;
                this.CalculatedWidth = cullRect.Width * scaleX;
                this.CanvasView.HeightRequest = this.CalculatedHeight / App.DeviceDensity;
                this.CanvasView.WidthRequest = this.CalculatedWidth / App.DeviceDensity;
            }
            else
            {
                SKRect cullRect = this.SvgImage.Picture.CullRect;
                // One uniform scale maps the chosen side of the cull rect onto the smaller
                // converted box side. For a 30x20 cull rect in a 100x60 pixel box, Vertical gives
                // 60/20=3 and a size of 90x60, while Horizontal gives 60/30=2 and a size of 60x40.
                // The other side is not clamped to the box.
                double fitSide = this.FitType == FitType.Vertical ? cullRect.Height : cullRect.Width;
                float scale = (float)(Math.Min(this.SvgWidth.IntDpToPixel(), this.SvgHeight.IntDpToPixel()) / fitSide);
                this.SvgMatrix = SKMatrix.CreateScale(scale, scale);
                this.CalculatedHeight = cullRect.Height * scale;
                this.CalculatedWidth = cullRect.Width * scale;
                this.CanvasView.HeightRequest = this.CalculatedHeight / App.DeviceDensity;
                this.CanvasView.WidthRequest = this.CalculatedWidth / App.DeviceDensity;
            }
        }

        /// <summary>
        /// Recomputes before invalidating, so the paint that follows uses the new matrix and size.
        /// </summary>
        private void ReDradCanvas()
        {
            this.CalculateSize();
            this.CanvasView?.InvalidateSurface();
        }

        private void SvgView_PaintSurface(object sender, SKPaintSurfaceEventArgs e)
        {
            SKCanvas canvas = e.Surface.Canvas;
            // Clearing first means a view whose image was removed, or whose size is zero, shows an
            // empty canvas rather than its last drawing.
            canvas.Clear();
            if (this.SvgImage == null || this.SvgImage.Picture == null || this.CalculatedHeight == 0.0 || this.CalculatedWidth == 0.0)
            {
                return;
            }
            SKMatrix svgMatrix = this.SvgMatrix;
            // Original colors are drawn only when IsDefaultColor is true and the view is not
            // disabled. Every other case tints with ImageColor.
            if (this.IsDefaultColor)
            {
                if (this.IsDisabled)
                {
                    using (SKPaint paint = new SKPaint())
                    {
                        paint.IsAntialias = true;
                        // The SrcIn blend with ImageColor keeps each drawn pixel's alpha and
                        // replaces its color, so the shape appears in one color. While disabled,
                        // ImageColor holds DisableColor.
                        paint.ColorFilter = SKColorFilter.CreateBlendMode(ImageColor.ToSKColor(), SKBlendMode.SrcIn);
                        canvas.DrawPicture(this.SvgImage.Picture, ref svgMatrix, paint);
                    }
                }
                else
                {
                    canvas.DrawPicture(this.SvgImage.Picture, ref svgMatrix, null);
                }
            }
            else
            {
                using (SKPaint paint = new SKPaint())
                {
                    paint.IsAntialias = true;
                    paint.ColorFilter = SKColorFilter.CreateBlendMode(ImageColor.ToSKColor(), SKBlendMode.SrcIn);
                    canvas.DrawPicture(this.SvgImage.Picture, ref svgMatrix, paint);
                }
            }
        }
    }
    /// <summary>
    /// Selects how CalculateSize scales the picture. Vertical and Horizontal fit the cull height or
    /// width, respectively, to the smaller of SvgWidth and SvgHeight. HorizontalFill spans the
    /// device width less HorizontalMargin. CustomSize stretches to SvgWidth by SvgHeight.
    /// </summary>
    public enum FitType
    {
        Vertical,
        Horizontal,
        HorizontalFill,
        CustomSize
    }
}
