/*
 * Turns one entry of a motor sequence into a six-value table row. The first value is the time
 * offset text from field 0. The others are tick count, RPM, current, voltage and temperature,
 * taken from the typed motor entry and kept only when each value's field flag bit is set.
 */
using XryCoreClr;

namespace AssociatedDataService.DataFetchers.SequenceDataFetchers;

internal class FlightMotorSequenceDataFetcher : SequenceDataFetcher
{
    private readonly MotorSequenceIfcClr _motorSequence;

    internal FlightMotorSequenceDataFetcher(SequenceIfcClr sequence) : base(sequence)
    {
        // Views the generic sequence as its typed motor form; the base constructor has already
        // read the entry and field counts from the same sequence.
        _motorSequence = (Sequence as SequenceIfcClr_2_102)?.ToMotorSequence();
    }

    public override List<object> GetEntry(ulong entryIndex)
    {
        List<object> entries = [];

        _ = _motorSequence.GetEntry(entryIndex, out var motorEntry);

        entries.Add(GetFieldValue(entryIndex, TIME_OFFSET_FIELD_INDEX));
        // A clear flag bit gives an empty string, so the row always keeps six positions; with only
        // the RPM bit set the row is [offset, "", rpm, "", "", ""].
        entries.Add((motorEntry.m_FieldFlags & (uint)TAG_FIELD_BIT.MOTOR_SEQUENCE_TICK_COUNT_FF_BIT) > 0 ? motorEntry.m_TickCount : string.Empty);
        entries.Add((motorEntry.m_FieldFlags & (uint)TAG_FIELD_BIT.MOTOR_SEQUENCE_RPM_FF_BIT) > 0 ? motorEntry.m_Rpm : string.Empty);
        entries.Add((motorEntry.m_FieldFlags & (uint)TAG_FIELD_BIT.MOTOR_SEQUENCE_CURRENT_FF_BIT) > 0 ? motorEntry.m_Current : string.Empty);
        entries.Add((motorEntry.m_FieldFlags & (uint)TAG_FIELD_BIT.MOTOR_SEQUENCE_VOLTAGE_FF_BIT) > 0 ? motorEntry.m_Voltage : string.Empty);
        entries.Add((motorEntry.m_FieldFlags & (uint)TAG_FIELD_BIT.MOTOR_SEQUENCE_TEMPERATURE_FF_BIT) > 0 ? motorEntry.m_Temperature : string.Empty);

        return entries;
    }
}
