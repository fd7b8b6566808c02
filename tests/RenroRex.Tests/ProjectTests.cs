/*
 * Tests the script API over project configuration. Each test gets a new Project, registered in the
 * constructor and unregistered in Dispose, so SCProjectCollections lookups see only that test's
 * locators, formatters, validation rules and databases. Three nested classes subclass the script
 * bases. One is a locator that returns tokens around @ found in the text, plus one value per file
 * built from the file name and the batch tag. One is a formatter that upper-cases values and
 * rejects empty ones. One is a rule that accepts decimal values. Most tests also check that
 * changes made through the returned wrappers write back to the registered objects.
 */
using System.Text.Json;
using System.Text.RegularExpressions;
using CECommon;
using CECommon.Interfaces;
using CECommon.Structures;
using Xunit;

namespace RenroRex.Tests;

public class ProjectTests : IDisposable
{
    private readonly Project project = new();

    /// <summary>
    /// Registration is global; without Unregister in Dispose, one test's project would stay visible
    /// to the next test.
    /// </summary>
    public ProjectTests() => project.Register();

    public void Dispose() => project.Unregister();

    private class MailLocatorScript : LocatorScriptBase
    {
        /// <summary>
        /// targetText may be null. Each match of \S+@\S+ becomes an alternative, then one
        /// alternative per file is built as "name:tag". When Batch is null the tag part is empty.
        /// </summary>
        public override List<SCAlternative> Execute(List<string> targetText, List<SCDocument> files, bool ignorePageRestrictions, string fileCriteria) =>
            (targetText ?? new()).SelectMany(t => Regex.Matches(t, @"\S+@\S+")).Select(m => new SCAlternative { Value = m.Value })
                .Concat(files.Select(f => new SCAlternative { Value = f.OriginalFileName + ":" + Batch?.ProcessTag1 })).ToList();
    }

    private class UpperFormatter : FieldFormatterScriptBase
    {
        /// <summary>
        /// Null or empty input returns IsValid false with a description. The wrapper turns this
        /// into a ScriptException carrying that text.
        /// </summary>
        public override FieldFormatterResult FormatField(string value) =>
            string.IsNullOrEmpty(value) ? new FieldFormatterResult { IsValid = false, ErrorDescription = "Value is empty" } : new FieldFormatterResult { FormattedValue = value.ToUpperInvariant() };
    }

    private class NumberRule : ValidationRuleScriptBase
    {
        /// <summary>
        /// Batch is the batch passed to rule.Execute, which is how its ProcessTag1 appears in the
        /// message.
        /// </summary>
        public override ValidationRuleResult Validate(SCDocument document, SCExtractionResult result) =>
            decimal.TryParse(result.Value, out _) ? new ValidationRuleResult() : new ValidationRuleResult { IsValid = false, ErrorDescription = $"{result.ExtractionField.Name} of {document.OriginalFileName} on {Batch.ProcessTag1} is not a number" };
    }

    [Fact]
    public void FormatLocatorFindsWhatItsEditedPatternsMatch()
    {
        var (process, batch) = Host.NewBatch("a.pdf");
        project.Locators.Add(new FormatLocator { Name = "Amounts", Patterns = { new ExtractionPattern { SearchPattern = @"\d+\.\d\d", Weight = 80 } } });
        // Lookup by name ignores case.
        var locator = SCProjectCollections.GetLocatorFormatByName("amounts");
        var text = new List<string> { "Total 12.50", "TAX 1.25, taxes 0.75" };
        var found = locator.ExecuteOnText(text);
        Assert.Equal(new[] { "12.50", "1.25", "0.75" }, found.Select(p => p.Value));
        Assert.Equal(new[] { 0, 1, 1 }, found.Select(p => p.SearchRow));
        Assert.Equal(LocatorTypes.FormatLocator, locator.LocatorType);

        process.RubberBands.Add(Host.Line(0, Host.Word("Tax", 0.1, 0.1)));
        // Builds a pattern from the rubber-band selection's text. With no rubber band, the same
        // call throws ScriptException.
        var generated = batch.GenerateExtractionPattern();
        Assert.True(generated.Enabled);
        Assert.Equal("Tax", generated.SearchPattern);
        locator.ClearPatterns();
        Assert.Empty(locator.ExecuteOnText(text));
        locator.AddPattern(generated);
        // Patterns are case-sensitive by default, so Tax matches neither TAX nor taxes. Setting
        // IgnoreCase after AddPattern still takes effect without adding the pattern again.
        Assert.Empty(locator.ExecuteOnText(text));
        generated.IgnoreCase = true;
        Assert.Equal(new[] { "TAX", "tax" }, locator.ExecuteOnText(text).Select(p => p.Value));
        // WholeWord drops "taxes", leaving only TAX.
        locator.Patterns.Single().WholeWord = true;
        Assert.Equal("TAX", locator.ExecuteOnText(text).Single().Value);
        // Inserting the same pattern again doubles the matches, because each pattern contributes
        // its own alternatives.
        locator.InsertPattern(generated, 0);
        Assert.Equal(2, locator.ExecuteOnText(text).Count);
        locator.RemovePattern(0);
        // Disabled patterns are skipped.
        locator.Patterns.Single().Enabled = false;
        Assert.Empty(locator.ExecuteOnText(text));
        // The pattern wrapper cannot be constructed directly.
        Assert.Throws<NotImplementedException>(() => new SCExtractionPattern());
        process.RubberBands.Clear();
        Assert.Throws<ScriptException>(() => batch.GenerateExtractionPattern());
    }

    [Fact]
    public void ExecuteOnDocumentsLoadsExportedOcrForTheRunOnly()
    {
        var (process, batch) = Host.NewBatch("a.pdf");
        project.Locators.Add(new FormatLocator { Name = "Amounts", Patterns = { new ExtractionPattern { SearchPattern = @"\d+\.\d\d" } } });
        var medium = process.Attachments[0].Media[0];
        // OCR must come from this export file, because OcrResults is set to null below.
        medium.OcrResultsExportFile = Path.Combine(process.WorkFolder, "a.ocr.json");
        var line = Host.Line(1, Host.Word("Total", 0.1, 0.5, 1), Host.Word("12.50", 0.3, 0.5, 1));
        File.WriteAllText(medium.OcrResultsExportFile, JsonSerializer.Serialize(new List<OcrResult> { new() { Pages = { new() { PageIndex = 1, Lines = { line } } } } }));
        medium.OcrResults = null;

        // The hit reports its page, the zone of its line and the medium's file. OcrResults is null
        // again afterwards, so the loaded OCR lasts only for the run.
        var found = SCProjectCollections.GetLocatorByName("Amounts").ExecuteOnDocuments(batch.Documents.ToList(), batch).Single();
        Assert.Equal(("12.50", 1, "Total 12.50", 0.1), (found.Value, found.PageIndex, found.Zone.Text, found.Zone.Left));
        Assert.Equal(medium.FileName, found.FileNameFull);
        Assert.Null(medium.OcrResults);
        // With no batch, the call throws NullReferenceException, and the OCR is still not left
        // loaded.
        Assert.Throws<NullReferenceException>(() => SCProjectCollections.GetLocatorByName("Amounts").ExecuteOnDocuments(batch.Documents.ToList(), null));
        Assert.Null(medium.OcrResults);
    }

    [Fact]
    public void ScriptLocatorRunsItsScript()
    {
        var (process, batch) = Host.NewBatch("a.pdf");
        process.ProcessTag1 = "B-7";
        project.Locators.Add(new ScriptLocator(new MailLocatorScript()) { Name = "Mail" });
        var locator = SCProjectCollections.GetLocatorByName("mail");
        // ExecuteOnText passes only the text. ExecuteOnDocuments passes the files and sets Batch,
        // so the tag B-7 appears.
        Assert.Equal("ann@example.org", locator.ExecuteOnText(new() { "write to ann@example.org" }).Single().Value);
        Assert.Equal("a.pdf:B-7", locator.ExecuteOnDocuments(batch.Documents.ToList(), batch).Single().Value);
        Assert.Single(SCProjectCollections.GetLocatorsCollection());
    }

    [Fact]
    public void EveryLocatorKindGivesItsAlternatives()
    {
        // Local helper that builds a locator field with one Alternative per value.
        LocatorField Field(string name, params string[] values) => new() { Name = name, Results = values.Select(v => (IAlternative)new Alternative { Value = v }).ToList() };
        var zone = new ZoneLocator { Name = "Zone", Fields = { new ZoneLocatorItem { Name = "Date", Region = new Region { LocX = 0.1 }, Results = { new() { new Alternative { Value = "2026-01-01" } } } } } };
        var functionFile = new FunctionFileLocator { Name = "Functions", RootFolder = "fn", Results = { new FunctionFileLocatorResult { Type = "T", SubType = "S", ActionSet = "A", ConditionString = "C" } } };
        // Pairs each locator kind with the string Show renders for its results: plain values
        // joined by |, and sub-field results as FieldName=Value pairs joined by commas.
        var expected = new (ILocator Locator, string Alternatives)[]
        {
            (new Locator { Name = "List", LocatorType = LocatorTypes.List, StoredAlternatives = { new Alternative { Value = "A" }, new Alternative { Value = "B" } } }, "A|B"),
            (new DatabaseLocator { Name = "Db", Fields = { new() { Name = "Name" }, new() { Name = "City" } }, Results = { new() { Confidence = 0.9, Fields = { new() { ResultValue = "Ann" }, new() { Alternatives = new() { new Alternative { Value = "Berlin" } } } } } } }, "Name=Ann,City=Berlin"),
            (new TableLocator { Name = "Table", TableLocatorFields = { Field("Qty", "1", "2"), Field("Price", "3", "4") } }, "Qty=1,Price=3|Qty=2,Price=4"),
            (zone, "Date=2026-01-01"),
            (new FieldsLocator { Name = "Trainable", LocatorType = LocatorTypes.Trainable, Fields = { Field("Iban", "DE1") } }, "Iban=DE1"),
            (new FieldsLocator { Name = "Invoice", LocatorType = LocatorTypes.Invoice, Fields = { Field("Number", "R-1", "R-2") } }, "Number=R-1|Number=R-2"),
            (new FieldsLocator { Name = "Nlp", LocatorType = LocatorTypes.Nlp, Fields = { Field("Person", "Ann") } }, "Person=Ann"),
            (functionFile, "Type=T,SubType=S,ActionSet=A,ConditionString=C"),
            (new ClassificationLocator { Name = "Classes", LocatorType = LocatorTypes.Classification, Fields = { new() { Name = "Kind" } }, Results = { new ClassLocatorFieldResult { Values = { ["kind"] = "Invoice" } } } }, "Kind=Invoice"),
            (new ClassificationLocator { Name = "Prints", LocatorType = LocatorTypes.Fingerprint, Results = { new ClassLocatorFieldResult { Type = "Form A", Confidence = 5 } } }, "Type=Form A,Confidence=5"),
        };
        project.Locators.AddRange(expected.Select(p => p.Locator));
        // A sub-field with a null Alternative renders as nothing after =.
        string Show(List<SCAlternative> alternatives) => string.Join("|", alternatives.Select(a => a.SubFields == null ? a.Value : string.Join(",", a.SubFields.Select(s => s.FieldName + "=" + s.Alternative?.Value))));

        foreach (var (locator, alternatives) in expected)
            Assert.Equal(alternatives, Show(SCProjectCollections.GetLocatorByName(locator.Name).Alternatives));
        // ExecuteOnText returns the same stored alternatives for every kind, whatever the text.
        foreach (var (locator, alternatives) in expected)
            Assert.Equal(alternatives, Show(SCProjectCollections.GetLocatorByName(locator.Name).ExecuteOnText(new() { "x" })));
        // The classification locator returns its stored results even with no documents and an
        // empty process.
        Assert.Equal("Kind=Invoice", Show(SCProjectCollections.GetLocatorByName("Classes").ExecuteOnDocuments(new(), new SCProcess())));

        var list = SCProjectCollections.GetLocatorByName("List");
        // List alternatives come back already confirmed. Each read of Alternatives builds new
        // objects, so editing one leaves the stored value "A" unchanged.
        Assert.True(list.Alternatives.All(p => p.IsValidationConfirmed));
        list.Alternatives[0].Value = "changed";
        Assert.Equal("A", list.Alternatives[0].Value);
        project.Locators.Add(new Locator { Name = "Barcode", LocatorType = LocatorTypes.BarcodeLocator });
        // Reading Alternatives on a barcode locator throws Exception.
        Assert.Throws<Exception>(() => SCProjectCollections.GetLocatorByName("Barcode").Alternatives);

        var zoneLocator = (SCLocatorZone)SCProjectCollections.GetLocatorByName("Zone");
        // Field lookup ignores case, and changing the field's Region writes through to the
        // registered ZoneLocator.
        var zoneField = zoneLocator.GetFieldByName("date");
        zoneField.Region.LocY = 0.3;
        Assert.Equal((0.1, 0.3, "Date"), (zoneField.Region.LocX, zone.Fields[0].Region.LocY, zoneField.Name));
        Assert.Throws<ScriptException>(() => zoneLocator.GetFieldByName("Amount"));
        // The collection returns zone locators as SCLocatorZone, just as the single-name lookup
        // does.
        Assert.IsType<SCLocatorZone>(SCProjectCollections.GetLocatorsCollection().Single(p => p.Name == "Zone"));
        SCProjectCollections.GetLocatorByName("Zone").Region.SearchablePages = "1,2";
        Assert.Equal("1,2", zone.Region.SearchablePages);

        var functions = SCProjectCollections.GetLocatorFunctionFileByName("functions");
        functions.RootFolder = "other";
        Assert.Equal(("other", "S"), (functionFile.RootFolder, functions.Results.Single().SubType));
        // Asking for a function-file locator by the name of another kind throws ScriptException,
        // as does an unknown name.
        Assert.Throws<ScriptException>(() => SCProjectCollections.GetLocatorFunctionFileByName("List"));
        Assert.Throws<ScriptException>(() => SCProjectCollections.GetLocatorByName("Unknown"));
        // After Unregister, lookups return null instead of throwing. Dispose then calls Unregister
        // a second time.
        project.Unregister();
        Assert.Null(SCProjectCollections.GetLocatorByName("List"));
        Assert.Null(SCProjectCollections.GetLocatorsCollection());
    }

    [Fact]
    public void ScriptFormatterFormatsValuesAndFields()
    {
        var (process, batch) = Host.NewBatch("a.pdf");
        process.ExtractionFields.Add(new ExtractionField { Name = "City", DefaultValue = "berlin" });
        project.Formatters.Add(new ScriptFormatter(new UpperFormatter()) { Name = "Upper", Description = "Upper case" });
        var formatter = SCProjectCollections.GetFormatterByName("upper");
        Assert.Equal(("Upper", FormatterTypes.Script, "Upper case"), (formatter.Name, formatter.FieldFormatterType, formatter.Description));
        Assert.Equal("ABC", formatter.FormatValue("abc"));
        var doc = batch.Doc("a.pdf");
        // GenerateDocumentFieldResult starts from the field's DefaultValue, which Execute then
        // formats.
        Assert.Equal("BERLIN", formatter.Execute(doc, batch.GenerateDocumentFieldResult(doc, "City")));
        // An invalid formatter result surfaces as a ScriptException with the formatter's
        // ErrorDescription as its message.
        Assert.Equal("Value is empty", Assert.Throws<ScriptException>(() => formatter.FormatValue("")).Message);
        Assert.Equal("Upper", SCProjectCollections.GetFormattersCollection().Single().Name);
        Assert.Throws<ScriptException>(() => SCProjectCollections.GetFormatterByName("Lower"));
    }

    [Fact]
    public void ScriptValidationRuleValidatesTheField()
    {
        var (process, batch) = Host.NewBatch("a.pdf");
        process.ProcessTag1 = "B-7";
        process.ExtractionFields.Add(new ExtractionField { Name = "Amount" });
        project.ValidationRules.Add(new ScriptValidationRule(new NumberRule()) { Name = "Number" });
        // Rule lookup ignores case.
        var rule = SCProjectCollections.GetValidationRuleByName("NUMBER");
        Assert.Equal(ValidationRuleTypes.Script, rule.ValidationRuleType);
        var doc = batch.Doc("a.pdf");
        var amount = batch.GenerateDocumentFieldResult(doc, "Amount");
        amount.SetValue("12.5");
        Assert.True(rule.Execute(doc, amount, batch).IsValid);
        amount.SetValue("twelve");
        // "twelve" fails decimal.TryParse, so the message combines the field name, the file name
        // and the batch tag.
        var result = rule.Execute(doc, amount, batch);
        Assert.False(result.IsValid);
        Assert.Equal("Amount of a.pdf on B-7 is not a number", result.ErrorDescription);
        Assert.Single(SCProjectCollections.GetValidationRulesCollection());
        Assert.Throws<ScriptException>(() => SCProjectCollections.GetValidationRuleByName("Date"));
    }

    [Fact]
    public void Databases()
    {
        var crm = new Database { Name = "Crm", Description = "Customers", DatabaseType = DatabaseTypes.RelationalDatabase, ConnectionString = "Dsn=crm" };
        project.Databases.Add(crm);
        var database = SCProjectCollections.GetDatabaseByName("crm");
        // The database wrapper reports the type under ValidationRuleType and keeps the registered
        // Id. Setting ConnectionString writes through to crm.
        Assert.Equal(("Crm", "Customers", DatabaseTypes.RelationalDatabase, crm.Id), (database.Name, database.Description, database.ValidationRuleType, database.Id));
        database.ConnectionString = "Dsn=crm2";
        Assert.Equal("Dsn=crm2", crm.ConnectionString);
        Assert.Equal("Crm", SCProjectCollections.GetDatabasesCollection().Single().Name);
        Assert.Throws<ScriptException>(() => SCProjectCollections.GetDatabaseByName("Erp"));
    }
}
