/*
 * Streams rows into an Open XML spreadsheet workbook, one worksheet per Open call. Open creates a
 * new workbook when the id changes or the workbook was closed, and otherwise ends the current
 * worksheet; in both cases it then adds a fresh sheet whose name is cleaned and made unique within
 * the file. AddNewSheet starts an OpenXmlWriter on the new worksheet part and opens its Worksheet
 * and SheetData elements. Write emits one Row per call, and CloseCurrentSheet writes the matching
 * end elements. Close adds a placeholder sheet if none exists, ends the open sheet and disposes the
 * document.
 */
using System;
using System.Collections.Generic;
using System.Text;

using DocumentFormat.OpenXml;
using DocumentFormat.OpenXml.Packaging;
using DocumentFormat.OpenXml.Spreadsheet;
using XECEEL2Shared.Support.Log;


namespace AssociatedDataService.Writers.FileWriters
{
    public class ExcelFileWriter : FileWriter
    {
        private const string EMPTY_SHEET_NAME = "EmptySheet";

        /// <summary>
        /// _doc, _wbPart and _wsPart are the package, its workbook and the worksheet being filled.
        /// _oxwWriter streams XML into _wsPart and is cleared by CloseCurrentSheet.
        /// </summary>
        private SpreadsheetDocument _doc     = null;
        private WorkbookPart        _wbPart  = null;
        private WorksheetPart       _wsPart  = null;
        private OpenXmlWriter       _oxwWriter = null;
        /// <summary>
        /// A non-null _currSheetName marks an open sheet. CloseCurrentSheet does nothing while it
        /// is null.
        /// </summary>
        private string              _currSheetName;

        /// <summary>
        /// Id given to the Open call that created the current workbook. A later Open with the same
        /// id adds a sheet to that workbook instead of creating a new file. Close clears it.
        /// </summary>
        private string              _currentDocId;
        /// <summary>
        /// Counts the sheets in the open workbook and becomes the next SheetId, so ids run 1, 2, 3.
        /// _listAddedSheets holds the names already used; Close resets both.
        /// </summary>
        private uint                _sheetCtr;
        private List<string>        _listAddedSheets;

        public ExcelFileWriter(string rootFolder, string relativeRootFolder, Xeceel2ApplicationLog applicationLog) : base(rootFolder, relativeRootFolder, applicationLog)
        {

        }

        #region Private methods

        /// <summary>
        /// Keeps the first 31 characters and turns each of : \ / ? * [ ] into a space, the limits
        /// spreadsheet applications put on sheet names. For example, "GPS/Time [1]" becomes "GPS
        /// Time  1 ". A null name throws here, and Open's catch logs it and returns false.
        /// </summary>
        private string CleanWorksheetName(string name)
        {
            var lenOut = name.Length > 31 ? 31 : name.Length;
            var result = new StringBuilder(name, 0, lenOut, lenOut);
            result.Replace(':', ' ');
            result.Replace('\\', ' ');
            result.Replace('/', ' ');
            result.Replace('?', ' ');
            result.Replace('*', ' ');
            result.Replace('[', ' ');
            result.Replace(']', ' ');
            return result.ToString();
        }

        private void CloseCurrentSheet()
        {
            // Returning early keeps the end elements from being written twice when no sheet is
            // open.
            if (_currSheetName == null) { return; }

            if (_oxwWriter != null)
            {
                _oxwWriter.WriteEndElement();   // EndElement for SheetData
                _oxwWriter.WriteEndElement();   // EndElement for Worksheet
                // Disposing the writer finishes the worksheet part's XML, so this has to happen
                // before the document is disposed.
                _oxwWriter.Dispose();
                _oxwWriter = null;
            }

            _currSheetName = null;
        }

        private Sheet AddNewSheet(string name, string defaultName = null)
        {
            // Returns null when no workbook is open, which Open reports as failure.
            if (!IsOpen || _wbPart?.Workbook.Sheets == null) { return null; }

            // The relationship id for the new worksheet part is 'R' followed by a GUID without
            // hyphens, which keeps it distinct from other parts in the package.
            var    sheetPartId  = "R" + Guid.NewGuid().ToString().Replace("-", "");
            // A null or empty name falls back to defaultName, which Open passes as the document
            // id.
            string sheetName    = $"{CleanWorksheetName(string.IsNullOrEmpty(name) ? defaultName : name)}";
            string uniqueName   = $"{sheetName}";
            int    sheetRunCtr  = 0;

            // Suffixes are tried in turn until one is free, ignoring letter case as spreadsheet
            // applications do. Adding "Battery" three times gives Battery, Battery_1 and Battery_2;
            // a long name is shortened so that it stays within 31 characters with its suffix.
            while (_listAddedSheets.Exists(added => string.Equals(added, uniqueName, StringComparison.OrdinalIgnoreCase)))
            {
                var suffix = $"_{++sheetRunCtr}";
                uniqueName = $"{sheetName.Substring(0, Math.Min(sheetName.Length, 31 - suffix.Length))}{suffix}";
            }
            // Incremented before use, so the first sheet gets SheetId 1.
            _sheetCtr++;

            // Create a unique Id for the new sheets.
            var newSheet = new Sheet()
            {
                Id      = sheetPartId,
                SheetId = _sheetCtr,
                Name    = uniqueName
            };

            // Save the sheets
            _wsPart = _wbPart.AddNewPart<WorksheetPart>(sheetPartId);
            _wbPart.Workbook.Sheets.AppendChild(newSheet);
            // Recording the name tells CloseCurrentSheet that a sheet must be ended and lets later
            // calls avoid reusing it.
            _currSheetName = uniqueName;
            _listAddedSheets.Add(uniqueName);

            // The writer streams straight into the worksheet part. Worksheet and SheetData stay
            // open so Write can add rows, and CloseCurrentSheet closes them in reverse order.
            _oxwWriter = OpenXmlWriter.Create(_wsPart);
            _oxwWriter.WriteStartElement(new Worksheet());
            _oxwWriter.WriteStartElement(new SheetData());

            return newSheet;
        }

        #endregion // Private methods

        #region IFileWriter interface

        public override bool IsOpen => _doc != null;

        /// <summary>
        /// Counts the sheets added since the workbook was created, not whether one is being written
        /// now.
        /// </summary>
        public override bool HasSheets => _sheetCtr > 0;

        public override uint NoOfSheets => _sheetCtr;

        public override bool Open(string id, string name)
        {
            string fullId = null;

            try
            {
                // A changed id starts a new workbook file; the same id adds another sheet to the
                // current one.
                if (id != _currentDocId)
                {
                    // Need to open new file if different from previous
                    if (_doc != null)
                    {
                        // Close previously opened file
                        if (!Close()) { return false; }
                    }

                    // Open new file
                    fullId = GetUniqueFilePath(id);
                    // GetUniqueFilePath logs and returns null when the path cannot be built.
                    if (string.IsNullOrEmpty(fullId)) { return false; }

                    // The workbook part and its empty Sheets collection must exist before
                    // AddNewSheet can append a sheet to them.
                    _doc = SpreadsheetDocument.Create(fullId, SpreadsheetDocumentType.Workbook);
                    _wbPart = _doc.AddWorkbookPart();
                    _wbPart.Workbook = new Workbook();
                    _wbPart.Workbook.AppendChild(new Sheets());

                    // Sheet names only need to be unique within one workbook, so the list starts
                    // over with each file.
                    _listAddedSheets = new List<string>();

                    // Cache the id for the current file
                    _currentDocId = id;
                }
                else
                {
                    // Close current sheet to start a new one in same file
                    CloseCurrentSheet();
                }

                // Add new sheet and indicate if file is open for writing
                return AddNewSheet(name, id) != null;
            }
            catch (Exception ex)
            {
                ApplicationLog?.Log($"Associated data: Could not open excel document and add a new sheet ({fullId})", 
                    Xeceel2ApplicationLog.SEVERITY.ERROR, ex);

                // Unable to open file
                return false;
            }
        }

        public override bool Close()
        {
            try
            {
                if (!IsOpen) { return true; }

                // This is reached when Open never managed to add a sheet. A sheet named EmptySheet
                // is added and then ended by CloseCurrentSheet like any other.
                if (!HasSheets)
                {
                    // Need at least one sheet to be saved within document
                    AddNewSheet(EMPTY_SHEET_NAME);
                }

                // The open worksheet's end elements must be written and its writer disposed before
                // the document is disposed; otherwise the part's XML is left unfinished.
                CloseCurrentSheet();

                // Reset so the next workbook numbers and names its sheets from scratch, and so the
                // next Open creates a new file even with the same id.
                _listAddedSheets = new List<string>();
                _sheetCtr = 0;
                _currentDocId = null;

                // Disposing the SpreadsheetDocument saves the package to the file created in Open.
                _doc.Dispose();
                _doc = null;

                return true;
            }
            catch (Exception ex)
            {
                ApplicationLog?.Log($"Associated data: Error when closing excel document", Xeceel2ApplicationLog.SEVERITY.ERROR, ex);

                // Unable to close file
                return false;
            }
        }

        public override bool Write(List<object> listData)
        {
            try
            {
                // Null or empty input writes no row and returns false, which makes
                // SequenceDataWriter.Write stop.
                if (listData == null || listData.Count <= 0)
                {
                    // Nothing to write
                    return false;
                }

                // Add a new Excel Row for each item in list
                _oxwWriter.WriteStartElement(new Row());
                // Each item becomes one cell without a cell reference, placed in list order.
                // Numeric types get a Number cell; all other types become an inline string, so no
                // shared string table is needed.
                foreach (var data in listData)
                {
                    switch (data)
                    {
                        case byte dataByte:
                            // Write numeric cell with unsigned 8-bit integer value
                            _oxwWriter.WriteStartElement(new Cell { DataType = CellValues.Number });
                            _oxwWriter.WriteElement(new CellValue(dataByte));
                            _oxwWriter.WriteEndElement();
                            break;

                        case ushort dataUshort:
                            // Write numeric cell with unsigned 16-bit integer value
                            _oxwWriter.WriteStartElement(new Cell {DataType = CellValues.Number});
                            _oxwWriter.WriteElement(new CellValue(dataUshort));
                            _oxwWriter.WriteEndElement();
                            break;

                        case uint dataUint:
                            // Write numeric cell with unsigned 32-bit integer value
                            _oxwWriter.WriteStartElement(new Cell {DataType = CellValues.Number});
                            // uint and ulong go through decimal so large values keep every digit;
                            // for example, 18446744073709551615 stays exact.
                            _oxwWriter.WriteElement(new CellValue((decimal)dataUint));
                            _oxwWriter.WriteEndElement();
                            break;

                        case ulong dataUlong:
                            // Write numeric cell with unsigned 64-bit integer value
                            _oxwWriter.WriteStartElement(new Cell {DataType = CellValues.Number});
                            _oxwWriter.WriteElement(new CellValue((decimal)dataUlong));
                            _oxwWriter.WriteEndElement();
                            break;

                        case float dataFloat:
                            // Write numeric cell with double value
                            _oxwWriter.WriteStartElement(new Cell { DataType = CellValues.Number });
                            // The float widens to double for the CellValue constructor.
                            _oxwWriter.WriteElement(new CellValue(dataFloat));
                            _oxwWriter.WriteEndElement();
                            break;

                        case double dataDouble:
                            // Write numeric cell with double value
                            _oxwWriter.WriteStartElement(new Cell { DataType = CellValues.Number });
                            _oxwWriter.WriteElement(new CellValue(dataDouble));
                            _oxwWriter.WriteEndElement();
                            break;

                        case string dataStr:
                            // Write string cell
                            _oxwWriter.WriteStartElement(new Cell { DataType = CellValues.InlineString });
                            _oxwWriter.WriteElement(new InlineString(new Text(dataStr)));
                            _oxwWriter.WriteEndElement();
                            break;

                        default:
                            // Write string cell
                            _oxwWriter.WriteStartElement(new Cell { DataType = CellValues.InlineString });
                            // Other types, such as bool or enums, are written as their ToString
                            // text. A null item makes ToString throw, and the catch logs it and
                            // returns false.
                            _oxwWriter.WriteElement(new InlineString(new Text(data.ToString() ?? string.Empty)));
                            _oxwWriter.WriteEndElement();
                            break;
                    }

                }
                // Closes the Row only; SheetData stays open for the next call.
                _oxwWriter.WriteEndElement();

                return true;
            }
            catch (Exception ex)
            {
                ApplicationLog?.Log($"Associated data: Error when writing to excel document (data: {string.Join(", ", listData)})",
                    Xeceel2ApplicationLog.SEVERITY.ERROR, ex);

                // Unable to write into file;
                return false;
            }
        }

        #endregion // IFileWriter interface
    }
}
