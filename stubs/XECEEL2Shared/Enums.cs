/*
 * Stand-in for the enums of the shared library XECEEL2Shared, which the program this library
 * belongs to provides. The flag enums have one bit per member of the matching typed entry of the
 * XryCoreClr stand-in, in the order of its members.
 */
namespace XECEEL2Shared.Support.Enums;

public enum ASSOCIATED_DATA_TYPE
{
    SEQUENCE,
    TEST_RUN_RESULT,
}

public enum ASSOCIATED_DATA_FILE_WRITER_TYPE
{
    CSV,
    EXCEL,
}

[Flags]
public enum BATTERY_INFO_FLAGS
{
    XE_ScProp_BatInfo_TickCount     = 1 << 0,
    XE_ScProp_BatInfo_CapacityLeft  = 1 << 1,
    XE_ScProp_BatInfo_Temperature   = 1 << 2,
    XE_ScProp_BatInfo_ChargeVoltage = 1 << 3,
    XE_ScProp_BatInfo_ChargeCurrent = 1 << 4,
}

[Flags]
public enum CONTROL_POSITION_FLAGS
{
    XE_ScProp_CtrlP_TickCount = 1 << 0,
    XE_ScProp_CtrlP_Throttle  = 1 << 1,
    XE_ScProp_CtrlP_Aileron   = 1 << 2,
    XE_ScProp_CtrlP_Rudder    = 1 << 3,
    XE_ScProp_CtrlP_Elevator  = 1 << 4,
}

[Flags]
public enum GIMBAL_ORIENTATION_FLAGS
{
    XE_ScProp_GimbO_TickCount = 1 << 0,
    XE_ScProp_GimbO_Pitch     = 1 << 1,
    XE_ScProp_GimbO_Roll      = 1 << 2,
    XE_ScProp_GimbO_Yaw       = 1 << 3,
}

[Flags]
public enum GPS_TIME_FLAGS
{
    XE_ScProp_GpsTime_TickCount = 1 << 0,
    XE_ScProp_GpsTime_GpsTime   = 1 << 1,
}

[Flags]
public enum POSITION_FLAGS
{
    XE_ScProp_FPos_TickCount = 1 << 0,
    XE_ScProp_FPos_Latitude  = 1 << 1,
    XE_ScProp_FPos_Longitude = 1 << 2,
    XE_ScProp_FPos_Height    = 1 << 3,
}
