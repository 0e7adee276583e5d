/*
 * Stand-in for the sequence interfaces of the native sequence reader XryCoreClr, which the program
 * this library belongs to provides. A sequence is an in-memory table: field names, and one row of
 * text cells per entry, where an empty or null cell means the entry has no value for that field.
 * The generic calls read the cells as text; the typed views built by the To...Sequence methods
 * parse the same cells into entry members. The later versions each extend the one before and add
 * the views that came with them.
 */
using System.Globalization;

namespace XryCoreClr;

public static class Utils
{
    internal const int SUCCESS = 0;
    internal const int FAILURE = -1;

    public static bool IS_SUCCESS(int status) => status == SUCCESS;
}

public class SequenceIfcClr(IReadOnlyList<string> fieldNames, IReadOnlyList<IReadOnlyList<string>> rows)
{
    public int GetEntryCount(ref ulong entryCount)
    {
        entryCount = (ulong)rows.Count;
        return Utils.SUCCESS;
    }

    public int GetFieldCount(ref ulong fieldCount)
    {
        fieldCount = (ulong)fieldNames.Count;
        return Utils.SUCCESS;
    }

    public int GetFieldName(ulong fieldIndex, ref string name)
    {
        if (fieldIndex >= (ulong)fieldNames.Count) { return Utils.FAILURE; }

        name = fieldNames[(int)fieldIndex];
        return Utils.SUCCESS;
    }

    public int GetFieldValue(ulong entryIndex, ulong fieldIndex, ref string value)
    {
        if (entryIndex >= (ulong)rows.Count || fieldIndex >= (ulong)fieldNames.Count) { return Utils.FAILURE; }

        var row = rows[(int)entryIndex];
        value = (fieldIndex < (ulong)row.Count ? row[(int)fieldIndex] : null) ?? string.Empty;
        return Utils.SUCCESS;
    }

    public BatterySequenceIfcClr ToBatterySequence() => new(this);

    public ControlPositionSequenceIfcClr ToControlPositionSequence() => new(this);

    public GimbalOrientationSequenceIfcClr ToGimbalOrientationSequence() => new(this);

    public GpsTimeSequenceIfcClr ToGpsTimeSequence() => new(this);

    public PositionSequenceIfcClr ToPositionSequence() => new(this);

    /// <summary>
    /// Status of a typed read of one entry: failed for an index out of range.
    /// </summary>
    internal int EntryStatus(ulong entryIndex) => entryIndex < (ulong)rows.Count ? Utils.SUCCESS : Utils.FAILURE;

    /// <summary>
    /// Parses one cell into a typed member and sets flagBit in fieldFlags when the cell has a value;
    /// an empty cell leaves the member at its default and the bit clear.
    /// </summary>
    internal T Read<T>(ulong entryIndex, ulong fieldIndex, uint flagBit, ref uint fieldFlags) where T : IParsable<T>
    {
        string text = null;
        if (!Utils.IS_SUCCESS(GetFieldValue(entryIndex, fieldIndex, ref text)) || text.Length == 0) { return default; }

        fieldFlags |= flagBit;
        return T.Parse(text, CultureInfo.InvariantCulture);
    }
}

public class SequenceIfcClr_2_102(IReadOnlyList<string> fieldNames, IReadOnlyList<IReadOnlyList<string>> rows) : SequenceIfcClr(fieldNames, rows)
{
    public MotorSequenceIfcClr ToMotorSequence() => new(this);

    public OrientationSequenceIfcClr ToOrientationSequence() => new(this);

    public SpecialEventSequenceIfcClr ToSpecialEventSequence() => new(this);

    public VelocitySequenceIfcClr ToVelocitySequence() => new(this);

    public SatelliteInfoSequenceIfcClr ToSatelliteInfoSequence() => new(this);
}

public class SequenceIfcClr_2_155(IReadOnlyList<string> fieldNames, IReadOnlyList<IReadOnlyList<string>> rows) : SequenceIfcClr_2_102(fieldNames, rows)
{
    public VehicleSpeedpointSequenceIfcClr ToVehicleSpeedpointSequence() => new(this);

    public VehicleTrackpointSequenceIfcClr ToVehicleTrackpointSequence() => new(this);
}

public class SequenceIfcClr_2_157(IReadOnlyList<string> fieldNames, IReadOnlyList<IReadOnlyList<string>> rows) : SequenceIfcClr_2_155(fieldNames, rows)
{
    public LocationSequenceIfcClr ToLocationSequence() => new(this);
}
