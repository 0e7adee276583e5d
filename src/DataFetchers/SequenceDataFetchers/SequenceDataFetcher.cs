/*
 * Base fetcher that reads a sequence as rows of text: the headers are the field names, and each
 * entry holds the value of every field in field order. Entry and field counts are read once at
 * construction and fall back to 0 on a failed status, which yields an empty header list and an
 * EntryCount of 0. Subclasses replace GetEntry with typed columns but keep the headers, the counts
 * and the field-text helper.
 */
using XryCoreClr;

namespace AssociatedDataService.DataFetchers.SequenceDataFetchers;

internal class SequenceDataFetcher : IDataFetcher
{
    protected SequenceIfcClr Sequence { get; }
    protected ulong FieldCount { get; }

    protected const ulong TIME_OFFSET_FIELD_INDEX = 0;

    internal SequenceDataFetcher(SequenceIfcClr sequence)
    {
        Sequence = sequence;

        ulong entryCount = 0;
        var status = Sequence.GetEntryCount(ref entryCount);
        EntryCount = Utils.IS_SUCCESS(status) ? entryCount : 0;

        ulong fieldCount = 0;
        status = Sequence.GetFieldCount(ref fieldCount);
        FieldCount = Utils.IS_SUCCESS(status) ? fieldCount : 0;
    }

    /// <summary>
    /// Returns the text of one field of one entry; the status is ignored and the result starts as
    /// an empty string.
    /// </summary>
    protected string GetFieldValue(ulong entryIndex, ulong fieldIndex)
    {
        string valueString = string.Empty;
        _ = Sequence.GetFieldValue(entryIndex, fieldIndex, ref valueString);
        return valueString;
    }

    #region IDataFetcher
    public ulong EntryCount { get; }

    public List<object> GetHeaders()
    {
        List<object> headers = [];

        for (ulong fieldIndex = 0; fieldIndex < FieldCount; fieldIndex++)
        {
            string nameString = null;
            _ = Sequence.GetFieldName(fieldIndex, ref nameString);
            headers.Add(nameString);
        }

        return headers;
    }

    /// <summary>
    /// Returns one value per field, in the same order and count as GetHeaders, so a generic row
    /// lines up with the header row.
    /// </summary>
    public virtual List<object> GetEntry(ulong entryIndex)
    {
        List<object> entries = [];

        for (ulong fieldIndex = 0; fieldIndex < FieldCount; fieldIndex++)
        {
            string valueString = null;
            _ = Sequence.GetFieldValue(entryIndex, fieldIndex, ref valueString);
            entries.Add(valueString);
        }

        return entries;
    }
    #endregion
}
