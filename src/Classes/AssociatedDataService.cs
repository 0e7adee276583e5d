/*
 * Accepts associated data items one at a time and passes each to a single data writer that writes
 * files below the root folder. Create rejects empty folder paths by returning null. For each item,
 * AddData first runs Open, which makes sure the root folder exists, creates the writer on first
 * use and asks it to open the item's file, and then calls Write. Any exception is logged and
 * turned into false. Close and Dispose both close the writer.
 */
using AssociatedDataService.Interfaces;
using AssociatedDataService.Writers.DataWriters;
using XECEEL2Shared.Interfaces.AssociatedData;
using XECEEL2Shared.Support.Enums;
using XECEEL2Shared.Support.Log;

namespace AssociatedDataService.Classes;

public class AssociatedDataService : IAssociatedDataService
{
    private readonly string _rootFolder;
    private readonly string _relativeRootFolder;
    private readonly Xeceel2ApplicationLog _applicationLog;

    /// <summary>
    /// Created by Open on first use and kept for the life of the service, so one writer handles all
    /// items.
    /// </summary>
    private IDataWriter _currentDataWriter;

    private AssociatedDataService(string rootFolder, string relativeRootFolder, Xeceel2ApplicationLog applicationLog)
    {
        _rootFolder = rootFolder;
        _relativeRootFolder = relativeRootFolder;
        _applicationLog = applicationLog;
    }

    private bool Open(ASSOCIATED_DATA_TYPE type, string name, string fileName, ASSOCIATED_DATA_FILE_WRITER_TYPE writerType)
    {
        try
        {
            if (!string.IsNullOrEmpty(_rootFolder) && !Directory.Exists(_rootFolder))
            {
                Directory.CreateDirectory(_rootFolder);
            }

            // Once a writer exists, the item type is not checked again, so later items of any type
            // go to the same writer.
            if (_currentDataWriter is null)
            {
                switch (type)
                {
                    // Only these two types get a writer; if the first item has any other type, the
                    // writer stays null and Open returns false.
                    case ASSOCIATED_DATA_TYPE.SEQUENCE:
                    case ASSOCIATED_DATA_TYPE.TEST_RUN_RESULT:
                        _currentDataWriter = new SequenceDataWriter(_rootFolder, _relativeRootFolder, _applicationLog);
                        break;
                }
            }

            // The writer's Open is called for every item, with that item's file name and property
            // name.
            return _currentDataWriter is not null && _currentDataWriter.Open(fileName, name, writerType);
        }
        catch (Exception ex)
        {
            _applicationLog?.Log($"Associated data: Could not open file ({fileName}) in root folder ({_rootFolder}) and relative root folder ({_relativeRootFolder})", Xeceel2ApplicationLog.SEVERITY.ERROR, ex);
            return false;
        }
    }

    public static IAssociatedDataService Create(string rootFolder, string relativeRootFolder, Xeceel2ApplicationLog applicationLog)
    {
        // Both paths must be non-empty; otherwise the caller gets null instead of a service.
        if (string.IsNullOrEmpty(rootFolder) || string.IsNullOrEmpty(relativeRootFolder))
        {
            return null;
        }

        return new AssociatedDataService(rootFolder, relativeRootFolder, applicationLog);
    }

    public bool Close()
    {
        // If no writer was ever created there is nothing to close, so this reports success.
        return _currentDataWriter?.Close() ?? true;
    }

    public bool AddData(IXeceel2AssociatedData dataToSave)
    {
        try
        {
            if (dataToSave is null)
            {
                return false;
            }

            var isOpen = Open(dataToSave.Type, dataToSave.PropertyName, dataToSave.FileName, dataToSave.WriterType);
            if (!isOpen)
            {
                return false;
            }

            // Any exception thrown by the writer is caught below, logged with the item's property,
            // file and writer type, and reported as false.
            return _currentDataWriter?.Write(dataToSave) ?? false;
        }
        catch (Exception ex)
        {
            _applicationLog?.Log($"Associated data: Could not add property ({dataToSave?.PropertyName}) to file ({dataToSave?.FileName}) for writer type ({dataToSave?.WriterType})", Xeceel2ApplicationLog.SEVERITY.ERROR, ex);
            return false;
        }
    }

    #region Dispose and Finalizer
    protected virtual void Dispose(bool isDisposing)
    {
        if (isDisposing)
        {
            // The result of Close is discarded here; call Close directly to see it.
            _ = _currentDataWriter?.Close();
        }
    }

    public void Dispose()
    {
        Dispose(true);
        GC.SuppressFinalize(this);
    }
    #endregion
}
