/*
 * Writes one recorded sequence as a table through a file writer that is created on first use. Open
 * picks CSV or spreadsheet output on its first call and forwards every Open to that writer. Write
 * gets a type-specific fetcher, sends a header row and then one row per entry. On success it
 * copies the writer's relative file path onto the data object. Open must come before Write.
 */
using System;
using AssociatedDataService.DataFetchers;
using AssociatedDataService.Writers.FileWriters;
using XECEEL2Shared.Interfaces.AssociatedData;
using XECEEL2Shared.Support.Enums;
using XECEEL2Shared.Support.Log;


namespace AssociatedDataService.Writers.DataWriters
{
    internal class SequenceDataWriter : IDataWriter
    {
        private readonly string _rootFolder;
        private readonly string _relativeRootFolder;
        private readonly Xeceel2ApplicationLog _applicationLog;
        /// <summary>
        /// Created by the first Open and kept from then on, so later Open calls reuse it whatever
        /// writerType they pass.
        /// </summary>
        private IFileWriter _currentFileWriter;

        internal SequenceDataWriter(string rootFolder, string relativeRootFolder, Xeceel2ApplicationLog applicationLog)
        {
            _rootFolder = rootFolder;
            _relativeRootFolder = relativeRootFolder;
            _applicationLog = applicationLog;
        }

        public bool Open(string fileName, string name, ASSOCIATED_DATA_FILE_WRITER_TYPE writerType)
        {
            // Create new file writer if none created yet
            if (_currentFileWriter == null)
            {
                // Any type other than CSV, including unknown values, gives a spreadsheet writer.
                switch (writerType)
                {
                    case ASSOCIATED_DATA_FILE_WRITER_TYPE.CSV:
                        _currentFileWriter = new CsvFileWriter(_rootFolder, _relativeRootFolder, _applicationLog);
                        break;

                    default:
                        _currentFileWriter = new ExcelFileWriter(_rootFolder, _relativeRootFolder, _applicationLog);
                        break;
                }
            }

            // Create new document / name / sheet
            return _currentFileWriter.Open(fileName, name);
        }

        public bool Close()
        {
            // With no writer created yet there is nothing to close, so the result is true.
            return _currentFileWriter?.Close() ?? true;
        }

        public bool Write(IXeceel2AssociatedData dataToSave)
        {
            try
            {
                if (dataToSave?.Sequence is null) { return false; }

                var dataFetcher = DataFetcherFactory.GetFetcher(dataToSave.PropertyType, dataToSave.Sequence);
                // A sequence with no entries writes nothing, not even the header.
                if (dataFetcher.EntryCount == 0) { return false; }

                // Writing stops at the first failed row. Rows already written stay in the file,
                // and RelativeFilePath is not copied.
                if (!_currentFileWriter.Write(dataFetcher.GetHeaders())) { return false; }

                for (ulong i = 0; i < dataFetcher.EntryCount; i++)
                {
                    if (!_currentFileWriter.Write(dataFetcher.GetEntry(i))) { return false; }
                }

                // Copied only after the header and every entry were written.
                dataToSave.RelativeFilePath = _currentFileWriter.RelativeFilePath;

                return true;
            }
            catch (Exception ex)
            {
                // A Write before any Open also ends up here, because _currentFileWriter is still
                // null.
                _applicationLog?.Log($"Associated data: Error when writing sequence data to file ({dataToSave?.FileName})",
                    Xeceel2ApplicationLog.SEVERITY.ERROR, ex);

                return false;
            }
        }
    }
}
