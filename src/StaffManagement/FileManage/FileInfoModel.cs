/*
 * File descriptor passed between export, import and the temporary blob container, plus empty
 * marker types that name blob containers.
 */
namespace Zalvotia.Ics.StaffManagement.FileManage;

public class FileInfoModel
{
    public string FileName { get; set; }
    public string FileType { get; set; }
    public string FileToken { get; set; }
    public long FileSize { get; set; }

    public FileInfoModel()
    {
    }

    public FileInfoModel(string fileName, string fileType)
    {
        FileName = fileName;
        FileType = fileType;
        // Each file gets a new token of 32 hex digits without hyphens; the parameterless
        // constructor leaves it null.
        FileToken = Guid.NewGuid().ToString("N");
    }

    public FileInfoModel(string fileName, string fileType, long fileSize) : this(fileName, fileType)
    {
        FileSize = fileSize;
    }
}

public class LocalFileSystemBlobContainer
{
}

public class TempFileSystemBlobContainer
{
}
