/*
 * Writer contract used by the service: open a file for an item name and writer type, write the
 * item, then close.
 */
using XECEEL2Shared.Interfaces.AssociatedData;
using XECEEL2Shared.Support.Enums;

namespace AssociatedDataService.Writers.DataWriters;

internal interface IDataWriter
{
    bool Open(string fileName, string name, ASSOCIATED_DATA_FILE_WRITER_TYPE writerType);

    bool Close();

    bool Write(IXeceel2AssociatedData dataToSave);
}
