/*
 * Writes rows as semicolon-separated text lines to one file at a time through a single
 * StreamWriter. Open closes any earlier file, takes a non-clashing path from the base class and
 * creates the file. Each Write then appends one line, and Close flushes and releases the file. An
 * open file counts as exactly one sheet, so HasSheets and NoOfSheets follow IsOpen. Failures are
 * logged and returned as false instead of being thrown.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using XECEEL2Shared.Support.Log;


namespace AssociatedDataService.Writers.FileWriters
{

    public class CsvFileWriter : FileWriter
    {
        /// <summary>
        /// Null whenever no file is open; IsOpen, Write and Close all depend on this field.
        /// </summary>
        private StreamWriter _writer;

        public CsvFileWriter(string rootFolder, string relativeRootFolder, Xeceel2ApplicationLog applicationLog) : base(rootFolder, relativeRootFolder, applicationLog)
        {

        }

        public override bool IsOpen => _writer != null;

        public override bool HasSheets => IsOpen;

        public override uint NoOfSheets => (uint)(IsOpen ? 1 : 0);

        public override bool Open(string id, string name)
        {
            string fullId = null;

            try
            {
                // Close previously opened file
                if (_writer != null) { Close(); }

                // Open new file
                fullId = GetUniqueFilePath(id);
                // FileMode.Create with FileShare.None creates the file and keeps other processes
                // from opening it while rows are written. The path comes from GetUniqueFilePath,
                // which also sets RelativeFilePath.
                _writer = new StreamWriter(File.Open(fullId, FileMode.Create, FileAccess.Write, FileShare.None));

                // Indicate if file is open for writing
                return true;
            }
            catch (Exception ex)
            {
                // fullId is still null here if the failure came before the path was built.
                ApplicationLog?.Log($"Associated data: Could not open csv document ({fullId})", Xeceel2ApplicationLog.SEVERITY.ERROR, ex);

                // Unable to open file
                return false;
            }
        }

        public override bool Close()
        {
            try
            {
                // Closing the StreamWriter flushes buffered lines and releases the file. Clearing
                // the field afterwards makes a second Close do nothing and still return true.
                _writer?.Close();
                _writer = null;
                return true;
            }
            catch (Exception ex)
            {
                ApplicationLog?.Log($"Associated data: Error when closing csv document", Xeceel2ApplicationLog.SEVERITY.ERROR, ex);

                // Unable to close file
                return false;
            }
        }

        public override bool Write(List<object> listData)
        {
            try
            {
                if (listData == null || listData.Count <= 0)
                {
                    // Nothing to write
                    return false;
                }

                var line       = new StringBuilder();
                for (var i = 0; i < listData.Count; i++)
                {
                    line.Append($"{(i > 0 ? ";" : "")}{listData[i]}");
                }

                _writer?.WriteLine(line.ToString());

                return true;
            }
            catch (Exception ex)
            {
                ApplicationLog?.Log($"Associated data: Error when writing to csv document (data: {string.Join(", ", listData)})",
                    Xeceel2ApplicationLog.SEVERITY.ERROR, ex);

                // Unable to write into file;
                return false;
            }
        }
    }
}
