/*
 * Row source for a writer: a header row, an entry count and one row per entry index.
 */
namespace AssociatedDataService.DataFetchers;

internal interface IDataFetcher
{
    List<object> GetHeaders();

    List<object> GetEntry(ulong entryIndex);

    ulong EntryCount { get; }
}
