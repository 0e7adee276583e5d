/*
 * Turns one location entry into an eleven-value row: a time text, then longitude, latitude,
 * altitude, speed, course, four accuracy values and distance. The numbers come from the typed
 * location entry, reached through a different sequence interface than the flight fetchers use, and
 * each is an empty string when its field flag bit is clear.
 */
using XryCoreClr;

namespace AssociatedDataService.DataFetchers.SequenceDataFetchers;

internal class LocationsSequenceDataFetcher : SequenceDataFetcher
{
    private readonly LocationSequenceIfcClr _locationSequence;

    internal LocationsSequenceDataFetcher(SequenceIfcClr sequence) : base(sequence)
    {
        // Casts to SequenceIfcClr_2_157, not the interface the flight fetchers cast to, to reach
        // ToLocationSequence.
        _locationSequence = (Sequence as SequenceIfcClr_2_157)?.ToLocationSequence();
    }

    public override List<object> GetEntry(ulong entryIndex)
    {
        List<object> entries = [];

        _ = _locationSequence.GetEntry(entryIndex, out var loc);

        // The time column is the text of field 0, but it is written only when the tick-count flag
        // is set, whereas the flight fetchers always write field 0; this row has no separate
        // tick-count column.
        entries.Add((((uint)TAG_FIELD_BIT.LOCATION_SEQUENCE_TICK_COUNT_FF_BIT & loc.m_FieldFlags) > 0) ? GetFieldValue(entryIndex, TIME_OFFSET_FIELD_INDEX) : string.Empty);
        // Longitude precedes latitude in this row.
        entries.Add((loc.m_FieldFlags & (uint)TAG_FIELD_BIT.LOCATION_SEQUENCE_LONGITUDE_FF_BIT) > 0 ? loc.m_Longitude : string.Empty);
        entries.Add((loc.m_FieldFlags & (uint)TAG_FIELD_BIT.LOCATION_SEQUENCE_LATITUDE_FF_BIT) > 0 ? loc.m_Latitude : string.Empty);
        entries.Add((loc.m_FieldFlags & (uint)TAG_FIELD_BIT.LOCATION_SEQUENCE_ALTITUDE_FF_BIT) > 0 ? loc.m_Altitude : string.Empty);
        entries.Add((loc.m_FieldFlags & (uint)TAG_FIELD_BIT.LOCATION_SEQUENCE_SPEED_FF_BIT) > 0 ? loc.m_Speed : string.Empty);
        entries.Add((loc.m_FieldFlags & (uint)TAG_FIELD_BIT.LOCATION_SEQUENCE_COURSE_FF_BIT) > 0 ? loc.m_Course : string.Empty);
        entries.Add((loc.m_FieldFlags & (uint)TAG_FIELD_BIT.LOCATION_SEQUENCE_HORIZONTAL_ACCURACY_FF_BIT) > 0 ? loc.m_HorizontalAccuracy : string.Empty);
        entries.Add((loc.m_FieldFlags & (uint)TAG_FIELD_BIT.LOCATION_SEQUENCE_VERTICAL_ACCURACY_FF_BIT) > 0 ? loc.m_VerticalAccuracy : string.Empty);
        entries.Add((loc.m_FieldFlags & (uint)TAG_FIELD_BIT.LOCATION_SEQUENCE_SPEED_ACCURACY_FF_BIT) > 0 ? loc.m_SpeedAccuracy : string.Empty);
        entries.Add((loc.m_FieldFlags & (uint)TAG_FIELD_BIT.LOCATION_SEQUENCE_COURSE_ACCURACY_FF_BIT) > 0 ? loc.m_CourseAccuracy : string.Empty);
        entries.Add((loc.m_FieldFlags & (uint)TAG_FIELD_BIT.LOCATION_SEQUENCE_DISTANCE_FF_BIT) > 0 ? loc.m_Distance : string.Empty);

        return entries;
    }
}
