/*
 * StackLayout holding text and fileName strings plus an OnDrawing delegate whose handlers receive
 * an Action<byte[]> to return bytes.
 */
using System;
using Xamarin.Forms;

namespace birthData.Render
{
    public class ViewRender : StackLayout
    {
        public DrawImageHandler OnDrawing;
        public string text { get; set; }
        public string fileName { get; set; }
        public ViewRender()
        {
        }
        public delegate void DrawImageHandler(Action<byte[]> action);
    }
}
