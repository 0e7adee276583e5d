/*
 * Stand-in for the first typed views of the native sequence reader XryCoreClr. Each view reads the
 * rows of its sequence: field 0 is the time text, and the entry's members take fields 1, 2, ... in
 * the order they are listed. Member k (from 0) owns bit 1 << k of m_FieldFlags, which is set
 * exactly when its cell has a value; the flag enums of XECEEL2Shared use the same bits.
 */
namespace XryCoreClr;

public struct Battery_Entry
{
    public uint   m_FieldFlags;
    public ulong  m_TickCount;
    public uint   m_CapacityRemaining;
    public float  m_Temperature;
    public float  m_Voltage;
    public float  m_Current;
}

public struct ControlPosition_Entry
{
    public uint   m_FieldFlags;
    public ulong  m_TickCount;
    public float  m_Throttle;
    public float  m_Aileron;
    public float  m_Rudder;
    public float  m_Elevator;
}

public struct GimbalOrientation_Entry
{
    public uint   m_FieldFlags;
    public ulong  m_TickCount;
    public float  m_Pitch;
    public float  m_Roll;
    public float  m_Yaw;
}

public struct GpsTime_Entry
{
    public uint   m_FieldFlags;
    public ulong  m_TickCount;
    public ulong  m_GpsTime;
}

public struct Position_Entry
{
    public uint   m_FieldFlags;
    public ulong  m_TickCount;
    public double m_Latitude;
    public double m_Longitude;
    public float  m_Height;
}

public class BatterySequenceIfcClr(SequenceIfcClr sequence)
{
    public int GetEntry(ulong entryIndex, ref Battery_Entry entry)
    {
        entry = new Battery_Entry();
        entry.m_TickCount         = sequence.Read<ulong>(entryIndex, 1, 1u << 0, ref entry.m_FieldFlags);
        entry.m_CapacityRemaining = sequence.Read<uint>(entryIndex, 2, 1u << 1, ref entry.m_FieldFlags);
        entry.m_Temperature       = sequence.Read<float>(entryIndex, 3, 1u << 2, ref entry.m_FieldFlags);
        entry.m_Voltage           = sequence.Read<float>(entryIndex, 4, 1u << 3, ref entry.m_FieldFlags);
        entry.m_Current           = sequence.Read<float>(entryIndex, 5, 1u << 4, ref entry.m_FieldFlags);
        return sequence.EntryStatus(entryIndex);
    }
}

public class ControlPositionSequenceIfcClr(SequenceIfcClr sequence)
{
    public int GetEntry(ulong entryIndex, ref ControlPosition_Entry entry)
    {
        entry = new ControlPosition_Entry();
        entry.m_TickCount = sequence.Read<ulong>(entryIndex, 1, 1u << 0, ref entry.m_FieldFlags);
        entry.m_Throttle  = sequence.Read<float>(entryIndex, 2, 1u << 1, ref entry.m_FieldFlags);
        entry.m_Aileron   = sequence.Read<float>(entryIndex, 3, 1u << 2, ref entry.m_FieldFlags);
        entry.m_Rudder    = sequence.Read<float>(entryIndex, 4, 1u << 3, ref entry.m_FieldFlags);
        entry.m_Elevator  = sequence.Read<float>(entryIndex, 5, 1u << 4, ref entry.m_FieldFlags);
        return sequence.EntryStatus(entryIndex);
    }
}

public class GimbalOrientationSequenceIfcClr(SequenceIfcClr sequence)
{
    public int GetEntry(ulong entryIndex, ref GimbalOrientation_Entry entry)
    {
        entry = new GimbalOrientation_Entry();
        entry.m_TickCount = sequence.Read<ulong>(entryIndex, 1, 1u << 0, ref entry.m_FieldFlags);
        entry.m_Pitch     = sequence.Read<float>(entryIndex, 2, 1u << 1, ref entry.m_FieldFlags);
        entry.m_Roll      = sequence.Read<float>(entryIndex, 3, 1u << 2, ref entry.m_FieldFlags);
        entry.m_Yaw       = sequence.Read<float>(entryIndex, 4, 1u << 3, ref entry.m_FieldFlags);
        return sequence.EntryStatus(entryIndex);
    }
}

public class GpsTimeSequenceIfcClr(SequenceIfcClr sequence)
{
    public int GetEntry(ulong entryIndex, ref GpsTime_Entry entry)
    {
        entry = new GpsTime_Entry();
        entry.m_TickCount = sequence.Read<ulong>(entryIndex, 1, 1u << 0, ref entry.m_FieldFlags);
        entry.m_GpsTime   = sequence.Read<ulong>(entryIndex, 2, 1u << 1, ref entry.m_FieldFlags);
        return sequence.EntryStatus(entryIndex);
    }
}

/// <summary>
/// Read both ways: by ref into Position_Entry (first version, POSITION_FLAGS bits) and by out into
/// PositionSequenceEntry (version 2.102, TAG_FIELD_BIT bits); both line up with the same fields.
/// </summary>
public class PositionSequenceIfcClr(SequenceIfcClr sequence)
{
    public int GetEntry(ulong entryIndex, ref Position_Entry entry)
    {
        entry = new Position_Entry();
        entry.m_TickCount = sequence.Read<ulong>(entryIndex, 1, 1u << 0, ref entry.m_FieldFlags);
        entry.m_Latitude  = sequence.Read<double>(entryIndex, 2, 1u << 1, ref entry.m_FieldFlags);
        entry.m_Longitude = sequence.Read<double>(entryIndex, 3, 1u << 2, ref entry.m_FieldFlags);
        entry.m_Height    = sequence.Read<float>(entryIndex, 4, 1u << 3, ref entry.m_FieldFlags);
        return sequence.EntryStatus(entryIndex);
    }

    public int GetEntry(ulong entryIndex, out PositionSequenceEntry entry)
    {
        entry = new PositionSequenceEntry();
        entry.m_TickCount = sequence.Read<ulong>(entryIndex, 1, (uint)TAG_FIELD_BIT.POSITION_SEQUENCE_TICK_COUNT_FF_BIT, ref entry.m_FieldFlags);
        entry.m_Latitude  = sequence.Read<double>(entryIndex, 2, (uint)TAG_FIELD_BIT.POSITION_SEQUENCE_LATITUDE_FF_BIT, ref entry.m_FieldFlags);
        entry.m_Longitude = sequence.Read<double>(entryIndex, 3, (uint)TAG_FIELD_BIT.POSITION_SEQUENCE_LONGITUDE_FF_BIT, ref entry.m_FieldFlags);
        entry.m_Height    = sequence.Read<float>(entryIndex, 4, (uint)TAG_FIELD_BIT.POSITION_SEQUENCE_HEIGHT_FF_BIT, ref entry.m_FieldFlags);
        return sequence.EntryStatus(entryIndex);
    }
}
