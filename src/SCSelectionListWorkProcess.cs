/*
 * Immutable sealed record of four strings; two instances are equal when every field matches.
 */
namespace RenroRex
{
    public sealed record SCSelectionListWorkProcess(string Key, string SourceRecordId, string Name, string MainProcessKey);
}
