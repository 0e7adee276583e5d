/*
 * Stand-in for the sequence property categories of the shared library XECEEL2Shared, which the
 * program this library belongs to provides: the categories that DataFetcherFactory names.
 */
namespace XECEEL2Shared.Globals;

public enum XESeqProp_Category_Base_e : uint
{
    XESeqProp_TelemetryData,
    XESeqProp_TelemetryPrimary,
    XESeqProp_FlightControl,
    XESeqProp_FlightVelocity,
    XESeqProp_FlightPosition,
    XESeqProp_FlightMotor,
    XESeqProp_FlightOrientation,
    XESeqProp_FlightGpsTime,
    XESeqProp_FlightGimbalOrientation,
    XESeqProp_FlightSpecialEvent,
    XESeqProp_BatteryInfo,
    XESeqProp_FlightHomePoint,
    XESeqProp_FlightHomePoint2,
    XESeqProp_FlightAPAS,
    XESeqProp_FlightAbnormalEvent,
    XESeqProp_SatelliteInfo,
    XESeqProp_VehicleTrackPoints,
    XESeqProp_VehicleSpeedPoints,
    XESeqProp_Locations,
}
