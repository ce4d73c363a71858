/*
 * Contract that reads an app asset at the given path and returns its contents as a string.
 */
namespace birthData.Interfaces
{
    public interface IAppFiles
    {
        string readassets(string path);
    }
}
