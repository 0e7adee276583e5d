/*
 * Stand-in for the typed views that later versions of the native sequence reader XryCoreClr added
 * (2.102, 2.155, 2.157). Each view reads the rows of its sequence with the entry's members lined up
 * with the fields in the order they are listed: field 0 is the time text, and fields read only as
 * text by the caller (time, timestamp confidence and type) get a flag bit but no member. A member's
 * TAG_FIELD_BIT is set exactly when its cell has a value.
 */
namespace XryCoreClr;

public enum TAG_FIELD_BIT : uint
{
    MOTOR_SEQUENCE_TICK_COUNT_FF_BIT                      = 1u << 0,
    MOTOR_SEQUENCE_RPM_FF_BIT                             = 1u << 1,
    MOTOR_SEQUENCE_CURRENT_FF_BIT                         = 1u << 2,
    MOTOR_SEQUENCE_VOLTAGE_FF_BIT                         = 1u << 3,
    MOTOR_SEQUENCE_TEMPERATURE_FF_BIT                     = 1u << 4,

    ORIENTATION_SEQUENCE_TICK_COUNT_FF_BIT                = 1u << 0,
    ORIENTATION_SEQUENCE_PITCH_FF_BIT                     = 1u << 1,
    ORIENTATION_SEQUENCE_ROLL_FF_BIT                      = 1u << 2,
    ORIENTATION_SEQUENCE_YAW_FF_BIT                       = 1u << 3,
    ORIENTATION_SEQUENCE_QUATERNION_X_FF_BIT              = 1u << 4,
    ORIENTATION_SEQUENCE_QUATERNION_Y_FF_BIT              = 1u << 5,
    ORIENTATION_SEQUENCE_QUATERNION_Z_FF_BIT              = 1u << 6,
    ORIENTATION_SEQUENCE_QUATERNION_W_FF_BIT              = 1u << 7,

    POSITION_SEQUENCE_TICK_COUNT_FF_BIT                   = 1u << 0,
    POSITION_SEQUENCE_LATITUDE_FF_BIT                     = 1u << 1,
    POSITION_SEQUENCE_LONGITUDE_FF_BIT                    = 1u << 2,
    POSITION_SEQUENCE_HEIGHT_FF_BIT                       = 1u << 3,

    SPECIAL_EVENT_SEQUENCE_TICK_COUNT_FF_BIT              = 1u << 0,

    VELOCITY_SEQUENCE_TICK_COUNT_FF_BIT                   = 1u << 0,
    VELOCITY_SEQUENCE_X_FF_BIT                            = 1u << 1,
    VELOCITY_SEQUENCE_Y_FF_BIT                            = 1u << 2,
    VELOCITY_SEQUENCE_Z_FF_BIT                            = 1u << 3,

    SATELLITE_INFO_SEQUENCE_TICK_COUNT_FF_BIT             = 1u << 0,
    SATELLITE_INFO_SEQUENCE_SATELLITE_COUNT_FF_BIT        = 1u << 1,
    SATELLITE_INFO_SEQUENCE_SIGNAL_LEVEL_FF_BIT           = 1u << 2,

    VEHICLE_SPEEDPOINT_SEQUENCE_TICK_COUNT_FF_BIT         = 1u << 0,
    VEHICLE_SPEEDPOINT_SEQUENCE_TIMESTAMP_TYPE_FF_BIT     = 1u << 1,
    VEHICLE_SPEEDPOINT_SEQUENCE_SPEED_FF_BIT              = 1u << 2,
    VEHICLE_SPEEDPOINT_SEQUENCE_TRACKPOINT_FF_BIT         = 1u << 3,

    VEHICLE_TRACKPOINT_SEQUENCE_TICK_COUNT_FF_BIT         = 1u << 0,
    VEHICLE_TRACKPOINT_SEQUENCE_TIMESTAMP_CONFIDENCE_FF_BIT = 1u << 1,
    VEHICLE_TRACKPOINT_SEQUENCE_TIMESTAMP_TYPE_FF_BIT     = 1u << 2,
    VEHICLE_TRACKPOINT_SEQUENCE_LATITUDE_FF_BIT           = 1u << 3,
    VEHICLE_TRACKPOINT_SEQUENCE_LONGITUDE_FF_BIT          = 1u << 4,
    VEHICLE_TRACKPOINT_SEQUENCE_ALTITUDE_FF_BIT           = 1u << 5,
    VEHICLE_TRACKPOINT_SEQUENCE_ACCURACY_FF_BIT           = 1u << 6,
    VEHICLE_TRACKPOINT_SEQUENCE_UID_FF_BIT                = 1u << 7,

    LOCATION_SEQUENCE_TICK_COUNT_FF_BIT                   = 1u << 0,
    LOCATION_SEQUENCE_LONGITUDE_FF_BIT                    = 1u << 1,
    LOCATION_SEQUENCE_LATITUDE_FF_BIT                     = 1u << 2,
    LOCATION_SEQUENCE_ALTITUDE_FF_BIT                     = 1u << 3,
    LOCATION_SEQUENCE_SPEED_FF_BIT                        = 1u << 4,
    LOCATION_SEQUENCE_COURSE_FF_BIT                       = 1u << 5,
    LOCATION_SEQUENCE_HORIZONTAL_ACCURACY_FF_BIT          = 1u << 6,
    LOCATION_SEQUENCE_VERTICAL_ACCURACY_FF_BIT            = 1u << 7,
    LOCATION_SEQUENCE_SPEED_ACCURACY_FF_BIT               = 1u << 8,
    LOCATION_SEQUENCE_COURSE_ACCURACY_FF_BIT              = 1u << 9,
    LOCATION_SEQUENCE_DISTANCE_FF_BIT                     = 1u << 10,
}

public struct MotorSequenceEntry
{
    public uint   m_FieldFlags;
    public ulong  m_TickCount;
    public float  m_Rpm;
    public float  m_Current;
    public float  m_Voltage;
    public float  m_Temperature;
}

public struct OrientationSequenceEntry
{
    public uint   m_FieldFlags;
    public ulong  m_TickCount;
    public float  m_Pitch;
    public float  m_Roll;
    public float  m_Yaw;
    public float  m_QuatX;
    public float  m_QuatY;
    public float  m_QuatZ;
    public float  m_QuatW;
}

public struct PositionSequenceEntry
{
    public uint   m_FieldFlags;
    public ulong  m_TickCount;
    public double m_Latitude;
    public double m_Longitude;
    public float  m_Height;
}

public struct SpecialEventSequenceEntry
{
    public uint   m_FieldFlags;
    public ulong  m_TickCount;
}

public struct VelocitySequenceEntry
{
    public uint   m_FieldFlags;
    public ulong  m_TickCount;
    public float  m_X;
    public float  m_Y;
    public float  m_Z;
}

public struct SatelliteInfoSequenceEntry
{
    public uint   m_FieldFlags;
    public ulong  m_TickCount;
    public byte   m_SatelliteCount;
    public ushort m_SignalLevel;
}

public struct VehicleSpeedpointSequenceEntry
{
    public uint   m_FieldFlags;
    public double m_Speed;
    public uint   m_RelatedTrackpoint;
}

public struct VehicleTrackpointSequenceEntry
{
    public uint   m_FieldFlags;
    public double m_Latitude;
    public double m_Longitude;
    public double m_Altitude;
    public double m_Accuracy;
    public ulong  m_Uid;
}

public struct LocationSequenceEntry
{
    public uint   m_FieldFlags;
    public double m_Longitude;
    public double m_Latitude;
    public double m_Altitude;
    public double m_Speed;
    public double m_Course;
    public double m_HorizontalAccuracy;
    public double m_VerticalAccuracy;
    public double m_SpeedAccuracy;
    public double m_CourseAccuracy;
    public double m_Distance;
}

public class MotorSequenceIfcClr(SequenceIfcClr sequence)
{
    public int GetEntry(ulong entryIndex, out MotorSequenceEntry entry)
    {
        entry = new MotorSequenceEntry();
        entry.m_TickCount   = sequence.Read<ulong>(entryIndex, 1, (uint)TAG_FIELD_BIT.MOTOR_SEQUENCE_TICK_COUNT_FF_BIT, ref entry.m_FieldFlags);
        entry.m_Rpm         = sequence.Read<float>(entryIndex, 2, (uint)TAG_FIELD_BIT.MOTOR_SEQUENCE_RPM_FF_BIT, ref entry.m_FieldFlags);
        entry.m_Current     = sequence.Read<float>(entryIndex, 3, (uint)TAG_FIELD_BIT.MOTOR_SEQUENCE_CURRENT_FF_BIT, ref entry.m_FieldFlags);
        entry.m_Voltage     = sequence.Read<float>(entryIndex, 4, (uint)TAG_FIELD_BIT.MOTOR_SEQUENCE_VOLTAGE_FF_BIT, ref entry.m_FieldFlags);
        entry.m_Temperature = sequence.Read<float>(entryIndex, 5, (uint)TAG_FIELD_BIT.MOTOR_SEQUENCE_TEMPERATURE_FF_BIT, ref entry.m_FieldFlags);
        return sequence.EntryStatus(entryIndex);
    }
}

public class OrientationSequenceIfcClr(SequenceIfcClr sequence)
{
    public int GetEntry(ulong entryIndex, out OrientationSequenceEntry entry)
    {
        entry = new OrientationSequenceEntry();
        entry.m_TickCount = sequence.Read<ulong>(entryIndex, 1, (uint)TAG_FIELD_BIT.ORIENTATION_SEQUENCE_TICK_COUNT_FF_BIT, ref entry.m_FieldFlags);
        entry.m_Pitch     = sequence.Read<float>(entryIndex, 2, (uint)TAG_FIELD_BIT.ORIENTATION_SEQUENCE_PITCH_FF_BIT, ref entry.m_FieldFlags);
        entry.m_Roll      = sequence.Read<float>(entryIndex, 3, (uint)TAG_FIELD_BIT.ORIENTATION_SEQUENCE_ROLL_FF_BIT, ref entry.m_FieldFlags);
        entry.m_Yaw       = sequence.Read<float>(entryIndex, 4, (uint)TAG_FIELD_BIT.ORIENTATION_SEQUENCE_YAW_FF_BIT, ref entry.m_FieldFlags);
        entry.m_QuatX     = sequence.Read<float>(entryIndex, 5, (uint)TAG_FIELD_BIT.ORIENTATION_SEQUENCE_QUATERNION_X_FF_BIT, ref entry.m_FieldFlags);
        entry.m_QuatY     = sequence.Read<float>(entryIndex, 6, (uint)TAG_FIELD_BIT.ORIENTATION_SEQUENCE_QUATERNION_Y_FF_BIT, ref entry.m_FieldFlags);
        entry.m_QuatZ     = sequence.Read<float>(entryIndex, 7, (uint)TAG_FIELD_BIT.ORIENTATION_SEQUENCE_QUATERNION_Z_FF_BIT, ref entry.m_FieldFlags);
        entry.m_QuatW     = sequence.Read<float>(entryIndex, 8, (uint)TAG_FIELD_BIT.ORIENTATION_SEQUENCE_QUATERNION_W_FF_BIT, ref entry.m_FieldFlags);
        return sequence.EntryStatus(entryIndex);
    }
}

public class SpecialEventSequenceIfcClr(SequenceIfcClr sequence)
{
    public int GetEntry(ulong entryIndex, out SpecialEventSequenceEntry entry)
    {
        entry = new SpecialEventSequenceEntry();
        entry.m_TickCount = sequence.Read<ulong>(entryIndex, 1, (uint)TAG_FIELD_BIT.SPECIAL_EVENT_SEQUENCE_TICK_COUNT_FF_BIT, ref entry.m_FieldFlags);
        return sequence.EntryStatus(entryIndex);
    }
}

public class VelocitySequenceIfcClr(SequenceIfcClr sequence)
{
    public int GetEntry(ulong entryIndex, out VelocitySequenceEntry entry)
    {
        entry = new VelocitySequenceEntry();
        entry.m_TickCount = sequence.Read<ulong>(entryIndex, 1, (uint)TAG_FIELD_BIT.VELOCITY_SEQUENCE_TICK_COUNT_FF_BIT, ref entry.m_FieldFlags);
        entry.m_X         = sequence.Read<float>(entryIndex, 2, (uint)TAG_FIELD_BIT.VELOCITY_SEQUENCE_X_FF_BIT, ref entry.m_FieldFlags);
        entry.m_Y         = sequence.Read<float>(entryIndex, 3, (uint)TAG_FIELD_BIT.VELOCITY_SEQUENCE_Y_FF_BIT, ref entry.m_FieldFlags);
        entry.m_Z         = sequence.Read<float>(entryIndex, 4, (uint)TAG_FIELD_BIT.VELOCITY_SEQUENCE_Z_FF_BIT, ref entry.m_FieldFlags);
        return sequence.EntryStatus(entryIndex);
    }
}

public class SatelliteInfoSequenceIfcClr(SequenceIfcClr sequence)
{
    public int GetEntry(ulong entryIndex, out SatelliteInfoSequenceEntry entry)
    {
        entry = new SatelliteInfoSequenceEntry();
        entry.m_TickCount      = sequence.Read<ulong>(entryIndex, 1, (uint)TAG_FIELD_BIT.SATELLITE_INFO_SEQUENCE_TICK_COUNT_FF_BIT, ref entry.m_FieldFlags);
        entry.m_SatelliteCount = sequence.Read<byte>(entryIndex, 2, (uint)TAG_FIELD_BIT.SATELLITE_INFO_SEQUENCE_SATELLITE_COUNT_FF_BIT, ref entry.m_FieldFlags);
        entry.m_SignalLevel    = sequence.Read<ushort>(entryIndex, 3, (uint)TAG_FIELD_BIT.SATELLITE_INFO_SEQUENCE_SIGNAL_LEVEL_FF_BIT, ref entry.m_FieldFlags);
        return sequence.EntryStatus(entryIndex);
    }
}

public class VehicleSpeedpointSequenceIfcClr(SequenceIfcClr sequence)
{
    public int GetEntry(ulong entryIndex, out VehicleSpeedpointSequenceEntry entry)
    {
        entry = new VehicleSpeedpointSequenceEntry();
        _ = sequence.Read<string>(entryIndex, 0, (uint)TAG_FIELD_BIT.VEHICLE_SPEEDPOINT_SEQUENCE_TICK_COUNT_FF_BIT, ref entry.m_FieldFlags);
        _ = sequence.Read<string>(entryIndex, 1, (uint)TAG_FIELD_BIT.VEHICLE_SPEEDPOINT_SEQUENCE_TIMESTAMP_TYPE_FF_BIT, ref entry.m_FieldFlags);
        entry.m_Speed             = sequence.Read<double>(entryIndex, 2, (uint)TAG_FIELD_BIT.VEHICLE_SPEEDPOINT_SEQUENCE_SPEED_FF_BIT, ref entry.m_FieldFlags);
        entry.m_RelatedTrackpoint = sequence.Read<uint>(entryIndex, 3, (uint)TAG_FIELD_BIT.VEHICLE_SPEEDPOINT_SEQUENCE_TRACKPOINT_FF_BIT, ref entry.m_FieldFlags);
        return sequence.EntryStatus(entryIndex);
    }
}

public class VehicleTrackpointSequenceIfcClr(SequenceIfcClr sequence)
{
    public int GetEntry(ulong entryIndex, out VehicleTrackpointSequenceEntry entry)
    {
        entry = new VehicleTrackpointSequenceEntry();
        _ = sequence.Read<string>(entryIndex, 0, (uint)TAG_FIELD_BIT.VEHICLE_TRACKPOINT_SEQUENCE_TICK_COUNT_FF_BIT, ref entry.m_FieldFlags);
        _ = sequence.Read<string>(entryIndex, 1, (uint)TAG_FIELD_BIT.VEHICLE_TRACKPOINT_SEQUENCE_TIMESTAMP_CONFIDENCE_FF_BIT, ref entry.m_FieldFlags);
        _ = sequence.Read<string>(entryIndex, 2, (uint)TAG_FIELD_BIT.VEHICLE_TRACKPOINT_SEQUENCE_TIMESTAMP_TYPE_FF_BIT, ref entry.m_FieldFlags);
        entry.m_Latitude  = sequence.Read<double>(entryIndex, 3, (uint)TAG_FIELD_BIT.VEHICLE_TRACKPOINT_SEQUENCE_LATITUDE_FF_BIT, ref entry.m_FieldFlags);
        entry.m_Longitude = sequence.Read<double>(entryIndex, 4, (uint)TAG_FIELD_BIT.VEHICLE_TRACKPOINT_SEQUENCE_LONGITUDE_FF_BIT, ref entry.m_FieldFlags);
        entry.m_Altitude  = sequence.Read<double>(entryIndex, 5, (uint)TAG_FIELD_BIT.VEHICLE_TRACKPOINT_SEQUENCE_ALTITUDE_FF_BIT, ref entry.m_FieldFlags);
        entry.m_Accuracy  = sequence.Read<double>(entryIndex, 6, (uint)TAG_FIELD_BIT.VEHICLE_TRACKPOINT_SEQUENCE_ACCURACY_FF_BIT, ref entry.m_FieldFlags);
        entry.m_Uid       = sequence.Read<ulong>(entryIndex, 7, (uint)TAG_FIELD_BIT.VEHICLE_TRACKPOINT_SEQUENCE_UID_FF_BIT, ref entry.m_FieldFlags);
        return sequence.EntryStatus(entryIndex);
    }
}

public class LocationSequenceIfcClr(SequenceIfcClr sequence)
{
    public int GetEntry(ulong entryIndex, out LocationSequenceEntry entry)
    {
        entry = new LocationSequenceEntry();
        _ = sequence.Read<string>(entryIndex, 0, (uint)TAG_FIELD_BIT.LOCATION_SEQUENCE_TICK_COUNT_FF_BIT, ref entry.m_FieldFlags);
        entry.m_Longitude          = sequence.Read<double>(entryIndex, 1, (uint)TAG_FIELD_BIT.LOCATION_SEQUENCE_LONGITUDE_FF_BIT, ref entry.m_FieldFlags);
        entry.m_Latitude           = sequence.Read<double>(entryIndex, 2, (uint)TAG_FIELD_BIT.LOCATION_SEQUENCE_LATITUDE_FF_BIT, ref entry.m_FieldFlags);
        entry.m_Altitude           = sequence.Read<double>(entryIndex, 3, (uint)TAG_FIELD_BIT.LOCATION_SEQUENCE_ALTITUDE_FF_BIT, ref entry.m_FieldFlags);
        entry.m_Speed              = sequence.Read<double>(entryIndex, 4, (uint)TAG_FIELD_BIT.LOCATION_SEQUENCE_SPEED_FF_BIT, ref entry.m_FieldFlags);
        entry.m_Course             = sequence.Read<double>(entryIndex, 5, (uint)TAG_FIELD_BIT.LOCATION_SEQUENCE_COURSE_FF_BIT, ref entry.m_FieldFlags);
        entry.m_HorizontalAccuracy = sequence.Read<double>(entryIndex, 6, (uint)TAG_FIELD_BIT.LOCATION_SEQUENCE_HORIZONTAL_ACCURACY_FF_BIT, ref entry.m_FieldFlags);
        entry.m_VerticalAccuracy   = sequence.Read<double>(entryIndex, 7, (uint)TAG_FIELD_BIT.LOCATION_SEQUENCE_VERTICAL_ACCURACY_FF_BIT, ref entry.m_FieldFlags);
        entry.m_SpeedAccuracy      = sequence.Read<double>(entryIndex, 8, (uint)TAG_FIELD_BIT.LOCATION_SEQUENCE_SPEED_ACCURACY_FF_BIT, ref entry.m_FieldFlags);
        entry.m_CourseAccuracy     = sequence.Read<double>(entryIndex, 9, (uint)TAG_FIELD_BIT.LOCATION_SEQUENCE_COURSE_ACCURACY_FF_BIT, ref entry.m_FieldFlags);
        entry.m_Distance           = sequence.Read<double>(entryIndex, 10, (uint)TAG_FIELD_BIT.LOCATION_SEQUENCE_DISTANCE_FF_BIT, ref entry.m_FieldFlags);
        return sequence.EntryStatus(entryIndex);
    }
}
