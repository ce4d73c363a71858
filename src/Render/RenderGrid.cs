/*
 * Grid carrying a text value and an OnDrawing delegate whose handlers are given an Action<byte[]>
 * to call back with bytes.
 */
using System;
using Xamarin.Forms;

namespace birthData.Render
{
    public class RenderGrid : Grid
    {
        public DrawImageHandler OnDrawing;
        public string text { get; set; }
        public RenderGrid()
        {
        }
        public delegate void DrawImageHandler(Action<byte[]> action);
    }
}
