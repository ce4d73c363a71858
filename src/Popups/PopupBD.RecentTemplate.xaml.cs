/*
 * Builds the item template for the recent birth-data list, where each item's Name is shown in blue
 * text inside a rounded light-blue frame that sits in a headless grid.
 */
using Rg.Plugins.Popup.Services;
using Supremes.Nodes;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace birthData.Popups
{
    public partial class PopupBD
    {
        private DataTemplate CreateRecentItemTemplate()
        {
            // The factory runs once for each cell, so every item gets its own label, frame and
            // grid.
            return new DataTemplate(() =>
            {
                var nameLabel = new Label
                {
                    TextColor = Color.Blue
                };
                // The "Name" path resolves against each item's BindingContext.
                nameLabel.SetBinding(Label.TextProperty, "Name");

                var frame = new Frame
                {
                    Padding = new Thickness(5),
                    CornerRadius = 5,
                    Margin = new Thickness(15, 3),
                    BackgroundColor = Color.AliceBlue,
                    Content = nameLabel
                };

                var grid = new Grid();
                // A headless layout only positions its children and gets no native view of its
                // own, so the grid adds no extra native view around the frame.
                CompressedLayout.SetIsHeadless(grid, true);
                grid.Children.Add(frame);
                return grid;
            });
        }
    }
}
