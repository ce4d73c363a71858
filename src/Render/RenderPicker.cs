/*
 * Internal class with no state and only an empty parameterless constructor.
 */
namespace birthData.Render
{
    class RenderPicker
    {
        public RenderPicker()
        {
        }
    }
}
