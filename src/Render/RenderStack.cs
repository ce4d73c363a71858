/*
 * StackLayout holding a text value plus an OnDrawing delegate whose handlers receive an
 * Action<byte[]> to call back with bytes.
 */
using System;
using Xamarin.Forms;

namespace birthData.Render
{
    public class RenderStack : StackLayout
    {
        public DrawImageHandler OnDrawing;
        public string text { get; set; }
        public RenderStack()
        {
        }
        public delegate void DrawImageHandler(Action<byte[]> action);
    }
}
