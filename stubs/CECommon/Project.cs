// Stand-in for the host application's common library (CECommon): the project's locators,
// formatters, validation rules and databases, and the registration of the look-ups that
// SCProjectCollections offers scripts. The format and script locators, the script formatter and
// the script rule do their work; the other locator kinds are plain stand-ins of the host's
// engines that hold their fields and results as a run leaves them (no locating engine is rebuilt).
using System.Text.RegularExpressions;
using CECommon.Structures;
using RenroRex;

namespace CECommon.Interfaces
{
    /// <summary>Holds the project's objects and answers SCProjectCollections' look-ups.</summary>
    public class Project
    {
        public List<ILocator> Locators { get; } = new();
        public List<IFieldFormatter> Formatters { get; } = new();
        public List<IValidationRule> ValidationRules { get; } = new();
        public List<IDatabase> Databases { get; } = new();

        private static T ByName<T>(IEnumerable<T> items, Func<T, string> name, string wanted) where T : class => items.FirstOrDefault(p => name(p).Equals(wanted, StringComparison.InvariantCultureIgnoreCase));
        private ILocator LocatorByName(string name) => ByName(Locators, p => p.Name, name);
        private IFieldFormatter FormatterByName(string name) => ByName(Formatters, p => p.Name, name);
        private IValidationRule RuleByName(string name) => ByName(ValidationRules, p => p.Name, name);
        private IDatabase DatabaseByName(string name) => ByName(Databases, p => p.Name, name);
        private List<ILocator> LocatorList() => Locators;
        private List<IFieldFormatter> FormatterList() => Formatters;
        private List<IValidationRule> RuleList() => ValidationRules;
        private List<IDatabase> DatabaseList() => Databases;

        public void Register()
        {
            SCProjectCollections.GetLocatorCollection += LocatorList;
            SCProjectCollections.GetLocaterByNameEvent += LocatorByName;
            SCProjectCollections.GetFormatterCollection += FormatterList;
            SCProjectCollections.GetFormatterByNameEvent += FormatterByName;
            SCProjectCollections.GetValidationRuleCollection += RuleList;
            SCProjectCollections.GetValidationRuleByNameEvent += RuleByName;
            SCProjectCollections.GetDatabaseCollection += DatabaseList;
            SCProjectCollections.GetDatabaseByNameEvent += DatabaseByName;
        }

        public void Unregister()
        {
            SCProjectCollections.GetLocatorCollection -= LocatorList;
            SCProjectCollections.GetLocaterByNameEvent -= LocatorByName;
            SCProjectCollections.GetFormatterCollection -= FormatterList;
            SCProjectCollections.GetFormatterByNameEvent -= FormatterByName;
            SCProjectCollections.GetValidationRuleCollection -= RuleList;
            SCProjectCollections.GetValidationRuleByNameEvent -= RuleByName;
            SCProjectCollections.GetDatabaseCollection -= DatabaseList;
            SCProjectCollections.GetDatabaseByNameEvent -= DatabaseByName;
        }
    }

    /// <summary>
    /// A locator of the given type whose results a run leaves in StoredAlternatives or in the
    /// fields of the subclasses. Execute returns StoredAlternatives for single-field kinds and
    /// null for the multi-field ones.
    /// </summary>
    public class Locator : ILocator
    {
        public string Name { get; set; }
        public Guid Id { get; set; } = Guid.NewGuid();
        public LocatorTypes LocatorType { get; set; }
        public Region Region { get; set; } = new();
        public List<IAlternative> StoredAlternatives { get; set; } = new();
        public List<IExtractionPattern> Patterns { get; set; } = new();

        public virtual List<IAlternative> Execute(List<string> targetText, List<WorkflowDocument> documents, int index, IProgress<ProgressMessage> progress, CancellationToken token, bool ignorePageRestrictions, string fileCriteria, IDocumentProcess process, bool isTest)
            => this is IDatabaseLocator or ITableLocator or IZoneLocator or FieldsLocator or IFunctionFileLocator or IClassificationLocator ? null : StoredAlternatives;
    }

    /// <summary>Finds the matches of its enabled patterns in the text lines or the documents' OCR lines.</summary>
    public class FormatLocator : Locator
    {
        public FormatLocator() => LocatorType = LocatorTypes.FormatLocator;

        public override List<IAlternative> Execute(List<string> targetText, List<WorkflowDocument> documents, int index, IProgress<ProgressMessage> progress, CancellationToken token, bool ignorePageRestrictions, string fileCriteria, IDocumentProcess process, bool isTest)
        {
            var lines = new List<(string Text, Alternative Place)>();
            for (int row = 0; targetText != null && row < targetText.Count; row++)
                lines.Add((targetText[row], new Alternative { SearchRow = row }));
            foreach (var doc in documents ?? new List<WorkflowDocument>())
                for (int media = 0; media < doc.Media.Count; media++)
                    foreach (var line in (doc.Media[media].OcrResults ?? new List<OcrResult>()).SelectMany(p => p.Lines))
                        lines.Add((line.Text, new Alternative { MediaIndex = media, PageIndex = line.PageIndex, Line = line, FileNameFull = doc.Media[media].FileName, DocumentName = doc.OriginalFileName, DocumentPath = doc.StoredFullName }));

            var results = new List<IAlternative>();
            foreach (var pattern in Patterns.Where(p => p.Enabled && !string.IsNullOrEmpty(p.SearchPattern)))
            {
                var regex = new Regex(pattern.WholeWord ? $@"\b(?:{pattern.SearchPattern})\b" : pattern.SearchPattern, pattern.IgnoreCase ? RegexOptions.IgnoreCase : RegexOptions.None);
                foreach (var (text, place) in lines)
                    foreach (Match match in regex.Matches(text ?? ""))
                    {
                        var alt = ObjectCopier.Clone(place);
                        alt.Line = place.Line;
                        alt.Value = alt.Extracted = match.Value;
                        alt.Confidence = pattern.Weight;
                        results.Add(alt);
                    }
            }
            return results;
        }
    }

    /// <summary>Runs a locator script on the text and the documents.</summary>
    public class ScriptLocator : Locator
    {
        public ScriptLocator(LocatorScriptBase script)
        {
            LocatorType = LocatorTypes.ScriptLocator;
            Script = script;
        }

        public LocatorScriptBase Script { get; }

        public override List<IAlternative> Execute(List<string> targetText, List<WorkflowDocument> documents, int index, IProgress<ProgressMessage> progress, CancellationToken token, bool ignorePageRestrictions, string fileCriteria, IDocumentProcess process, bool isTest)
        {
            Script.CancellationToken = token;
            if (process != null)
            {
                Script.Batch = new SCProcess();
                Script.Batch.Initialize(process);
            }
            var files = (documents ?? new List<WorkflowDocument>()).Select(p => new SCDocument(p)).ToList();
            return Script.Execute(targetText, files, ignorePageRestrictions, fileCriteria).Select(p => (IAlternative)p.BaseObject).ToList();
        }
    }

    public class DatabaseLocator : Locator, IDatabaseLocator
    {
        public DatabaseLocator() => LocatorType = LocatorTypes.Database;
        public List<LocatorField> Fields { get; set; } = new();
        public List<LocalDbData> Results { get; set; } = new();
    }

    public class TableLocator : Locator, ITableLocator
    {
        public TableLocator() => LocatorType = LocatorTypes.Table;
        public List<LocatorField> TableLocatorFields { get; set; } = new();
    }

    public class ZoneLocator : Locator, IZoneLocator
    {
        public ZoneLocator() => LocatorType = LocatorTypes.Zone;
        public List<IZoneLocatorItem> Fields { get; set; } = new();
    }

    /// <summary>A zone of a zone locator; each run adds one list of alternatives to Results.</summary>
    public class ZoneLocatorItem : IZoneLocatorItem
    {
        public string Name { get; set; }
        public Region Region { get; set; } = new();
        public List<List<IAlternative>> Results { get; set; } = new();
    }

    /// <summary>The trainable, invoice and NLP locators: fields with results.</summary>
    public class FieldsLocator : Locator, ITrainableLocator, IInvoiceLocator, INlpLocator
    {
        public List<LocatorField> Fields { get; set; } = new();
    }

    public class FunctionFileLocator : Locator, IFunctionFileLocator
    {
        public FunctionFileLocator() => LocatorType = LocatorTypes.FunctionFile;
        public string RootFolder { get; set; }
        public List<IFunctionFileLocatorResult> Results { get; set; } = new();
    }

    public class FunctionFileLocatorResult : IFunctionFileLocatorResult
    {
        public string Type { get; set; }
        public string SubType { get; set; }
        public string ActionSet { get; set; }
        public string ConditionString { get; set; }
    }

    /// <summary>The classification and fingerprint locators: the types found, with their confidence.</summary>
    public class ClassificationLocator : Locator, IClassificationLocator
    {
        public List<LocatorField> Fields { get; set; } = new();
        public List<IClassificationLocatorResult> Results { get; set; } = new();
    }

    /// <summary>A classification result with a value for each locator field.</summary>
    public class ClassLocatorFieldResult : IClassLocatorFieldResult
    {
        public string Type { get; set; }
        public double Confidence { get; set; }
        public Dictionary<string, string> Values { get; set; } = new(StringComparer.InvariantCultureIgnoreCase);
        public string GetValue(string fieldName) => Values.GetValueOrDefault(fieldName);
    }

    /// <summary>A formatter that runs a field formatter script.</summary>
    public class ScriptFormatter : IFieldFormatter
    {
        public ScriptFormatter(FieldFormatterScriptBase script) => Script = script;

        public FieldFormatterScriptBase Script { get; }
        public string Name { get; set; }
        public Guid Id { get; set; } = Guid.NewGuid();
        public string Description { get; set; }
        public FormatterTypes FieldFormatterType => FormatterTypes.Script;

        public string Execute(WorkflowDocument document, IExtractionResult result, int index, IProgress<ProgressMessage> progress, CancellationToken token, SrcApplications source) => FormatValue(result.Value, p => { }, p => { }, token, source);

        public string FormatValue(string value, Action<ProgressMessage> progress, Action<string> message, CancellationToken token, SrcApplications source)
        {
            Script.CancellationToken = token;
            var result = Script.FormatField(value);
            if (!result.IsValid) throw new ScriptException(result.ErrorDescription);
            return result.FormattedValue;
        }
    }

    /// <summary>A validation rule that runs a validation rule script.</summary>
    public class ScriptValidationRule : IValidationRule
    {
        public ScriptValidationRule(ValidationRuleScriptBase script) => Script = script;

        public ValidationRuleScriptBase Script { get; }
        public string Name { get; set; }
        public Guid Id { get; set; } = Guid.NewGuid();
        public string Description { get; set; }
        public ValidationRuleTypes ValidationRuleType => ValidationRuleTypes.Script;

        public IValidationRuleResult Execute(WorkflowDocument document, IExtractionResult result, int index, IProgress<ProgressMessage> progress, CancellationToken token, SrcApplications source, IDocumentProcess process, object connection)
        {
            Script.CancellationToken = token;
            if (process != null)
            {
                Script.Batch = new SCProcess();
                Script.Batch.Initialize(process);
            }
            var outcome = Script.Validate(new SCDocument(document), new SCExtractionResult(result));
            return new RuleResult { IsValid = outcome.IsValid, ErrorDescription = outcome.ErrorDescription };
        }
    }

    public class RuleResult : IValidationRuleResult
    {
        public bool IsValid { get; set; }
        public string ErrorDescription { get; set; }
    }

    public class Database : IDatabase
    {
        public string Name { get; set; }
        public Guid Id { get; set; } = Guid.NewGuid();
        public string Description { get; set; }
        public DatabaseTypes DatabaseType { get; set; }
        public string ConnectionString { get; set; }
    }
}
