// Stand-in for the unserved package SkiaSharp.Views.Forms: an SKCanvasView paints into an
// SKSurface of its size (served SkiaSharp) when it is asked to draw; touches come from the platform.
using System;
using Xamarin.Forms;

namespace SkiaSharp.Views.Forms
{
    public class SKPaintSurfaceEventArgs : EventArgs
    {
        public SKPaintSurfaceEventArgs(SKSurface surface, SKImageInfo info)
        {
            Surface = surface;
            Info = info;
        }

        public SKSurface Surface { get; }
        public SKImageInfo Info { get; }
    }

    public enum SKTouchAction { Entered, Pressed, Moved, Released, Cancelled, Exited }

    public class SKTouchEventArgs : EventArgs
    {
        public SKTouchEventArgs(SKTouchAction actionType, SKPoint location, bool inContact)
        {
            ActionType = actionType;
            Location = location;
            InContact = inContact;
        }

        public SKTouchAction ActionType { get; }
        public SKPoint Location { get; }
        public bool InContact { get; }
        public bool Handled { get; set; }
    }

    public class SKCanvasView : View
    {
        public event EventHandler<SKPaintSurfaceEventArgs> PaintSurface;
        public event EventHandler<SKTouchEventArgs> Touch;

        public bool EnableTouchEvents { get; set; }

        public SKSize CanvasSize => new SKSize((float)Math.Max(Width, 1), (float)Math.Max(Height, 1));

        public SKImage Snapshot { get; private set; }

        /// <summary>Draws now: a surface of the view's size is handed to PaintSurface.</summary>
        public void InvalidateSurface()
        {
            var size = CanvasSize;
            var info = new SKImageInfo((int)size.Width, (int)size.Height);
            using (var surface = SKSurface.Create(info))
            {
                PaintSurface?.Invoke(this, new SKPaintSurfaceEventArgs(surface, info));
                Snapshot?.Dispose();
                Snapshot = surface.Snapshot();
            }
        }

        /// <summary>The platform hands a touch to the view.</summary>
        public void SendTouch(SKTouchEventArgs e)
        {
            if (EnableTouchEvents)
                Touch?.Invoke(this, e);
        }

        protected override void OnSizeAllocated(double width, double height)
        {
            base.OnSizeAllocated(width, height);
            InvalidateSurface();
        }
    }

    public static class Extensions
    {
        public static Color ToFormsColor(this SKColor color) =>
            Color.FromRgba(color.Red, color.Green, color.Blue, color.Alpha);
    }
}
