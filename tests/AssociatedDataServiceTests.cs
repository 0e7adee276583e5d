/*
 * Drives the library as its caller does: Create, AddData with sequence items, Close or Dispose, then
 * reads back the files written into a temporary folder. The tests stay in one class, so they run
 * one at a time while standard error is redirected to read the log.
 */
using DocumentFormat.OpenXml.Packaging;
using DocumentFormat.OpenXml.Spreadsheet;
using XECEEL2Shared.Globals;
using XECEEL2Shared.Interfaces.AssociatedData;
using XECEEL2Shared.Support.Enums;
using XECEEL2Shared.Support.Log;
using XryCoreClr;
using Xunit;
using Service = AssociatedDataService.Classes.AssociatedDataService;

namespace AssociatedDataService.Tests;

/// <summary>
/// Implementing IDisposable makes xUnit call Dispose after each test, and xUnit builds a new
/// instance for each test, so every test gets its own temporary root folder and loses it
/// afterwards.
/// </summary>
public class AssociatedDataServiceTests : IDisposable
{
    /// <summary>
    /// Type is last and has a default so that items are SEQUENCE unless a test changes it with a
    /// with expression, as AddData_Fails does.
    /// </summary>
    private record Item(string PropertyName, string FileName, ASSOCIATED_DATA_FILE_WRITER_TYPE WriterType, uint PropertyType,
        SequenceIfcClr Sequence, ASSOCIATED_DATA_TYPE Type = ASSOCIATED_DATA_TYPE.SEQUENCE) : IXeceel2AssociatedData
    {
        /// <summary>
        /// Starts null; the tests read it after AddData to see which path the service reported for
        /// the item.
        /// </summary>
        public string RelativeFilePath { get; set; }
    }

    /// <summary>
    /// Made in the constructor, so each test starts from an empty folder; Dispose deletes it with
    /// all the files written into it.
    /// </summary>
    private readonly string _root = Directory.CreateTempSubdirectory().FullName;
    private readonly Xeceel2ApplicationLog _log = new();

    public void Dispose() => Directory.Delete(_root, true);

    /// <summary>
    /// The first line gives the field names and each later line one entry. Split keeps empty cells,
    /// so "t2;" becomes ["t2", ""], an entry with no Value. It builds the newest sequence class, so
    /// every To...Sequence view is available.
    /// </summary>
    private static SequenceIfcClr_2_157 Table(params string[] lines) =>
        new(lines[0].Split(';'), lines.Skip(1).Select(line => line.Split(';')).ToArray());

    /// <summary>
    /// Every CSV item asks for the same file name, data.csv, so tests that add several items see
    /// how a name that is already taken is handled.
    /// </summary>
    private static Item Csv(string name, XESeqProp_Category_Base_e category, SequenceIfcClr sequence) =>
        new(name, "data.csv", ASSOCIATED_DATA_FILE_WRITER_TYPE.CSV, (uint)category, sequence);

    [Fact]
    public void Create_NeedsBothFolders()
    {
        // A blank root folder or a null relative folder is expected to make Create return null
        // instead of a service.
        Assert.NotNull(Service.Create(_root, "rel", _log));
        Assert.Null(Service.Create("", "rel", _log));
        Assert.Null(Service.Create(_root, null, _log));
    }

    [Fact]
    public void AddData_Csv_WritesOneFilePerItem()
    {
        var first  = Csv("Telemetry", XESeqProp_Category_Base_e.XESeqProp_TelemetryData, Table("Time;Value", "t1;1", "t2;"));
        var second = Csv("Telemetry", XESeqProp_Category_Base_e.XESeqProp_TelemetryData, Table("Time;Value", "t3;3"));
        using (var service = Service.Create(_root, "rel", _log))
        {
            // The using block disposes the service before the files are read below.
            Assert.True(service.AddData(first));
            Assert.True(service.AddData(second));
        }

        // The second request for data.csv gets data_1.csv. RelativeFilePath joins the relative
        // folder passed to Create with the chosen name, while the file itself lies directly under
        // the root.
        Assert.Equal(Path.Combine("rel", "data.csv"), first.RelativeFilePath);
        Assert.Equal(Path.Combine("rel", "data_1.csv"), second.RelativeFilePath);
        // The empty Value of t2 stays an empty last cell.
        Assert.Equal(["Time;Value", "t1;1", "t2;"], File.ReadAllLines(Path.Combine(_root, "data.csv")));
        Assert.Equal(["Time;Value", "t3;3"], File.ReadAllLines(Path.Combine(_root, "data_1.csv")));
    }

    [Fact]
    public void AddData_Xlsx_WritesOneSheetPerItemAndOneWorkbookPerFileName()
    {
        var motor = Table("Time;Tick;Rpm;Current;Voltage;Temperature", "t1;10;;3;4;5");
        Item Xlsx(string name, string file) => new(name, file, ASSOCIATED_DATA_FILE_WRITER_TYPE.EXCEL, (uint)XESeqProp_Category_Base_e.XESeqProp_FlightMotor, motor);
        // The first two names differ only in '/' and ':', which the expected sheet names turn into
        // spaces. The second name then collides and gets the _1 suffix, while both items share
        // a.xlsx.
        var items = new[] { Xlsx("Motor/1", "a.xlsx"), Xlsx("Motor:1", "a.xlsx"), Xlsx("Other", "b.xlsx") };
        using (var service = Service.Create(_root, "rel", _log))
        {
            Assert.All(items, item => Assert.True(service.AddData(item)));
            Assert.True(service.Close());
            // After Close, the same item is expected to succeed again, but in a new b_1.xlsx,
            // because b.xlsx already exists.
            Assert.True(service.AddData(items[2]));
        }

        Assert.Equal(Path.Combine("rel", "a.xlsx"), items[1].RelativeFilePath);
        Assert.Equal(Path.Combine("rel", "b_1.xlsx"), items[2].RelativeFilePath);
        using (var workbook = SpreadsheetDocument.Open(Path.Combine(_root, "a.xlsx"), false))
        {
            Assert.Equal(["Motor 1", "Motor 1_1"], workbook.WorkbookPart.Workbook.Sheets.Elements<Sheet>().Select(sheet => sheet.Name.Value));
            // Row 0 is the header, so ElementAt(1) is the first entry. The time cell stays text,
            // while the tick becomes a number.
            var cells = workbook.WorkbookPart.WorksheetParts.First().Worksheet.Descendants<Row>().ElementAt(1).Elements<Cell>().ToList();
            Assert.Equal(CellValues.InlineString, cells[0].DataType.Value);
            Assert.Equal("t1", cells[0].InnerText);
            Assert.Equal(CellValues.Number, cells[1].DataType.Value);
            Assert.Equal("10", cells[1].CellValue.Text);
            // The empty Rpm cell is still written, as an empty inline string, so the row keeps six
            // cells lined up with the six header fields.
            Assert.Equal(CellValues.InlineString, cells[2].DataType.Value);
            Assert.Equal(6, cells.Count);
        }
        using (var workbook = SpreadsheetDocument.Open(Path.Combine(_root, "b.xlsx"), false))
        {
            Assert.Equal("Other", workbook.WorkbookPart.Workbook.Sheets.Elements<Sheet>().Single().Name.Value);
        }
    }

    // Each table has one field more than the typed layouts read, and cells with a leading zero that
    // the typed layouts parse into numbers; the generic layout keeps every cell as text.
    [Theory]
    [InlineData(XESeqProp_Category_Base_e.XESeqProp_TelemetryData, "t;01;;x", "t;01;;x")]
    [InlineData(XESeqProp_Category_Base_e.XESeqProp_BatteryInfo, "t;01;02;;04;05;x", "t;1;2;;4;5")]
    [InlineData(XESeqProp_Category_Base_e.XESeqProp_FlightControl, "t;01;02;03;;05;x", "t;1;2;3;;5")]
    [InlineData(XESeqProp_Category_Base_e.XESeqProp_FlightGimbalOrientation, "t;01;;03;04;x", "t;1;;3;4")]
    [InlineData(XESeqProp_Category_Base_e.XESeqProp_FlightGpsTime, "t;;02;x", "t;;2")]
    [InlineData(XESeqProp_Category_Base_e.XESeqProp_FlightHomePoint, "t;01;02;03;;x", "t;1;2;3;")]
    [InlineData(XESeqProp_Category_Base_e.XESeqProp_FlightMotor, "t;01;02;;04;05;x", "t;1;2;;4;5")]
    [InlineData(XESeqProp_Category_Base_e.XESeqProp_FlightOrientation, "t;01;02;03;04;05;06;;08;x", "t;1;2;3;4;5;6;;8")]
    [InlineData(XESeqProp_Category_Base_e.XESeqProp_FlightPosition, "t;;02;03;04;x", "t;;2;3;4")]
    [InlineData(XESeqProp_Category_Base_e.XESeqProp_FlightSpecialEvent, "t;;Takeoff;x", "t;;Takeoff")]
    [InlineData(XESeqProp_Category_Base_e.XESeqProp_FlightVelocity, "t;01;02;;04;x", "t;1;2;;4")]
    [InlineData(XESeqProp_Category_Base_e.XESeqProp_SatelliteInfo, "t;01;;03;x", "t;1;;3")]
    [InlineData(XESeqProp_Category_Base_e.XESeqProp_VehicleTrackPoints, "t;;GPS;01;02;03;04;05;x", "t;;GPS;1;2;3;4;5")]
    [InlineData(XESeqProp_Category_Base_e.XESeqProp_VehicleSpeedPoints, "t;GPS;;04;x", "t;GPS;;4")]
    [InlineData(XESeqProp_Category_Base_e.XESeqProp_Locations, ";01;02;03;04;05;06;07;08;09;10;x", ";1;2;3;4;5;6;7;8;9;10")]
    public void AddData_LaysOutRowsByCategory(XESeqProp_Category_Base_e category, string cells, string expectedRow)
    {
        // One generated name per cell, so "t;;02;x" gives "f0;f1;f2;f3" and the header always
        // matches the cell count.
        var header = string.Join(";", cells.Split(';').Select((_, index) => $"f{index}"));
        using (var service = Service.Create(_root, "rel", _log))
        {
            Assert.True(service.AddData(Csv("Data", category, Table(header, cells))));
        }

        // The header keeps every field name even where the typed layout writes fewer cells. For
        // BatteryInfo, seven names stand over a row of six cells.
        Assert.Equal([header, expectedRow], File.ReadAllLines(Path.Combine(_root, "data.csv")));
    }

    [Fact]
    public void AddData_Fails()
    {
        // The log stub writes to standard error, so it is swapped for a StringWriter to read the
        // messages. The finally block puts it back even when an assertion throws.
        var error = new StringWriter();
        var standardError = Console.Error;
        Console.SetError(error);
        try
        {
            using var service = Service.Create(_root, "rel", _log);
            Assert.False(service.AddData(null));

            // A table with field names but no entries is expected to fail without setting
            // RelativeFilePath.
            var empty = Csv("Empty", XESeqProp_Category_Base_e.XESeqProp_TelemetryData, Table("Time;Value"));
            Assert.False(service.AddData(empty));
            Assert.Null(empty.RelativeFilePath);

            // A plain SequenceIfcClr has no ToMotorSequence, which starts with
            // SequenceIfcClr_2_102, so the typed motor layout is not there. The test expects a
            // failure and a logged error.
            var noView = Csv("Motor", XESeqProp_Category_Base_e.XESeqProp_FlightMotor, new SequenceIfcClr(["Time", "Tick"], [["t", "1"]]));
            Assert.False(service.AddData(noView));
            Assert.Contains("Error when writing sequence data", error.ToString());
            // The next item's Open closed data.csv, so it can be read: the empty sequence left it empty.
            Assert.Empty(File.ReadAllText(Path.Combine(_root, "data.csv")));

            // 7 is outside the two members of ASSOCIATED_DATA_TYPE. A separate root keeps this
            // call away from the data.csv above.
            var other = Csv("Other", XESeqProp_Category_Base_e.XESeqProp_TelemetryData, Table("Time", "t")) with { Type = (ASSOCIATED_DATA_TYPE)7 };
            Assert.False(Service.Create(Path.Combine(_root, "other"), "rel", _log).AddData(other));

            // A plain file named "file" stands where a folder is needed, so nothing can be created
            // under file/sub. AddData is expected to fail and log that it could not open the file.
            File.WriteAllText(Path.Combine(_root, "file"), "");
            var blocked = Service.Create(Path.Combine(_root, "file", "sub"), "rel", _log);
            Assert.False(blocked.AddData(Csv("Data", XESeqProp_Category_Base_e.XESeqProp_TelemetryData, Table("Time", "t"))));
            Assert.Contains("Could not open file", error.ToString());
        }
        finally
        {
            Console.SetError(standardError);
        }
    }
}
