/*
 * Turns one special-event entry into a three-value row: the time offset text, the tick count when
 * its flag bit is set, and the text of field 2.
 */
using XryCoreClr;

namespace AssociatedDataService.DataFetchers.SequenceDataFetchers;

internal class FlightSpecialEventSequenceDataFetcher : SequenceDataFetcher
{
    private readonly SpecialEventSequenceIfcClr _specialEventSequence;
    /// <summary>
    /// The event value is read as text from this generic field, not from the typed entry, and is
    /// added with no flag check.
    /// </summary>
    private const ulong VALUE_FIELD_INDEX = 2;

    internal FlightSpecialEventSequenceDataFetcher(SequenceIfcClr sequence) : base(sequence)
    {
        _specialEventSequence = (Sequence as SequenceIfcClr_2_102)?.ToSpecialEventSequence();
    }

    public override List<object> GetEntry(ulong entryIndex)
    {
        List<object> entries = [];

        _ = _specialEventSequence.GetEntry(entryIndex, out var specialEvent);

        entries.Add(GetFieldValue(entryIndex, TIME_OFFSET_FIELD_INDEX));
        entries.Add((specialEvent.m_FieldFlags & (uint)TAG_FIELD_BIT.SPECIAL_EVENT_SEQUENCE_TICK_COUNT_FF_BIT) > 0 ? specialEvent.m_TickCount : string.Empty);
        entries.Add(GetFieldValue(entryIndex, VALUE_FIELD_INDEX));

        return entries;
    }
}
