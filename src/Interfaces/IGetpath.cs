/*
 * Contract that builds a file path from a folder and file name, and creates folders, reporting the
 * outcome as a bool.
 */
namespace birthData.Interfaces
{
    public interface IGetpath
    {
        string GetFilePath(string folder, string Filename);
        bool CreateFolder(string Foldername);
    }
}
