/*
 * Turns a recorded sequence into table rows. DataFetcherFactory casts the numeric property type to
 * a category and returns a fetcher made for it. The remaining categories and unknown values fall
 * back to the generic SequenceDataFetcher. Each specialised fetcher converts the sequence to its
 * typed interface once, in the constructor. For each index it reads one entry struct, emits
 * GetFieldValue(entryIndex, 0) first and then one value per field in a fixed order. A field whose
 * flag bit is clear becomes an empty string, so every row keeps the same number of columns.
 */
using System.Collections.Generic;
using XECEEL2Shared.Globals;
using XryCoreClr;


namespace AssociatedDataService.DataFetchers
{
    internal class DataFetcherFactory
    {
        internal static IDataFetcher GetFetcher(uint propType, SequenceIfcClr sequence)
        {
            // propType is cast without a range check, so any value that matches no case takes the
            // default branch.
            switch ((XESeqProp_Category_Base_e)propType)
            {
                case XESeqProp_Category_Base_e.XESeqProp_FlightControl:
                    return new SequenceDataFetchers.FlightControlSequenceDataFetcher(sequence);

                case XESeqProp_Category_Base_e.XESeqProp_FlightVelocity:
                    return new SequenceDataFetchers.FlightVelocitySequenceDataFetcher(sequence);

                case XESeqProp_Category_Base_e.XESeqProp_FlightPosition:
                    return new SequenceDataFetchers.FlightPositionSequenceDataFetcher(sequence);

                case XESeqProp_Category_Base_e.XESeqProp_FlightMotor:
                    return new SequenceDataFetchers.FlightMotorSequenceDataFetcher(sequence);

                case XESeqProp_Category_Base_e.XESeqProp_FlightOrientation:
                    return new SequenceDataFetchers.FlightOrientationSequenceDataFetcher(sequence);

                case XESeqProp_Category_Base_e.XESeqProp_FlightGpsTime:
                    return new SequenceDataFetchers.FlightGpsTimeSequenceDataFetcher(sequence);

                case XESeqProp_Category_Base_e.XESeqProp_FlightGimbalOrientation:
                    return new SequenceDataFetchers.FlightGimbalOrientationSequenceDataFetcher(sequence);

                case XESeqProp_Category_Base_e.XESeqProp_FlightSpecialEvent:
                    return new SequenceDataFetchers.FlightSpecialEventSequenceDataFetcher(sequence);

                case XESeqProp_Category_Base_e.XESeqProp_BatteryInfo:
                    return new SequenceDataFetchers.BatteryInfoSequenceDataFetcher(sequence);

                case XESeqProp_Category_Base_e.XESeqProp_FlightHomePoint:
                    return new SequenceDataFetchers.FlightHomePointSequenceDataFetcher(sequence);

                case XESeqProp_Category_Base_e.XESeqProp_SatelliteInfo:
                    return new SequenceDataFetchers.SatelliteInfoSequenceDataFetcher(sequence);

                case XESeqProp_Category_Base_e.XESeqProp_VehicleTrackPoints:
                    return new SequenceDataFetchers.VehicleTrackPointsSequenceDataFetcher(sequence);

                case XESeqProp_Category_Base_e.XESeqProp_VehicleSpeedPoints:
                    return new SequenceDataFetchers.VehicleSpeedPointsSequenceDataFetcher(sequence);

                case XESeqProp_Category_Base_e.XESeqProp_Locations:
                    return new SequenceDataFetchers.LocationsSequenceDataFetcher(sequence);

                // These categories are listed by name but share the generic fetcher with any
                // unlisted value.
                case XESeqProp_Category_Base_e.XESeqProp_TelemetryData:
                case XESeqProp_Category_Base_e.XESeqProp_TelemetryPrimary:
                case XESeqProp_Category_Base_e.XESeqProp_FlightHomePoint2:
                case XESeqProp_Category_Base_e.XESeqProp_FlightAPAS:
                case XESeqProp_Category_Base_e.XESeqProp_FlightAbnormalEvent:
                default:
                    return new SequenceDataFetchers.SequenceDataFetcher(sequence);
            }
        }
    }
}

namespace AssociatedDataService.DataFetchers.SequenceDataFetchers
{
    internal class BatteryInfoSequenceDataFetcher : SequenceDataFetcher
    {
        private readonly BatterySequenceIfcClr _batterySequence;

        internal BatteryInfoSequenceDataFetcher(SequenceIfcClr sequence) : base(sequence)
        {
            // The conversion runs once. If Sequence is null, the typed field stays null.
            _batterySequence = Sequence?.ToBatterySequence();
        }

        public override List<object> GetEntry(ulong entryIndex)
        {
            var listOut = new List<object>();
            var entry   = new Battery_Entry();
            // GetEntry fills the struct passed by ref. Its m_FieldFlags bits show which fields
            // hold data.
            _batterySequence.GetEntry(entryIndex, ref entry);

            listOut.Add(GetFieldValue(entryIndex, TIME_OFFSET_FIELD_INDEX));
            // Six columns in all: the GetFieldValue result, tick count, capacity left,
            // temperature, voltage and current. If only the TickCount and Temperature flags are
            // set, the row is [first, tick, "", temperature, "", ""]. Values keep their own types,
            // so the spreadsheet writer can give numeric fields number cells.
            listOut.Add((entry.m_FieldFlags & (int)XECEEL2Shared.Support.Enums.BATTERY_INFO_FLAGS.XE_ScProp_BatInfo_TickCount)         > 0 ? entry.m_TickCount         : string.Empty);
            listOut.Add((entry.m_FieldFlags & (int)XECEEL2Shared.Support.Enums.BATTERY_INFO_FLAGS.XE_ScProp_BatInfo_CapacityLeft)       > 0 ? entry.m_CapacityRemaining : string.Empty);
            listOut.Add((entry.m_FieldFlags & (int)XECEEL2Shared.Support.Enums.BATTERY_INFO_FLAGS.XE_ScProp_BatInfo_Temperature)        > 0 ? entry.m_Temperature       : string.Empty);
            listOut.Add((entry.m_FieldFlags & (int)XECEEL2Shared.Support.Enums.BATTERY_INFO_FLAGS.XE_ScProp_BatInfo_ChargeVoltage)      > 0 ? entry.m_Voltage           : string.Empty);
            listOut.Add((entry.m_FieldFlags & (int)XECEEL2Shared.Support.Enums.BATTERY_INFO_FLAGS.XE_ScProp_BatInfo_ChargeCurrent)      > 0 ? entry.m_Current           : string.Empty);

            return listOut;
        }
    }

    internal class FlightControlSequenceDataFetcher : SequenceDataFetcher
    {
        private readonly ControlPositionSequenceIfcClr _controlPositionSequence;

        internal FlightControlSequenceDataFetcher(SequenceIfcClr sequence) : base(sequence)
        {
            // Converted once here; null when Sequence is null.
            _controlPositionSequence = Sequence?.ToControlPositionSequence();
        }

        public override List<object> GetEntry(ulong entryIndex)
        {
            var listOut = new List<object>();
            var entry   = new ControlPosition_Entry();
            _controlPositionSequence.GetEntry(entryIndex, ref entry);

            listOut.Add(GetFieldValue(entryIndex, TIME_OFFSET_FIELD_INDEX));
            // Six columns: the GetFieldValue result, tick count, throttle, aileron, rudder and
            // elevator. A cleared flag leaves "" in that column.
            listOut.Add((entry.m_FieldFlags & (int)XECEEL2Shared.Support.Enums.CONTROL_POSITION_FLAGS.XE_ScProp_CtrlP_TickCount)         > 0 ? entry.m_TickCount : string.Empty);
            listOut.Add((entry.m_FieldFlags & (int)XECEEL2Shared.Support.Enums.CONTROL_POSITION_FLAGS.XE_ScProp_CtrlP_Throttle)           > 0 ? entry.m_Throttle  : string.Empty);
            listOut.Add((entry.m_FieldFlags & (int)XECEEL2Shared.Support.Enums.CONTROL_POSITION_FLAGS.XE_ScProp_CtrlP_Aileron)            > 0 ? entry.m_Aileron   : string.Empty);
            listOut.Add((entry.m_FieldFlags & (int)XECEEL2Shared.Support.Enums.CONTROL_POSITION_FLAGS.XE_ScProp_CtrlP_Rudder)             > 0 ? entry.m_Rudder    : string.Empty);
            listOut.Add((entry.m_FieldFlags & (int)XECEEL2Shared.Support.Enums.CONTROL_POSITION_FLAGS.XE_ScProp_CtrlP_Elevator)           > 0 ? entry.m_Elevator  : string.Empty);

            return listOut;
        }
    }

    internal class FlightGimbalOrientationSequenceDataFetcher : SequenceDataFetcher
    {
        private readonly GimbalOrientationSequenceIfcClr _gimbalOrientationSequence;

        internal FlightGimbalOrientationSequenceDataFetcher(SequenceIfcClr sequence) : base(sequence)
        {
            _gimbalOrientationSequence = Sequence?.ToGimbalOrientationSequence();
        }

        public override List<object> GetEntry(ulong entryIndex)
        {
            var listOut = new List<object>();
            var entry   = new GimbalOrientation_Entry();
            _gimbalOrientationSequence.GetEntry(entryIndex, ref entry);

            listOut.Add(GetFieldValue(entryIndex, TIME_OFFSET_FIELD_INDEX));
            // Five columns: the GetFieldValue result, tick count, pitch, roll and yaw, each empty
            // when its flag is clear.
            listOut.Add((entry.m_FieldFlags & (int)XECEEL2Shared.Support.Enums.GIMBAL_ORIENTATION_FLAGS.XE_ScProp_GimbO_TickCount)         > 0 ? entry.m_TickCount : string.Empty);
            listOut.Add((entry.m_FieldFlags & (int)XECEEL2Shared.Support.Enums.GIMBAL_ORIENTATION_FLAGS.XE_ScProp_GimbO_Pitch)             > 0 ? entry.m_Pitch     : string.Empty);
            listOut.Add((entry.m_FieldFlags & (int)XECEEL2Shared.Support.Enums.GIMBAL_ORIENTATION_FLAGS.XE_ScProp_GimbO_Roll)              > 0 ? entry.m_Roll      : string.Empty);
            listOut.Add((entry.m_FieldFlags & (int)XECEEL2Shared.Support.Enums.GIMBAL_ORIENTATION_FLAGS.XE_ScProp_GimbO_Yaw)               > 0 ? entry.m_Yaw       : string.Empty);

            return listOut;
        }
    }

    internal class FlightGpsTimeSequenceDataFetcher : SequenceDataFetcher
    {
        private readonly GpsTimeSequenceIfcClr _gpsTimeSequence;

        internal FlightGpsTimeSequenceDataFetcher(SequenceIfcClr sequence) : base(sequence)
        {
            _gpsTimeSequence = Sequence?.ToGpsTimeSequence();
        }

        public override List<object> GetEntry(ulong entryIndex)
        {
            var listOut = new List<object>();
            var entry   = new GpsTime_Entry();
            _gpsTimeSequence.GetEntry(entryIndex, ref entry);

            listOut.Add(GetFieldValue(entryIndex, TIME_OFFSET_FIELD_INDEX));
            // Three columns: the GetFieldValue result, tick count and GPS time. The last two are
            // empty when their flags are clear.
            listOut.Add((entry.m_FieldFlags & (int)XECEEL2Shared.Support.Enums.GPS_TIME_FLAGS.XE_ScProp_GpsTime_TickCount)             > 0 ? entry.m_TickCount : string.Empty);
            listOut.Add((entry.m_FieldFlags & (int)XECEEL2Shared.Support.Enums.GPS_TIME_FLAGS.XE_ScProp_GpsTime_GpsTime)               > 0 ? entry.m_GpsTime   : string.Empty);

            return listOut;
        }
    }

    internal class FlightHomePointSequenceDataFetcher : SequenceDataFetcher
    {
        protected readonly PositionSequenceIfcClr _positionSequence;

        internal FlightHomePointSequenceDataFetcher(SequenceIfcClr sequence) : base(sequence)
        {
            // Home points are read through the position interface and checked against the position
            // flags.
            _positionSequence   = Sequence?.ToPositionSequence();
        }

        public override List<object> GetEntry(ulong entryIndex)
        {
            var listOut = new List<object>();
            var entry   = new Position_Entry();
            _positionSequence.GetEntry(entryIndex, ref entry);

            listOut.Add(GetFieldValue(entryIndex, TIME_OFFSET_FIELD_INDEX));
            // Five columns: the GetFieldValue result, tick count, latitude, longitude and height,
            // each empty when its flag is clear.
            listOut.Add((entry.m_FieldFlags & (int)XECEEL2Shared.Support.Enums.POSITION_FLAGS.XE_ScProp_FPos_TickCount)         > 0 ? entry.m_TickCount : string.Empty);
            listOut.Add((entry.m_FieldFlags & (int)XECEEL2Shared.Support.Enums.POSITION_FLAGS.XE_ScProp_FPos_Latitude)          > 0 ? entry.m_Latitude  : string.Empty);
            listOut.Add((entry.m_FieldFlags & (int)XECEEL2Shared.Support.Enums.POSITION_FLAGS.XE_ScProp_FPos_Longitude)         > 0 ? entry.m_Longitude : string.Empty);
            listOut.Add((entry.m_FieldFlags & (int)XECEEL2Shared.Support.Enums.POSITION_FLAGS.XE_ScProp_FPos_Height)            > 0 ? entry.m_Height    : string.Empty);

            return listOut;
        }
    }
}
