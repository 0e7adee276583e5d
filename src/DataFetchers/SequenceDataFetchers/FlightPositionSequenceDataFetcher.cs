/*
 * Turns one entry of a position sequence into a five-value row: the time offset text from field 0,
 * then tick count, latitude, longitude and height from the typed position entry, each an empty
 * string when its field flag bit is clear.
 */
using XryCoreClr;

namespace AssociatedDataService.DataFetchers.SequenceDataFetchers;

internal class FlightPositionSequenceDataFetcher : SequenceDataFetcher
{
    /// <summary>
    /// Protected, unlike the typed fields of the other fetchers, so a subclass can read the same
    /// typed position view.
    /// </summary>
    protected readonly PositionSequenceIfcClr _positionSequence;

    internal FlightPositionSequenceDataFetcher(SequenceIfcClr sequence) : base(sequence)
    {
        _positionSequence = (Sequence as SequenceIfcClr_2_102)?.ToPositionSequence();
    }

    public override List<object> GetEntry(ulong entryIndex)
    {
        List<object> entries = [];

        _ = _positionSequence.GetEntry(entryIndex, out var positionEntry);

        entries.Add(GetFieldValue(entryIndex, TIME_OFFSET_FIELD_INDEX));
        entries.Add((positionEntry.m_FieldFlags & (uint)TAG_FIELD_BIT.POSITION_SEQUENCE_TICK_COUNT_FF_BIT) > 0 ? positionEntry.m_TickCount : string.Empty);
        // Latitude comes before longitude here, the reverse of the order in the location sequence
        // row.
        entries.Add((positionEntry.m_FieldFlags & (uint)TAG_FIELD_BIT.POSITION_SEQUENCE_LATITUDE_FF_BIT) > 0 ? positionEntry.m_Latitude : string.Empty);
        entries.Add((positionEntry.m_FieldFlags & (uint)TAG_FIELD_BIT.POSITION_SEQUENCE_LONGITUDE_FF_BIT) > 0 ? positionEntry.m_Longitude : string.Empty);
        entries.Add((positionEntry.m_FieldFlags & (uint)TAG_FIELD_BIT.POSITION_SEQUENCE_HEIGHT_FF_BIT) > 0 ? positionEntry.m_Height : string.Empty);

        return entries;
    }
}
