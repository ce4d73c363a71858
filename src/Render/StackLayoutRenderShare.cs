/*
 * StackLayout exposing an onDrawing delegate whose handler is given an Action<byte[]> to call back
 * with bytes; the static using lets the nested delegate type be named directly.
 */
using System;
using Xamarin.Forms;
using static birthData.Render.StackLayoutRenderShare;

namespace birthData.Render
{
    public class StackLayoutRenderShare : StackLayout
    {
        public DrawImageHandler onDrawing;
        public StackLayoutRenderShare()
        {
        }
        public delegate void DrawImageHandler(Action<byte[]> action);
    }
}
