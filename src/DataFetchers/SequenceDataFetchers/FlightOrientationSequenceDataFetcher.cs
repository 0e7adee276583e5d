/*
 * Turns one entry of an orientation sequence into a nine-value row: the time offset text from
 * field 0, then tick count, pitch, roll and yaw, then the quaternion X, Y, Z and W parts. Each
 * value after the first comes from the typed orientation entry and is kept only when its field
 * flag bit is set, otherwise an empty string holds its place.
 */
using XryCoreClr;

namespace AssociatedDataService.DataFetchers.SequenceDataFetchers;

internal class FlightOrientationSequenceDataFetcher : SequenceDataFetcher
{
    private readonly OrientationSequenceIfcClr _orientationSequence;

    internal FlightOrientationSequenceDataFetcher(SequenceIfcClr sequence) : base(sequence)
    {
        _orientationSequence = (Sequence as SequenceIfcClr_2_102)?.ToOrientationSequence();
    }

    public override List<object> GetEntry(ulong entryIndex)
    {
        List<object> entries = [];

        // The same entryIndex is used for this typed read and for the field-0 text read below; the
        // status this call returns is discarded.
        _ = _orientationSequence.GetEntry(entryIndex, out var orientationEntry);

        entries.Add(GetFieldValue(entryIndex, TIME_OFFSET_FIELD_INDEX));
        entries.Add((orientationEntry.m_FieldFlags & (uint)TAG_FIELD_BIT.ORIENTATION_SEQUENCE_TICK_COUNT_FF_BIT) > 0 ? orientationEntry.m_TickCount : string.Empty);
        // Angles and quaternion parts are gated separately, so a row can hold pitch, roll and yaw
        // with blank quaternion cells, or the reverse.
        entries.Add((orientationEntry.m_FieldFlags & (uint)TAG_FIELD_BIT.ORIENTATION_SEQUENCE_PITCH_FF_BIT) > 0 ? orientationEntry.m_Pitch : string.Empty);
        entries.Add((orientationEntry.m_FieldFlags & (uint)TAG_FIELD_BIT.ORIENTATION_SEQUENCE_ROLL_FF_BIT) > 0 ? orientationEntry.m_Roll : string.Empty);
        entries.Add((orientationEntry.m_FieldFlags & (uint)TAG_FIELD_BIT.ORIENTATION_SEQUENCE_YAW_FF_BIT) > 0 ? orientationEntry.m_Yaw : string.Empty);
        entries.Add((orientationEntry.m_FieldFlags & (uint)TAG_FIELD_BIT.ORIENTATION_SEQUENCE_QUATERNION_X_FF_BIT) > 0 ? orientationEntry.m_QuatX : string.Empty);
        entries.Add((orientationEntry.m_FieldFlags & (uint)TAG_FIELD_BIT.ORIENTATION_SEQUENCE_QUATERNION_Y_FF_BIT) > 0 ? orientationEntry.m_QuatY : string.Empty);
        entries.Add((orientationEntry.m_FieldFlags & (uint)TAG_FIELD_BIT.ORIENTATION_SEQUENCE_QUATERNION_Z_FF_BIT) > 0 ? orientationEntry.m_QuatZ : string.Empty);
        entries.Add((orientationEntry.m_FieldFlags & (uint)TAG_FIELD_BIT.ORIENTATION_SEQUENCE_QUATERNION_W_FF_BIT) > 0 ? orientationEntry.m_QuatW : string.Empty);

        return entries;
    }
}
