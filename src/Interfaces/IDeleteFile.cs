/*
 * Contract with one call that deletes the file given by its source path string.
 */
namespace birthData.Interfaces
{
    public interface IDeleteFile
    {
        void DeleteFile(string source);
    }
}
