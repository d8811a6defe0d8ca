/*
 * Lists and reads embedded resources. It also reads, writes and checks for files in local app
 * data, with write reporting success as a bool.
 */
namespace BelroVio.Services.File
{
    using System.Collections.Generic;

    public interface IFileService
    {
        List<string> GetEmbeddedResourceNames();
        string ReadStringFromAssemblyEmbeddedResource(string path);
        string ReadStringFromLocalAppDataFolder(string fileName);
        bool WriteStringToLocalAppDataFolder(string fileName, string textToWrite);
        bool ExistsInLocalAppDataFolder(string fileName);
    }
}
