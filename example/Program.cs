/*
 * Example caller of the library: each <Category>=<tableFile> argument becomes one sequence item
 * read from a table file (first line the field names, then one entry a line, cells separated by
 * ';', an empty cell meaning no value). The items go to one AssociatedDataService, and what each
 * call returned is printed.
 */
using XECEEL2Shared.Globals;
using XECEEL2Shared.Interfaces.AssociatedData;
using XECEEL2Shared.Support.Enums;
using XECEEL2Shared.Support.Log;
using XryCoreClr;

if (args.Length < 4 || !Enum.TryParse<ASSOCIATED_DATA_FILE_WRITER_TYPE>(args[1], out var writerType))
{
    Console.Error.WriteLine("Usage: <rootFolder> <CSV|EXCEL> <fileName> <Category>=<tableFile> [<Category>=<tableFile> ...]");
    return 2;
}

var items = new List<SequenceItem>();
foreach (var argument in args.Skip(3))
{
    var parts = argument.Split('=', 2);
    if (!Enum.TryParse<XESeqProp_Category_Base_e>("XESeqProp_" + parts[0], out var category))
    {
        Console.Error.WriteLine($"Unknown category: {parts[0]}");
        return 1;
    }
    if (parts.Length < 2 || !File.Exists(parts[1]))
    {
        Console.Error.WriteLine($"Table file not found for {parts[0]}: {(parts.Length < 2 ? string.Empty : parts[1])}");
        return 1;
    }

    var lines = File.ReadAllLines(parts[1]).Where(line => line.Length > 0).ToArray();
    var sequence = new SequenceIfcClr_2_157(lines[0].Split(';'), lines.Skip(1).Select(line => line.Split(';')).ToArray());
    items.Add(new SequenceItem(ASSOCIATED_DATA_TYPE.SEQUENCE, parts[0], args[2], writerType, (uint)category, sequence));
}

var rootFolder = Path.GetFullPath(args[0]);
using var service = AssociatedDataService.Classes.AssociatedDataService.Create(rootFolder, Path.GetFileName(rootFolder), new Xeceel2ApplicationLog());
foreach (var item in items)
{
    var added = service.AddData(item);
    Console.WriteLine($"{item.PropertyName}: AddData returned {added}, RelativeFilePath {item.RelativeFilePath}");
}
Console.WriteLine($"Close returned {service.Close()}");
return 0;

internal record SequenceItem(ASSOCIATED_DATA_TYPE Type, string PropertyName, string FileName, ASSOCIATED_DATA_FILE_WRITER_TYPE WriterType,
    uint PropertyType, SequenceIfcClr Sequence) : IXeceel2AssociatedData
{
    public string RelativeFilePath { get; set; }
}
