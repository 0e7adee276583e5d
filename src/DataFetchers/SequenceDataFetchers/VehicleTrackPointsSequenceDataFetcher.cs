/*
 * Turns one vehicle track-point entry into an eight-value row. The first three columns are text
 * read from generic fields 0, 1 and 2 for time, timestamp confidence and timestamp type. The other
 * five are latitude, longitude, altitude, accuracy and an identifier, taken from the typed
 * track-point entry. Every column, text or typed, is an empty string when its field flag bit is
 * clear.
 */
using XryCoreClr;

namespace AssociatedDataService.DataFetchers.SequenceDataFetchers;

internal class VehicleTrackPointsSequenceDataFetcher : SequenceDataFetcher
{
    private readonly VehicleTrackpointSequenceIfcClr _vehicleTrackPointSequence;

    /// <summary>
    /// Generic field indexes for the two timestamp text columns; the speed-point fetcher reads
    /// timestamp type from field 1 instead.
    /// </summary>
    private const ulong TIMESTAMP_CONFIDENCE_FIELD_INDEX = 1;
    private const ulong TIMESTAMP_TYPE_FIELD_INDEX = 2;

    internal VehicleTrackPointsSequenceDataFetcher(SequenceIfcClr sequence) : base(sequence)
    {
        _vehicleTrackPointSequence = (Sequence as SequenceIfcClr_2_155)?.ToVehicleTrackpointSequence();
    }

    public override List<object> GetEntry(ulong entryIndex)
    {
        List<object> entries = [];

        _ = _vehicleTrackPointSequence.GetEntry(entryIndex, out var trackPointEntry);

        // The text of field 0 is used only when the tick-count bit is set, as in the speed-point
        // and location fetchers.
        entries.Add((((uint)TAG_FIELD_BIT.VEHICLE_TRACKPOINT_SEQUENCE_TICK_COUNT_FF_BIT & trackPointEntry.m_FieldFlags) > 0) ? GetFieldValue(entryIndex, TIME_OFFSET_FIELD_INDEX) : string.Empty);
        entries.Add((((uint)TAG_FIELD_BIT.VEHICLE_TRACKPOINT_SEQUENCE_TIMESTAMP_CONFIDENCE_FF_BIT & trackPointEntry.m_FieldFlags) > 0) ? GetFieldValue(entryIndex, TIMESTAMP_CONFIDENCE_FIELD_INDEX) : string.Empty);
        entries.Add((((uint)TAG_FIELD_BIT.VEHICLE_TRACKPOINT_SEQUENCE_TIMESTAMP_TYPE_FF_BIT & trackPointEntry.m_FieldFlags) > 0) ? GetFieldValue(entryIndex, TIMESTAMP_TYPE_FIELD_INDEX) : string.Empty);
        entries.Add((trackPointEntry.m_FieldFlags & (uint)TAG_FIELD_BIT.VEHICLE_TRACKPOINT_SEQUENCE_LATITUDE_FF_BIT) > 0 ? trackPointEntry.m_Latitude : string.Empty);
        entries.Add((trackPointEntry.m_FieldFlags & (uint)TAG_FIELD_BIT.VEHICLE_TRACKPOINT_SEQUENCE_LONGITUDE_FF_BIT) > 0 ? trackPointEntry.m_Longitude : string.Empty);
        entries.Add((trackPointEntry.m_FieldFlags & (uint)TAG_FIELD_BIT.VEHICLE_TRACKPOINT_SEQUENCE_ALTITUDE_FF_BIT) > 0 ? trackPointEntry.m_Altitude : string.Empty);
        entries.Add((trackPointEntry.m_FieldFlags & (uint)TAG_FIELD_BIT.VEHICLE_TRACKPOINT_SEQUENCE_ACCURACY_FF_BIT) > 0 ? trackPointEntry.m_Accuracy : string.Empty);
        entries.Add((trackPointEntry.m_FieldFlags & (uint)TAG_FIELD_BIT.VEHICLE_TRACKPOINT_SEQUENCE_UID_FF_BIT) > 0 ? trackPointEntry.m_Uid : string.Empty);

        return entries;
    }
}
