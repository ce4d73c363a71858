/*
 * Empty class whose only member is a parameterless constructor that does nothing.
 */
namespace birthData.Models
{
    class clsBdList
    {
        public clsBdList()
        {

        }
    }
}
