/*
 * Turns one satellite-info entry into a four-value row: the time offset text from field 0, then
 * tick count, satellite count and signal level from the typed entry, each an empty string when its
 * field flag bit is clear.
 */
using XryCoreClr;

namespace AssociatedDataService.DataFetchers.SequenceDataFetchers;

internal class SatelliteInfoSequenceDataFetcher : SequenceDataFetcher
{
    private readonly SatelliteInfoSequenceIfcClr _satelliteInfoSequence;

    internal SatelliteInfoSequenceDataFetcher(SequenceIfcClr sequence) : base(sequence)
    {
        _satelliteInfoSequence = (Sequence as SequenceIfcClr_2_102)?.ToSatelliteInfoSequence();
    }

    public override List<object> GetEntry(ulong entryIndex)
    {
        List<object> entries = [];

        // The same entryIndex drives both the typed read and the field-0 text read; the status of
        // the typed call is discarded.
        _ = _satelliteInfoSequence.GetEntry(entryIndex, out var satelliteInfoEntry);

        entries.Add(GetFieldValue(entryIndex, TIME_OFFSET_FIELD_INDEX));
        entries.Add((satelliteInfoEntry.m_FieldFlags & (uint)TAG_FIELD_BIT.SATELLITE_INFO_SEQUENCE_TICK_COUNT_FF_BIT) > 0 ? satelliteInfoEntry.m_TickCount : string.Empty);
        entries.Add((satelliteInfoEntry.m_FieldFlags & (uint)TAG_FIELD_BIT.SATELLITE_INFO_SEQUENCE_SATELLITE_COUNT_FF_BIT) > 0 ? satelliteInfoEntry.m_SatelliteCount : string.Empty);
        entries.Add((satelliteInfoEntry.m_FieldFlags & (uint)TAG_FIELD_BIT.SATELLITE_INFO_SEQUENCE_SIGNAL_LEVEL_FF_BIT) > 0 ? satelliteInfoEntry.m_SignalLevel : string.Empty);

        return entries;
    }
}
