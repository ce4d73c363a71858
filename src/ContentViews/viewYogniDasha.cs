using System.Collections.Generic;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using SkiaSharp;
using birthData.Interface;
using Plugin.Media.Abstractions;
using Plugin.Media;
using birthData.Classes;

namespace birthData.ContentViews
{
	public partial class viewYogniDasha : ContentView
	{
		void cbq (BoxView x)
		{
			x.Color = Color.Transparent;
			mainGrid.Children.Remove (x);
		}
	}
}
