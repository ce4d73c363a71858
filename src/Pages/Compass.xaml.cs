/*
 * Starts the compass view model's start command when the page appears and its stop command when it
 * disappears, except in the designer.
 */
using System;
using birthData.Gen_Classes;
using birthData.Models;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace birthData.Pages;

[XamlCompilation(XamlCompilationOptions.Compile)]
public partial class Compass : ContentPage
{
    public Compass()
    {
        InitializeComponent();
        // Stores the page name in shared clsGen state as soon as the page is built.
        clsGen.CurrentPage = "Compass";
    }
    protected override void OnAppearing()
    {
        base.OnAppearing();
        // The cast requires BindingContext to be a MyCompassVM; any other type or null throws
        // here.
        if (!DesignMode.IsDesignModeEnabled)
        {
            ((MyCompassVM)BindingContext).StartCommand.Execute(null);
        }
    }
    protected override void OnDisappearing()
    {
        base.OnDisappearing();
        if (!DesignMode.IsDesignModeEnabled)
        {
            ((MyCompassVM)BindingContext).StopCommand.Execute(null);
        }
    }

    private void ImageButton_Clicked(object sender, EventArgs e)
    {
    }
}
