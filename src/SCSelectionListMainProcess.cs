/*
 * Immutable sealed record of four strings; instances compare equal by value, not by reference.
 */
namespace RenroRex
{
    public sealed record SCSelectionListMainProcess(string Key, string Code, string Name, string SelectionList);

}
