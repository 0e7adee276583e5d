/*
 * Stand-in for the associated data item of the shared library XECEEL2Shared, which the program
 * this library belongs to provides. The caller of the library implements it: one recorded sequence,
 * the property and file it goes to, and the file path the library writes back.
 */
using XECEEL2Shared.Support.Enums;
using XryCoreClr;

namespace XECEEL2Shared.Interfaces.AssociatedData;

public interface IXeceel2AssociatedData
{
    ASSOCIATED_DATA_TYPE Type { get; }

    string PropertyName { get; }

    string FileName { get; }

    ASSOCIATED_DATA_FILE_WRITER_TYPE WriterType { get; }

    uint PropertyType { get; }

    SequenceIfcClr Sequence { get; }

    string RelativeFilePath { get; set; }
}
