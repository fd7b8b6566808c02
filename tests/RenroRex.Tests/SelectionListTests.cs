/*
 * Tests the selection-list result, built from an initial string map plus a catalog of main
 * processes and of work processes tied to a main key. The tests cover main and work selection,
 * acceptance by setting ProcessKey, and the consistency checks in ValidateAndSnapshot. NewResult
 * defaults the map to Unmatched and NotConfigured and always uses the same two-entry catalog.
 */
using RenroRex;
using Xunit;

namespace RenroRex.Tests;

public class SelectionListTests
{
    private static SCSelectionListResult NewResult(Dictionary<string, string> initial = null) => new(
        initial ?? new Dictionary<string, string> { ["DecisionStatus"] = "Unmatched", ["WorkProcessStatus"] = "NotConfigured" },
        new[] { new SCSelectionListMainProcess("A", "CA", "Alpha", "L1"), new SCSelectionListMainProcess("B", "CB", "Beta", "L2") },
        new[] { new SCSelectionListWorkProcess("W1", "R1", "Work one", "A"), new SCSelectionListWorkProcess("W2", "R2", "Work two", "B") });

    [Fact]
    public void MainAndWorkSelectionThenAcceptanceGiveAValidSnapshot()
    {
        var result = NewResult();
        // Each SetMainProcess pushes earlier suggestions down: after B and then A, A is first and
        // B second. The status moves to Review without accepting anything.
        result.SetMainProcess("B");
        result.SetMainProcess("A");
        Assert.Equal(new[] { "A", "B", null }, new[] { result.SuggestedProcessKey, result.SuggestedProcessKey2, result.SuggestedProcessKey3 });
        Assert.Equal("Review", result.DecisionStatus);
        Assert.Null(result.ProcessKey);

        // W1 belongs to main process A, so it resolves, and its second value R1 becomes
        // SuggestedWorkProcessId.
        result.SetWorkProcess("W1");
        Assert.Equal("Resolved", result.WorkProcessStatus);
        Assert.Equal("R1", result.SuggestedWorkProcessId);

        // Setting ProcessKey counts as script acceptance, switches the status to AutoMatch and
        // fills ProcessCode from the catalog entry (CA for A).
        result.ProcessKey = "A";
        Assert.True(result.ExplicitScriptAcceptance);
        Assert.Equal("AutoMatch", result.DecisionStatus);
        Assert.Equal("CA", result.ProcessCode);

        // The snapshot is a separate map. Original keeps the initial values, and later edits such
        // as CatalogId never reach the snapshot.
        var snapshot = result.ValidateAndSnapshot();
        Assert.Equal("A", snapshot["ProcessKey"]);
        Assert.Equal("Work one", snapshot["SuggestedWorkProcess"]);
        Assert.Equal("Unmatched", result.Original["DecisionStatus"]);
        result.CatalogId = "later";
        Assert.False(snapshot.ContainsKey("CatalogId"));
    }

    [Fact]
    public void SelectionRulesRefuseWhatTheCatalogDoesNotHold()
    {
        var result = NewResult();
        // An unknown main key throws ArgumentException, and a work process must belong to the
        // current main process.
        Assert.Throws<ArgumentException>(() => result.SetMainProcess("Z"));
        result.SetMainProcess("A");
        Assert.Throws<ArgumentException>(() => result.SetWorkProcess("W2"));
        result.SetWorkProcess("W1");
        // Switching the main process clears the work selection and sets the status to
        // InsufficientEvidence.
        result.SetMainProcess("B");
        Assert.Null(result.SuggestedWorkProcessKey);
        Assert.Equal("InsufficientEvidence", result.WorkProcessStatus);
        // NaN is rejected as a score.
        Assert.Throws<ArgumentException>(() => result.DecisionScore = double.NaN);
    }

    [Fact]
    public void ValidateAndSnapshotRejectsInconsistentMaps()
    {
        // Each of these fails validation: an unknown status, Review in a map without other keys, a
        // ProcessKey while Unmatched, and a RawScores entry whose score is text. A numeric score
        // passes.
        Assert.Throws<ArgumentException>(() => NewResult(new() { ["DecisionStatus"] = "Maybe", ["WorkProcessStatus"] = "NotConfigured" }).ValidateAndSnapshot());
        Assert.Throws<ArgumentException>(() => NewResult(new() { ["DecisionStatus"] = "Review", ["WorkProcessStatus"] = "NotConfigured" }).ValidateAndSnapshot());
        Assert.Throws<ArgumentException>(() => NewResult(new() { ["DecisionStatus"] = "Unmatched", ["WorkProcessStatus"] = "NotConfigured", ["ProcessKey"] = "A" }).ValidateAndSnapshot());
        var badScores = NewResult(new() { ["DecisionStatus"] = "Unmatched", ["WorkProcessStatus"] = "NotConfigured", ["RawScores"] = "[{\"processKey\":\"A\",\"score\":\"high\"}]" });
        Assert.Throws<ArgumentException>(() => badScores.ValidateAndSnapshot());
        var goodScores = NewResult(new() { ["DecisionStatus"] = "Unmatched", ["WorkProcessStatus"] = "NotConfigured", ["RawScores"] = "[{\"processKey\":\"A\",\"score\":0.5}]" });
        Assert.Equal("Unmatched", goodScores.ValidateAndSnapshot()["DecisionStatus"]);
    }
}
