/*
 * Contract for file output that is opened by id and name, written one list of values at a time,
 * and reports its sheets.
 */
namespace AssociatedDataService.Writers.FileWriters;

public interface IFileWriter
{
    string RelativeFilePath { get; }

    bool IsOpen { get; }

    bool HasSheets { get; }

    uint NoOfSheets { get; }

    string GetUniqueFilePath(string id);

    bool Open(string id, string name);

    bool Close();

    bool Write(List<object> listData);
}
