/*
 * Shows a popup with a hue-and-darkness color field drawn with SkiaSharp. Touching the canvas
 * moves a selection point and asks for a repaint. Each paint draws the gradients, samples the
 * pixel under the last touch point, and draws a marker there. It then pushes the sampled color
 * into PickedColor, the rect preview and the selectedColor field. Callers await PopupClosedTask,
 * which completes with "Cancel" or "Saved" once a button closes the popup, and then read the color
 * from the popup.
 */
using System;
using System.Threading.Tasks;
using Rg.Plugins.Popup.Pages;
using SkiaSharp;
using SkiaSharp.Views.Forms;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace birthData.Popups
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ColorPickerPopup : PopupPage
    {
        /// <summary>
        /// Completes only when one of the two buttons is clicked; the string tells which one.
        /// </summary>
        public Task<string> PopupClosedTask { get { return taskCompletionSource.Task; } }
        private TaskCompletionSource<string> taskCompletionSource;

        public ColorPickerPopup()
        {
            InitializeComponent();

            // Each popup instance gets its own one-shot task.
            taskCompletionSource = new TaskCompletionSource<string>();
        }
        public event EventHandler<Color> PickedColorChanged;
        public Color selectedColor;

        /// <summary>
        /// Two-way by default, so a binding on PickedColor receives each color sampled during
        /// painting.
        /// </summary>
        public static readonly BindableProperty PickedColorProperty =
          BindableProperty.Create(
            propertyName: "PickedColor",
            returnType: typeof(Color),
            declaringType: typeof(ColorPickerPopup),
            defaultValue: null,
            defaultBindingMode: BindingMode.TwoWay);

        public Color PickedColor
        {
            get { return (Color)GetValue(PickedColorProperty); }
            set { SetValue(PickedColorProperty, value); }
        }

        /// <summary>
        /// Starts at (0,0), so the first paint samples and marks the top-left pixel.
        /// </summary>
        SKPoint _lastTouchPoint = new SKPoint();

        private void SkCanvasView_OnPaintSurface(object sender, SKPaintSurfaceEventArgs e)
        {
            var info = e.Info;
            var canvasSurfaceBase = e.Surface; // 그림을 받아올수있는 
            var theCanvas = canvasSurfaceBase.Canvas;// Skia 그림자체
            var width = info.Width;
            var height = info.Height;

            // paint the spectrum for the full canvas
            var canvasClearColor = SKColors.White;
            theCanvas.Clear(canvasClearColor);

            // Seven stops with null positions are spread evenly across the width, and red at both
            // ends lets the spectrum wrap.
            var hueColors = new[] {
            new SKColor(0xFF, 0x00, 0x00),
            new SKColor(0xFF, 0xFF, 0x00),
            new SKColor(0x00, 0xFF, 0x00),
            new SKColor(0x00, 0xFF, 0xFF),
            new SKColor(0x00, 0x00, 0xFF),
            new SKColor(0xFF, 0x00, 0xFF),
            new SKColor(0xFF, 0x00, 0x00)
        };

            using (var paint = new SKPaint())
            {
                paint.IsAntialias = true;
                using (var shader = SKShader.CreateLinearGradient(
                    new SKPoint(0, 0),
                    new SKPoint(width, 0),
                    hueColors,
                    null,
                    SKShaderTileMode.Clamp))
                {
                    paint.Shader = shader;
                    theCanvas.DrawPaint(paint);
                }
            }

            // Overlays a vertical gradient from transparent at the top to black at the bottom, so
            // colors darken further down.
            using (var paint = new SKPaint())
            {
                paint.IsAntialias = true;

                var cg_colors = new[]
                {
                     SKColors.Transparent,   SKColors.Black
                };
                using (var cgShader = SKShader.CreateLinearGradient(new SKPoint(0, 0), new SKPoint(0, height), cg_colors, null, SKShaderTileMode.Clamp))
                {
                    paint.Shader = cgShader;
                    theCanvas.DrawPaint(paint);
                }

            }
            // 선택 원 만듬..     + 선택스포이드 기능..
            SKColor selectedColor;
            // The surface is read into a bitmap the size of the canvas with the touch point as the
            // source origin, which puts the touched pixel at (0,0). This happens before the marker
            // circles are drawn, so the marker never colors the sample.
            using (var bitmap = new SKBitmap(info))
            {
                var pointer = bitmap.GetPixels();
                canvasSurfaceBase.ReadPixels(info, pointer, info.RowBytes, (int)_lastTouchPoint.X, (int)_lastTouchPoint.Y);
                selectedColor = bitmap.GetPixel(0, 0);
            }

            using (var paint = new SKPaint())
            {
                paint.Style = SKPaintStyle.Fill;
                paint.Color = SKColors.White;
                paint.IsAntialias = true;

                // Used as the radius of the white ring behind the color dot.
                var strokeWidth = 20;
                theCanvas.DrawCircle(_lastTouchPoint.X, _lastTouchPoint.Y, strokeWidth, paint);

                paint.Color = selectedColor;

                // Scales with aspect ratio: a 600 by 400 canvas gives 600/400*12 = 18, leaving a
                // 2-pixel white rim inside the radius-20 ring.
                var innerRadius = (float)width / height * 12;
                theCanvas.DrawCircle(_lastTouchPoint.X, _lastTouchPoint.Y, innerRadius, paint);
            }

            // Set on every repaint, not only after touches, so the property mirrors the color
            // under the marker.
            PickedColor = selectedColor.ToFormsColor();
            rect.BackgroundColor = PickedColor;
            this.selectedColor = PickedColor;
        }

        private void SkCanvasView_OnTouch(object sender, SKTouchEventArgs e)
        {
            // On UWP, pointer events also arrive while the pointer only hovers; those are ignored.
            if (Xamarin.Forms.Device.RuntimePlatform == "UWP" && !e.InContact)
                return;

            // Stored before the bounds check, so a touch outside the canvas still moves the point
            // that the next repaint uses, though it requests no repaint itself.
            _lastTouchPoint = e.Location;

            var canvasSize = SkCanvasView.CanvasSize;

            if (e.Location.X <= 0 || e.Location.X >= canvasSize.Width ||
                e.Location.Y <= 0 || e.Location.Y >= canvasSize.Height)
                return;

            // Marking the event handled keeps the rest of the gesture coming, so dragging updates
            // the selection continuously.
            e.Handled = true;
            SkCanvasView.InvalidateSurface();
        }


        private async void btnCancel_Clicked(object sender, EventArgs e)
        {
            // The popup is removed before the task completes, so awaiting code resumes with it
            // already closed. TrySetResult ignores a later click instead of throwing.
            await Rg.Plugins.Popup.Services.PopupNavigation.Instance.PopAsync(true);
            taskCompletionSource.TrySetResult("Cancel");
        }

        private async void btnOk_Clicked(object sender, EventArgs e)
        {
            // Same order as cancel; only the result string differs.
            await Rg.Plugins.Popup.Services.PopupNavigation.Instance.PopAsync(true);
            taskCompletionSource.TrySetResult("Saved");
        }
    }
}
