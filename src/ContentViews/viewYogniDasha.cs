/*
 * Clears a box view's color to transparent, then detaches it from the main grid's children.
 */
using System.Collections.Generic;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using SkiaSharp;
using Plugin.Media.Abstractions;
using Plugin.Media;

namespace birthData.ContentViews
{
	public partial class viewYogniDasha : ContentView
	{
		void cbq (BoxView x)
		{
			x.Color = Color.Transparent;
			// If the box is not in the grid, nothing is removed.
			mainGrid.Children.Remove (x);
		}
	}
}
