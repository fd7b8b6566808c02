/*
 * Checks field results and their alternatives: SCExtractionResult and SCAlternative are wrappers
 * over the host's ExtractionResult and Alternative, and setters are checked by reading the host
 * object back. The tests cover finding and generating results on documents and on the batch, how
 * the host setting picks between null and an exception for a missing field, editing values and
 * alternatives, the older Modify/Confirm surface, alternative geometry and subfields, and merging
 * several alternatives into one zone built from their OCR words.
 */
using CECommon;
using CECommon.Structures;
using Xunit;

namespace RenroRex.Tests;

public class FieldTests
{
    /// <summary>
    /// The field is required, which later marks added and placeholder alternatives as
    /// IsValidationFieldRequired.
    /// </summary>
    private static SCExtractionResult NewField(string name = "Amount")
    {
        var field = new SCExtractionResult();
        field.Initialize(new ExtractionResult(new ExtractionField { Name = name, IsRequired = true }));
        return field;
    }

    [Fact]
    public void FieldResultsByNameAndGenerated()
    {
        var (process, batch) = Host.NewBatch("a.pdf");
        process.ExtractionFields.Add(new ExtractionField { Name = "Total", DefaultValue = "0.00", FieldType = SCExtractionField.FieldTypes.Document });
        process.ExtractionFields.Add(new ExtractionField { Name = "BatchNo", FieldType = SCExtractionField.FieldTypes.Batch });
        var doc = batch.Doc("a.pdf");
        Assert.Null(doc.GetFieldResultByNameOptional("Total"));

        // The name is matched regardless of case, and a new result starts from the field's
        // DefaultValue.
        var total = batch.GenerateDocumentFieldResult(doc, "total");
        Assert.Equal("0.00", total.Value);
        // Generating an existing field again returns the same underlying result; no duplicate is
        // added.
        Assert.Same(total.BaseObject, batch.GenerateDocumentFieldResult(doc, "TOTAL").BaseObject);
        Assert.Same(total.BaseObject, doc.GetFieldResultByName("Total").BaseObject);
        Assert.Same(total.BaseObject, doc.GetFieldResultByNameOptional("total").BaseObject);
        Assert.Single(doc.ExtractionResults);
        var batchNo = batch.GenerateBatchFieldResult("BatchNo");
        Assert.Same(batchNo.BaseObject, batch.GetFieldResultByName("batchno").BaseObject);
        Assert.Single(batch.ExtractionResults);

        // A Batch-type field cannot be generated on a document, and an unknown name cannot be
        // generated at all.
        Assert.Throws<ScriptException>(() => batch.GenerateDocumentFieldResult(doc, "BatchNo"));
        Assert.Throws<ScriptException>(() => batch.GenerateBatchFieldResult("Unknown"));
    }

    [Fact]
    public void MissingFieldsGiveNullOrScriptExceptionByHost()
    {
        var (_, batch) = Host.NewBatch("a.pdf");
        var doc = batch.Doc("a.pdf");
        try
        {
            // Global is static, so the finally block resets it for later tests: under CapturaPro a
            // missing document field gives null and a missing batch field throws, and CaptivaApp
            // does the reverse.
            Global.ExecutingAssembly = ExecutingAssembly.CapturaPro;
            Assert.Null(doc.GetFieldResultByName("Missing"));
            Assert.Throws<ScriptException>(() => batch.GetFieldResultByName("Missing"));
            Global.ExecutingAssembly = ExecutingAssembly.CaptivaApp;
            Assert.Null(batch.GetFieldResultByName("Missing"));
            Assert.Throws<ScriptException>(() => doc.GetFieldResultByName("Missing"));
        }
        finally
        {
            Global.ExecutingAssembly = ExecutingAssembly.Other;
        }
    }

    [Fact]
    public void SetValueAndAlternatives()
    {
        var field = NewField();
        field.SetValue("12", isModified: true);
        Assert.Equal("12", field.Value);
        Assert.True(field.Alternatives.Single().IsValidationModified);
        Assert.Equal("Amount", field.ExtractionField.Name);
        var currency = new ExtractionField { Name = "Currency", SearchType = SCExtractionField.SearchTypes.FixedValue, FixedValue = "EUR", DefaultValue = "USD" };
        Assert.Equal("EUR", new SCExtractionResult(new ExtractionResult(currency)).ExtractionField.FixedValue);

        // A new alternative starts as validation-confirmed.
        var second = new SCAlternative { Value = "13", DisplayValue = "13.00" };
        Assert.True(second.IsValidationConfirmed);
        field.AddAlternative(second);
        // Adding it to a required field marks it as validation-field-required.
        Assert.True(second.IsValidationFieldRequired);
        Assert.Equal(new[] { "12", "13" }, field.Alternatives.Select(p => p.Value));
        // With two alternatives, SetValue and SetAlternative throw unless the alternatives are
        // reset; a null alternative always throws.
        Assert.Throws<ScriptException>(() => field.SetValue("x"));
        Assert.Throws<ScriptException>(() => field.SetAlternative(new SCAlternative { Value = "x" }));
        Assert.Throws<ScriptException>(() => field.SetAlternative(null));

        field.SetValue("14", resetAlternatives: true, displayValue: "14.00");
        Assert.Equal(("14", "14.00"), (field.Value, field.DisplayValue));
        field.InsertAlternative(new SCAlternative { Value = "first" }, 0);
        // The value comes from the first alternative, so inserting at 0 changes it.
        Assert.Equal("first", field.Value);
        field.RemoveAlternative(0);
        field.RemoveAlternative(0);
        // Removing the last alternative leaves one empty alternative behind instead of an empty
        // list.
        Assert.Null(field.Alternatives.Single().Value);
        field.ClearAlternatives();
        // ClearAlternatives() leaves one empty required alternative; passing false leaves none.
        Assert.True(field.Alternatives.Single().IsValidationFieldRequired);
        field.ClearAlternatives(false);
        Assert.Empty(field.Alternatives);

        field.SetValue("1", isValid: false);
        Assert.False(field.Alternatives.Single().IsValidationRuleValid);
        // "1" reads as true; "0", "False" and "false" read as false.
        Assert.True(field.BoolValue);
        var zoned = new Alternative { Value = "0", Line = Host.Line(0) };
        // clearZones sets the host alternative's Line to null.
        field.SetAlternative(new SCAlternative(zoned), resetAlternatives: true, clearZones: true, isValid: false);
        Assert.Equal((false, null), (field.Alternatives.Single().IsValidationRuleValid, zoned.Line));
        Assert.False(field.BoolValue);
        field.SetValue("False");
        Assert.False(field.BoolValue);
        field.SetValue("false");
        Assert.False(field.BoolValue);
    }

    [Fact]
    public void OlderSurfaceWorksOnTheSameResult()
    {
        var host = new ExtractionResult(new ExtractionField { Name = "Date" });
        var field = new SCExtractionResult(host);
        field.InsertAlternativeResult(0, new SCAlternative { Value = "old" });
        Assert.Equal("old", field.Value);
        // A fresh result already holds one empty alternative, and the inserted one goes ahead of
        // it: 2 in all.
        Assert.Equal(2, field.ExtractionAlternatives.Count);
        field.Modify("2026-01-02");
        var active = field.ExtractionAlternatives[0];
        // Modify writes the same text to Value and Extracted and marks the first alternative
        // modified.
        Assert.Equal(("2026-01-02", "2026-01-02", true), (active.Value, active.Extracted, active.IsModified));
        field.Modify("2026-01-03", false);
        Assert.False(field.IsConfirmed);
        field.Confirm();
        // After Confirm the field holds one confirmed alternative carrying the last modified
        // value.
        Assert.True(field.IsConfirmed && field.Alternatives.Single().IsConfirmed);
        Assert.Equal("2026-01-03", field.Alternatives.Single().Value);

        field.OriginalValue = "02.01.2026";
        field.TableIndex = 2;
        field.OriginalImageWidth = 2000;
        // TableRowIndex stays at -1 when no row is set.
        Assert.Equal(("02.01.2026", 2, -1, 2000), (host.OriginalValue, host.TableIndex, field.TableRowIndex, host.OriginalImageWidth));
        Assert.Single(SCExtractionResult.GetExtractionIList(SCExtractionResult.GetExtractionList(new() { host })), host);
    }

    [Fact]
    public void AlternativeValuesFlagsAndSubFields()
    {
        var host = new Alternative { OmrFillPerc = 0.42, RecordIndex = "7", MediaIndex = 1, PageIndex = 2 };
        var alt = new SCAlternative(host)
        {
            Value = "v", Extracted = "e", Left = 10, Top = 20, Right = 110, Bottom = 50,
            Confidence = 87.5, ConfidenceProbability = 0.9m, RowValue = OCRLevel.Old, IsUserDeleted = true, ErrDescription = "bad",
        };
        // Width 110 − 10 = 100 and Height 50 − 20 = 30; OmrFillPerc 0.42 reads back as 42.
        Assert.Equal((100, 30, 42d, "7", 1, 2), (alt.Width, alt.Height, alt.OmrFillPerc, alt.RecordIndex, alt.MediaIndex, alt.PageIndex));
        Assert.Equal(("v", "e", 87.5, true, "bad"), (host.Value, host.Extracted, host.Confidence, host.IsUserDeleted, host.ErrDescription));
        // Without an OCR line there is no zone.
        Assert.Null(alt.Zone);

        // Before any subfields are set, every lookup throws this message.
        Assert.Equal("Subfields do not exist for this locator type", Assert.Throws<ScriptException>(() => alt.GetSubFieldByName("x")).Message);
        alt.SubFields = new() { new SCAlternativeSubField { FieldName = "Street", Alternative = new SCAlternative { Value = "Main St" } } };
        // Subfield names match regardless of case.
        Assert.Equal("Main St", alt.GetSubFieldByName("street").Alternative.Value);
        Assert.Throws<ScriptException>(() => alt.GetSubFieldByName("City"));
    }

    [Fact]
    public void MergeAlternativesIntoTheirUnionBox()
    {
        var (_, batch) = Host.NewBatch("a.pdf");
        var first = new Alternative { Line = Host.Line(0, Host.Word("due", 0.25, 0.5), Host.Word("now", 0.4, 0.52)), Value = "due now" };
        var second = new Alternative { Line = Host.Line(0, Host.Word("Total", 0.1, 0.5)), Value = "Total" };
        var wrappers = new List<SCAlternative> { new SCAlternative(new Alternative()), new SCAlternative(first), new SCAlternative(second) };

        // The wrapper without a line is not the one returned; the result is the first wrapper that
        // has one.
        var merged = batch.MergeAlternatives(wrappers);
        Assert.Same(wrappers[1], merged);
        // Words are joined in left-to-right order, 0.1, 0.25, 0.4, whatever their list order.
        Assert.Equal("Total due now", merged.Value);
        var zone = merged.Zone;
        // Union box: left 0.1, top 0.5, right 0.4 + 0.1 = 0.5 so width 0.4, bottom 0.52 + 0.02 =
        // 0.54 so height 0.04.
        Assert.Equal((0.1, 0.5, 0.4, 0.04), (zone.Left, zone.Top, Math.Round(zone.Width, 6), Math.Round(zone.Height, 6)));
        // The merged zone holds a single word carrying the joined text.
        Assert.Equal("Total due now", zone.Words.Single().Text);
        Assert.True(first.ForcePreventZoneRemovalShrink);

        var single = new SCAlternative(new Alternative { Line = Host.Line(0, Host.Word("only", 0.1, 0.1)), Value = "only" });
        // One alternative alone is returned as it is.
        Assert.Same(single, batch.MergeAlternatives(new List<SCAlternative> { single }));

        var otherPage = new SCAlternative(new Alternative { Line = Host.Line(1, Host.Word("x", 0.1, 0.1, 1)), PageIndex = 1 });
        // Alternatives on different pages cannot be merged.
        Assert.Throws<Exception>(() => batch.MergeAlternatives(new List<SCAlternative> { single, otherPage }));
    }

    [Fact]
    public void ResultMergeAlternativesSkipsDuplicateWords()
    {
        var field = NewField();
        var shared = Host.Word("B", 0.3, 0.1);
        var a = new SCAlternative(new Alternative { Line = Host.Line(0, Host.Word("A", 0.1, 0.1), shared) });
        var b = new SCAlternative(new Alternative { Line = Host.Line(0, shared, Host.Word("C", 0.5, 0.1)) });
        // The shared word B is taken once, so the text is "A B C" and the box runs from 0.1 to 0.5
        // + 0.1, a width of 0.5.
        var merged = field.MergeAlternatives(new List<SCAlternative> { a, b });
        Assert.Same(a, merged);
        Assert.Equal("A B C", merged.Value);
        Assert.Equal(0.5, Math.Round(merged.Zone.Width, 6));
        var otherMedium = new SCAlternative(new Alternative { Line = Host.Line(0, Host.Word("D", 0.1, 0.1)), MediaIndex = 1 });
        // Alternatives on different media cannot be merged either.
        Assert.Throws<Exception>(() => field.MergeAlternatives(new List<SCAlternative> { a, otherMedium }));
    }
}
