/*
 * Plain Entry subclass; its empty constructor only runs the base constructor.
 */
using Xamarin.Forms;

namespace birthData.Render
{
    public class RenderEntry : Entry
    {
        public RenderEntry() : base()
        {

        }
    }
}
