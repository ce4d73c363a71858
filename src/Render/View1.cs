/*
 * ContentView with an OnDrawing delegate; handlers get an Action<byte[]> callback for returning
 * bytes.
 */
using System;
using Xamarin.Forms;

namespace birthData.Render
{
    public class View1 : ContentView
    {
        public DrawImageHandler OnDrawing;
        public View1()
        {
        }
        public delegate void DrawImageHandler(Action<byte[]> action);
    }
}
