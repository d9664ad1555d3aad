/*
 * Draws a bordered and optionally filled shape with SkiaSharp behind any child view, and acts as a
 * pressable button. A Grid holds the SKCanvasView as its first child, with InnerContent added
 * later on top. Property changes and the pressed state invalidate the canvas, and its PaintSurface
 * handler draws the fill and then the stroke in one of four shapes chosen by RectangleType. A
 * press gesture recognizer on the grid toggles the pressed state, which darkens the fill. On
 * release it runs ButtonCommand with CommandParameter, or with the event args when that is null.
 */
using System;
using System.Windows.Input;
using ZalleVia.Core.Gestures;
using ZalleVia.Utility;
using SkiaSharp;
using SkiaSharp.Views.Forms;
using Xamarin.Forms;
namespace ZalleVia.CustomControls
{
    public class RoundedRectangle : ContentView
    {
        /// <summary>
        /// Chooses which drawing routine the paint handler uses for both fill and stroke. The
        /// switches have no default case, so a value outside the four handled types draws nothing.
        /// </summary>
        public static readonly BindableProperty RectangleTypeProperty =
             BindableProperty.Create(
                 propertyName: "RectangleType",
                 returnType: typeof(RectangleTypes),
                 defaultValue: RectangleTypes.Standard,
                 declaringType: typeof(RoundedRectangle),
                 defaultValueCreator: null,
                 defaultBindingMode: BindingMode.OneWay,
                 validateValue: null,
                 propertyChanged: borderChanged);

        /// <summary>
        /// The default is fixed once by the device idiom: 5 on phones, 10 elsewhere. Standard,
        /// LeftCurve and RightCurve read only Left. Custom uses Left for the top-left corner, Top
        /// for the top-right corner, Right for the bottom-right corner and Bottom for the
        /// bottom-left corner.
        /// </summary>
        public static readonly BindableProperty BorderRadiusProperty =
            BindableProperty.Create(
                propertyName: "BorderRadius",
                returnType: typeof(Thickness),
                defaultValue: Device.Idiom == TargetIdiom.Phone ? new Thickness(5) : new Thickness(10),
                declaringType: typeof(RoundedRectangle),
                defaultValueCreator: null,
                defaultBindingMode: BindingMode.OneWay,
                validateValue: null,
                propertyChanged: borderChanged);

        /// <summary>
        /// When true, only the stroke paint gets a dash effect. The fill is never dashed.
        /// </summary>
        public static readonly BindableProperty IsDashedProperty =
             BindableProperty.Create(
                 propertyName: "IsDashed",
                 returnType: typeof(bool),
                 defaultValue: false,
                 declaringType: typeof(RoundedRectangle),
                 defaultValueCreator: null,
                 defaultBindingMode: BindingMode.OneWay,
                 validateValue: null,
                 propertyChanged: borderChanged);

        public static readonly BindableProperty BorderColorProperty =
             BindableProperty.Create(
                 propertyName: "BorderColor",
                 returnType: typeof(Color),
                 defaultValue: Color.LightGray,
                 declaringType: typeof(RoundedRectangle),
                 defaultValueCreator: null,
                 defaultBindingMode: BindingMode.OneWay,
                 validateValue: null,
                 propertyChanged: borderChanged);

        /// <summary>
        /// Used only when FillRectangle is true, and its change handler only repaints.
        /// </summary>
        public static readonly BindableProperty FillColorProperty =
             BindableProperty.Create(
                 propertyName: "FillColor",
                 returnType: typeof(Color),
                 defaultValue: Color.White,
                 declaringType: typeof(RoundedRectangle),
                 defaultValueCreator: null,
                 defaultBindingMode: BindingMode.OneWay,
                 validateValue: null,
                 propertyChanged: fillColorChanged);

        /// <summary>
        /// Read only when a press is released, so it needs no change callback.
        /// </summary>
        public static readonly BindableProperty ButtonCommandProperty =
             BindableProperty.Create(
                 propertyName: "ButtonCommand",
                 returnType: typeof(ICommand),
                 defaultValue: null,
                 declaringType: typeof(RoundedRectangle),
                 defaultValueCreator: null,
                 defaultBindingMode: BindingMode.OneWay,
                 validateValue: null,
                 propertyChanged: null);

        /// <summary>
        /// When this is null, the press event args are passed to CanExecute and Execute instead.
        /// </summary>
        public static readonly BindableProperty CommandParameterProperty =
             BindableProperty.Create(
                 propertyName: "CommandParameter",
                 returnType: typeof(object),
                 defaultValue: null,
                 declaringType: typeof(RoundedRectangle),
                 defaultValueCreator: null,
                 defaultBindingMode: BindingMode.OneWay,
                 validateValue: null,
                 propertyChanged: null);


        SKCanvasView _canvasView;
        /// <summary>
        /// The canvas is added here first, so InnerContent, which is added afterwards into the same
        /// cell, draws over the shape.
        /// </summary>
        Grid _root;

        /// <summary>
        /// Stroke width in dp, converted by IntDpToPixelOnFloat. It is a plain property, so
        /// changing it does not repaint by itself. Half of the converted width insets every shape
        /// so that the centred stroke stays on the surface.
        /// </summary>
        public int CardViewStrokeWidth { get; set; } = 1;


        bool fillRectangle = false;
        public bool TouchReleased { get; set; }

        /// <summary>
        /// Unlike the bindable properties, this is a plain field-backed property whose setter
        /// repaints directly. While it is false, no fill is drawn at all.
        /// </summary>
        public bool FillRectangle
        {
            get { return fillRectangle; }
            set
            {
                fillRectangle = value;
                _canvasView.InvalidateSurface();
            }
        }

        Color pressedColor = Color.Default;
        public Color PressedColor { get => pressedColor; set => pressedColor = value; }

        bool isClickable = true;

        /// <summary>
        /// Gets or sets a value indicating whether this <see cref="T:ZalleVia.CustomControls.RoundedRectangle"/> is clickable.
        /// </summary>
        /// <value><c>true</c> if is clickable; otherwise, <c>false</c>.</value>
        public bool IsClickable
        {
            get => isClickable;
            // Only disabling has an effect here: false clears every recognizer on the grid,
            // including any added from outside, while true just stores the flag. The press handler
            // also returns early while the flag is false.
            set
            {
                isClickable = value;

                if (value == false)
                    _root.GestureRecognizers.Clear();
            }
        }

        bool isPressed = false;
        /// <summary>
        /// Written only by the press handler. The setter repaints so that the darker pressed fill
        /// appears or disappears immediately.
        /// </summary>
        private bool IsPressed
        {
            get
            {
                return isPressed;
            }
            set
            {
                isPressed = value;
                _canvasView.InvalidateSurface();
            }
        }

        View _innerContent = null;
        public View InnerContent
        {
            get => _innerContent;
            set
            {
                // Setting another value, null included, removes the current content from the grid.
                // A new non-null value is added after the canvas.
                if (_innerContent != value && _innerContent != null)
                {
                    if (_root.Children.Contains(_innerContent))
                        _root.Children.Remove(_innerContent);
                }

                // Assigning the instance already held does nothing, so the same view is never
                // added to the grid twice.
                if (_innerContent != value)
                {
                    _innerContent = value;

                    if (_innerContent != null)
                        _root.Children.Add(_innerContent);
                }

            }
        }

        public RectangleTypes RectangleType
        {
            get { return (RectangleTypes)this.GetValue(RectangleTypeProperty); }
            set
            {
                this.SetValue(RectangleTypeProperty, value);
            }
        }
        public Thickness BorderRadius
        {
            get { return (Thickness)this.GetValue(BorderRadiusProperty); }
            set
            {
                this.SetValue(BorderRadiusProperty, value);
            }
        }

        public bool IsDashed
        {
            get { return (bool)this.GetValue(IsDashedProperty); }
            set
            {
                this.SetValue(IsDashedProperty, value);
            }
        }

        public Color BorderColor
        {
            get { return (Color)this.GetValue(BorderColorProperty); }
            set
            {
                this.SetValue(BorderColorProperty, value);
            }
        }
        public Color FillColor
        {
            get { return (Color)this.GetValue(FillColorProperty); }
            set
            {
                this.SetValue(FillColorProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets the button command.
        /// </summary>
        /// <value>The button command.</value>
        public ICommand ButtonCommand
        {
            get { return (ICommand)this.GetValue(ButtonCommandProperty); }
            set
            {
                this.SetValue(ButtonCommandProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets the command parameter.
        /// </summary>
        /// <value>The command parameter.</value>
        public object CommandParameter
        {
            get { return this.GetValue(CommandParameterProperty); }
            set
            {
                this.SetValue(CommandParameterProperty, value);
            }
        }

        /// <summary>
        /// The null check skips the repaint when the canvas has not been created yet.
        /// </summary>
        private static void borderChanged(BindableObject bindable, object oldValue, object newValue)
        {
            ((RoundedRectangle)bindable)._canvasView?.InvalidateSurface();
        }

        /// <summary>
        /// Repaints exactly as borderChanged does.
        /// </summary>
        private static void fillColorChanged(BindableObject bindable, object oldValue, object newValue)
        {
            ((RoundedRectangle)bindable)._canvasView?.InvalidateSurface();
        }


        /// <summary>
        /// The gesture handler is set up before the grid exists, and the recognizer is attached to
        /// the grid rather than to the canvas. As a result, touches on InnerContent that reach the
        /// grid also count.
        /// </summary>
        public RoundedRectangle()
        {
            _canvasView = new SKCanvasView();
            var pressGesture = new PressedGestureRecognizer();

            pressGesture.PressChanged += (s, e) =>
            {
                if (!IsClickable) return;

                // The event args are cast to PressChangedEventArgs, so the recognizer must raise
                // that type. Statuses other than Down, Cancel and Up are ignored.
                switch (((PressChangedEventArgs)e).Status)
                {
                    case PressChangedStatus.Down:
                        {
                            IsPressed = true;
                            break;
                        }
                    case PressChangedStatus.Cancel:
                        {
                            IsPressed = false;
                            break;
                        }

                    case PressChangedStatus.Up:
                        // The pressed state is cleared before the command runs, so the repaint
                        // request shows the released look even if the command takes a while.
                        IsPressed = false;
                        if (ButtonCommand != null)
                        {
                            // The same argument goes to CanExecute and Execute, and Execute runs
                            // only when CanExecute returns true.
                            if (ButtonCommand.CanExecute(CommandParameter ?? e))
                                ButtonCommand.Execute(CommandParameter ?? e);
                        }
                        break;
                }
            };

            _canvasView.PaintSurface += CardView_PaintSurface;
            _root = new Grid
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand,
            };
            // isClickable starts as true, so at construction the recognizer is always attached;
            // only a later IsClickable = false removes it.
            if (IsClickable)
                _root.GestureRecognizers.Add(pressGesture);

            _root.Children.Add(_canvasView);
            Content = _root;
        }


        protected override void OnSizeAllocated(double width, double height)
        {
            base.OnSizeAllocated(width, height);
        }


        /// <summary>
        /// Repaints the whole surface on each invalidation. When FillRectangle is set, the fill is
        /// drawn first and the stroke second in the same shape, so the border sits on top. The
        /// Standard shape insets by half the stroke in floats. For example, a 300×100 surface with
        /// a 2 px stroke gives rect (1,1,299,99), and the stroke then covers 0..2 at the edges.
        /// </summary>
        void CardView_PaintSurface(object sender, SKPaintSurfaceEventArgs e)
        {
            // With padding fixed at 0, the starting rectangle is the full surface before the
            // stroke inset.
            int padding = 0;
            float strokeWidthPixel = CardViewStrokeWidth.IntDpToPixelOnFloat();
            float spaceToFill = strokeWidthPixel / 2;

            SKImageInfo info = e.Info;
            SKCanvas canvas = e.Surface.Canvas;
            // Clear with no colour resets the surface to transparent, so the area outside the
            // rounded corners shows whatever lies behind the view.
            canvas.Clear();

            SKPaint strokePaint = new SKPaint
            {
                IsAntialias = true,
                Style = SKPaintStyle.Stroke
            };

            // The dash lengths and phase are raw pixels, not converted from dp: 10 on, 10 off,
            // starting 10 into the pattern.
            if (IsDashed)
                strokePaint.PathEffect = SKPathEffect.CreateDash(new float[] { 10, 10 }, 10);

            strokePaint.StrokeWidth = CardViewStrokeWidth.IntDpToPixelOnFloat();
            strokePaint.Color = BorderColor.ToSKColor();
            // This rectangle serves only the Standard case. The other shapes build their own inset
            // from info.Rect with a truncated integer half stroke, so a 3 px stroke insets by 1.5
            // here but by 1 there.
            SKRect rect = new SKRect(padding, padding, info.Width - padding, info.Height - padding);
            rect.Inflate(-spaceToFill, -spaceToFill);

            if (FillRectangle == true)
            {
                SKPaint paintfForFill = new SKPaint
                {
                    IsAntialias = true,
                    Style = SKPaintStyle.Fill
                };

                // A transparent FillColor is replaced by a fixed hex colour before darkening. Each
                // RGB channel is scaled by 0.95, and this constructor sets alpha to 1. For
                // example, white becomes (0.95, 0.95, 0.95), and a translucent fill turns opaque
                // while pressed.
                if (IsPressed)
                {
                    var color = FillColor != Color.Transparent ? FillColor : Color.FromHex("#00A5DF");
                    paintfForFill.Color = new Color(color.R * .95, color.G * .95, color.B * .95).ToSKColor();
                }
                else
                    paintfForFill.Color = FillColor.ToSKColor();


                var rect1 = new SKRect(padding, padding, info.Width - padding, info.Height - padding);
                rect1.Inflate(-spaceToFill, -spaceToFill);

                switch (RectangleType)
                {
                    case RectangleTypes.Standard:
                        {
                            // Left alone supplies both the x and y radius, so every corner is
                            // circular with the same radius.
                            canvas.DrawRoundRect(rect1, BorderRadius.Left.DoubleDpToPixelOnFloat(), BorderRadius.Left.DoubleDpToPixelOnFloat(), paintfForFill);
                            break;
                        }

                    case RectangleTypes.Custom:
                        DrawCustomRoundedRect(e, paintfForFill);
                        break;

                    case RectangleTypes.LeftCurve:
                        DrawLeftCurve(e, paintfForFill);
                        break;

                    case RectangleTypes.RightCurve:
                        DrawRightCurve(e, paintfForFill);
                        break;
                }
            }
            // The stroke is drawn whether or not a fill was drawn, so a border always appears for
            // the four handled types.
            switch (RectangleType)
            {
                case RectangleTypes.Standard:
                    {
                        canvas.DrawRoundRect(rect, BorderRadius.Left.DoubleDpToPixelOnFloat(), BorderRadius.Left.DoubleDpToPixelOnFloat(), strokePaint);
                        break;
                    }

                case RectangleTypes.Custom:
                    DrawCustomRoundedRect(e, strokePaint);
                    break;

                case RectangleTypes.LeftCurve:
                    DrawLeftCurve(e, strokePaint);
                    break;

                case RectangleTypes.RightCurve:
                    DrawRightCurve(e, strokePaint);
                    break;
            }
        }

        /// <summary>
        /// Traces a closed outline clockwise from the top edge. Each ArcTo call uses two tangent
        /// points and a radius to round one corner, blending the straight edges into arcs. The far
        /// vertical edge is placed at rect.Height, not rect.Bottom. For example, with a height of
        /// 100 and an inset of 1, Top is 1, Bottom is 99 and Height is 98, so the lower edge lies
        /// at y = 98.
        /// </summary>
        private void DrawCustomRoundedRect(SKPaintSurfaceEventArgs e, SKPaint paint)
        {
            SKImageInfo info = e.Info;
            SKCanvas canvas = e.Surface.Canvas;

            // The int cast truncates, so a 3 px stroke gives an inset of 1, and a 1 px stroke
            // gives 0, which means no inset.
            int strokeWidth = (int)(CardViewStrokeWidth.IntDpToPixelOnFloat() / 2);
            float topLeft = BorderRadius.Left.DoubleDpToPixelOnFloat();
            float topRight = BorderRadius.Right.DoubleDpToPixelOnFloat();
            float bottomRight = BorderRadius.Top.DoubleDpToPixelOnFloat();
            float bottomLeft = BorderRadius.Bottom.DoubleDpToPixelOnFloat();


            SKRectI rect = info.Rect;
            rect.Inflate(-strokeWidth, -strokeWidth);
            using (SKPath path = new SKPath())
            {
                path.MoveTo(rect.Left + topLeft, rect.Top);

                path.LineTo(rect.Right - bottomRight, rect.Top);
                path.ArcTo(new SKPoint(rect.Right, rect.Top), new SKPoint(rect.Right, rect.Top + bottomRight), bottomRight);

                path.LineTo(rect.Right, rect.Height - topRight);
                path.ArcTo(new SKPoint(rect.Right, rect.Height), new SKPoint(rect.Right - topRight, rect.Height), topRight);

                path.LineTo(rect.Left + bottomLeft, rect.Height);
                path.ArcTo(new SKPoint(rect.Left, rect.Height), new SKPoint(rect.Left, rect.Height - bottomLeft), bottomLeft);

                path.LineTo(rect.Left, rect.Top + topLeft);
                path.ArcTo(new SKPoint(rect.Left, rect.Top), new SKPoint(rect.Left + topLeft, rect.Top), topLeft);

                // Close joins the final arc back to the starting point on the top edge.
                path.Close();

                canvas.DrawPath(path, paint);
            }
        }

        /// <summary>
        /// Rounds the two right corners with BorderRadius.Left, keeps the top-left corner square,
        /// and replaces the left edge with a curve bowing inward. The path is not closed
        /// explicitly: the curve ends at the MoveTo point, and filling closes it implicitly.
        /// </summary>
        private void DrawLeftCurve(SKPaintSurfaceEventArgs e, SKPaint paint)
        {
            SKImageInfo info = e.Info;
            SKCanvas canvas = e.Surface.Canvas;

            int strokeWidth = (int)(CardViewStrokeWidth.IntDpToPixelOnFloat() / 2);

            float arcCornerRadius = BorderRadius.Left.DoubleDpToPixelOnFloat();

            SKRectI rect = info.Rect;
            rect.Inflate(-strokeWidth, -strokeWidth);
            using (SKPath path = new SKPath())
            {
                path.MoveTo(rect.Left, rect.Top);

                path.LineTo(rect.Right - arcCornerRadius, rect.Top);
                path.ArcTo(new SKPoint(rect.Right, rect.Top), new SKPoint(rect.Right, rect.Top + arcCornerRadius), arcCornerRadius);

                path.LineTo(rect.Right, rect.Height - arcCornerRadius);
                path.ArcTo(new SKPoint(rect.Right, rect.Height), new SKPoint(rect.Right - arcCornerRadius, rect.Height), arcCornerRadius);

                path.LineTo(rect.Left, rect.Height);
                // rect.Height / 2 is integer division. With a height of 98, the control point is
                // (Left + 49, 49), and the curve's midpoint, a quarter control plus a quarter of
                // each end, lies 24.5 px right of the left edge.
                path.QuadTo(new SKPoint(rect.Left + rect.Height / 2, rect.Height / 2), new SKPoint(rect.Left, rect.Top));
                canvas.DrawPath(path, paint);
            }

        }

        /// <summary>
        /// Mirrors DrawLeftCurve: the two left corners are rounded with BorderRadius.Left, the
        /// right edge becomes an inward-bowing quadratic curve, and both right corners are sharp
        /// points.
        /// </summary>
        private void DrawRightCurve(SKPaintSurfaceEventArgs e, SKPaint paint)
        {
            SKImageInfo info = e.Info;
            SKCanvas canvas = e.Surface.Canvas;

            int strokeWidth = (int)(CardViewStrokeWidth.IntDpToPixelOnFloat() / 2);

            float arcCornerRadius = BorderRadius.Left.DoubleDpToPixelOnFloat();

            SKRectI rect = info.Rect;
            rect.Inflate(-strokeWidth, -strokeWidth);
            using (SKPath path = new SKPath())
            {
                path.MoveTo(rect.Left + arcCornerRadius, rect.Top);

                path.LineTo(rect.Right, rect.Top);
                // The curve runs from the top-right to the bottom-right corner, with its control
                // point half the height to the left at mid-height. It bows inward by a quarter of
                // the height, for example 24.5 px when Height is 98.
                path.QuadTo(new SKPoint(rect.Right - rect.Height / 2, rect.Height / 2), new SKPoint(rect.Right, rect.Height));

                path.LineTo(rect.Left + arcCornerRadius, rect.Height);
                path.ArcTo(new SKPoint(rect.Left, rect.Height), new SKPoint(rect.Left, rect.Height - arcCornerRadius), arcCornerRadius);

                path.LineTo(rect.Left, rect.Top + arcCornerRadius);
                // The last arc ends at the MoveTo point, so the outline meets itself without a
                // Close call.
                path.ArcTo(new SKPoint(rect.Left, rect.Top), new SKPoint(rect.Left + arcCornerRadius, rect.Top), arcCornerRadius);

                canvas.DrawPath(path, paint);
            }
        }
    }
}
