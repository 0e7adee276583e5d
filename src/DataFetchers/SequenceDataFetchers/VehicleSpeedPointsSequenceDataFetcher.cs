/*
 * Turns one vehicle speed-point entry into a four-value row: the time text from field 0, the
 * timestamp type text from field 1, then speed and the related track point from the typed entry.
 * Every column is an empty string when its field flag bit is clear, the two text columns included.
 */
using XryCoreClr;

namespace AssociatedDataService.DataFetchers.SequenceDataFetchers;

internal class VehicleSpeedPointsSequenceDataFetcher : SequenceDataFetcher
{
    private readonly VehicleSpeedpointSequenceIfcClr _vehicleSpeedPointSequence;

    /// <summary>
    /// Generic field index whose text fills the timestamp-type column, read as text rather than
    /// from the typed entry.
    /// </summary>
    private const ulong TIMESTAMP_TYPE_FIELD_INDEX = 1;

    internal VehicleSpeedPointsSequenceDataFetcher(SequenceIfcClr sequence) : base(sequence)
    {
        _vehicleSpeedPointSequence = (Sequence as SequenceIfcClr_2_155)?.ToVehicleSpeedpointSequence();
    }
    public override List<object> GetEntry(ulong entryIndex)
    {
        List<object> entries = [];

        _ = _vehicleSpeedPointSequence.GetEntry(entryIndex, out var speedPointEntry);

        entries.Add((((uint)TAG_FIELD_BIT.VEHICLE_SPEEDPOINT_SEQUENCE_TICK_COUNT_FF_BIT & speedPointEntry.m_FieldFlags) > 0) ? GetFieldValue(entryIndex, TIME_OFFSET_FIELD_INDEX) : string.Empty);
        entries.Add((((uint)TAG_FIELD_BIT.VEHICLE_SPEEDPOINT_SEQUENCE_TIMESTAMP_TYPE_FF_BIT & speedPointEntry.m_FieldFlags) > 0) ? GetFieldValue(entryIndex, TIMESTAMP_TYPE_FIELD_INDEX) : string.Empty);
        entries.Add((speedPointEntry.m_FieldFlags & (uint)TAG_FIELD_BIT.VEHICLE_SPEEDPOINT_SEQUENCE_SPEED_FF_BIT) > 0 ? speedPointEntry.m_Speed : string.Empty);
        entries.Add((speedPointEntry.m_FieldFlags & (uint)TAG_FIELD_BIT.VEHICLE_SPEEDPOINT_SEQUENCE_TRACKPOINT_FF_BIT) > 0 ? speedPointEntry.m_RelatedTrackpoint : string.Empty);

        return entries;
    }
}
