/*
 * Turns one velocity entry into a five-value row: the time offset text from field 0, then tick
 * count and the X, Y and Z components from the typed velocity entry, each left as an empty string
 * when its field flag bit is clear.
 */
using XryCoreClr;

namespace AssociatedDataService.DataFetchers.SequenceDataFetchers;

internal class FlightVelocitySequenceDataFetcher : SequenceDataFetcher
{
    private readonly VelocitySequenceIfcClr _velocitySequence;

    internal FlightVelocitySequenceDataFetcher(SequenceIfcClr sequence) : base(sequence)
    {
        _velocitySequence = (Sequence as SequenceIfcClr_2_102)?.ToVelocitySequence();
    }

    public override List<object> GetEntry(ulong entryIndex)
    {
        List<object> entries = [];

        _ = _velocitySequence.GetEntry(entryIndex, out var velocityEntry);

        entries.Add(GetFieldValue(entryIndex, TIME_OFFSET_FIELD_INDEX));
        entries.Add((velocityEntry.m_FieldFlags & (uint)TAG_FIELD_BIT.VELOCITY_SEQUENCE_TICK_COUNT_FF_BIT) > 0 ? velocityEntry.m_TickCount : string.Empty);
        // The three components are gated one by one, so a row such as [offset, tick, x, "", ""] is
        // possible.
        entries.Add((velocityEntry.m_FieldFlags & (uint)TAG_FIELD_BIT.VELOCITY_SEQUENCE_X_FF_BIT) > 0 ? velocityEntry.m_X : string.Empty);
        entries.Add((velocityEntry.m_FieldFlags & (uint)TAG_FIELD_BIT.VELOCITY_SEQUENCE_Y_FF_BIT) > 0 ? velocityEntry.m_Y : string.Empty);
        entries.Add((velocityEntry.m_FieldFlags & (uint)TAG_FIELD_BIT.VELOCITY_SEQUENCE_Z_FF_BIT) > 0 ? velocityEntry.m_Z : string.Empty);

        return entries;
    }
}
