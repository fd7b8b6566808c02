/*
 * Holds one selection result as a string-keyed field map with typed accessors, checked against a
 * catalog of main processes and their work processes. Getters parse the stored text with the
 * invariant culture, and setters format values back into it. Most setters only store a value, but
 * the ProcessKey, SuggestedProcessKey, DecisionStatus and SuggestedWorkProcessKey setters rewrite
 * the dependent proposal, acceptance and work-process fields together. Pick the main process
 * before the work process, because changing the main process clears the work process.
 * ValidateAndSnapshot then checks the fields against each other and against the catalog, and
 * returns a frozen copy.
 */
using System.Collections.ObjectModel;
using System.Globalization;
using System.Text.Json;

namespace RenroRex;

public sealed class SCSelectionListResult
{
    /// <summary>
    /// Used only for the one-item alternatives list written by SetWorkProcess; the anonymous
    /// members are already lowercase, so the keys stay key, sourceRecordId and name, which
    /// ValidateAndSnapshot reads back ignoring case.
    /// </summary>
    private static readonly JsonSerializerOptions JsonOptions = new() { PropertyNamingPolicy = JsonNamingPolicy.CamelCase };
    /// <summary>
    /// Lists the field keys that the typed properties below read and write, in the same order;
    /// nothing in this class reads it.
    /// </summary>
    public static IReadOnlyList<string> FieldNames { get; } = Array.AsReadOnly(new[] { "CatalogId", "CatalogVersion", "ModelId", "ModelVersion", "ProcessKey", "ProcessCode", "ProcessTitle", "SuggestedProcessKey", "SuggestedProcessTitle", "SuggestedProcessKey2", "SuggestedProcessTitle2", "SuggestedProcessKey3", "SuggestedProcessTitle3", "DecisionScore", "ScoreMargin", "DecisionStatus", "DecisionReason", "SuggestedScore2", "SuggestedScore3", "RawScores", "PredictionMethod", "CandidateTypeFilterApplied", "CandidateTypeValueCount", "CandidateTypeCatalogMatchCount", "CandidateTypeModelMatchCount", "BaseSuggestedProcessKey", "ClassifierSuggestedProcessKey", "ClassifierConfidence", "ClassifierAgreement", "FusionPairId", "SelectionList", "MainProcess", "SuggestedSelectionList", "SuggestedMainProcess", "SuggestedWorkProcess", "SuggestedWorkProcessId", "SuggestedWorkProcessKey", "WorkProcessStatus", "WorkProcessAlternatives", "WorkProcessScore", "WorkProcessMargin", "WorkProcessReason", "WorkProcessTopThree", "WorkProcessMethod" });
    /// <summary>
    /// Current field values. A null value and a missing key both read as absent, and the typed
    /// getters parse from here on every read.
    /// </summary>
    private readonly Dictionary<string, string> values;
    /// <summary>
    /// Main-process catalog by ordinal Key, used to check proposals and to copy names, codes and
    /// selection lists into the result.
    /// </summary>
    private readonly Dictionary<string, SCSelectionListMainProcess> mains;
    private readonly Dictionary<string, SCSelectionListWorkProcess> works;
    /// <summary>
    /// A copy taken before any setter runs, so it keeps showing the incoming state after edits.
    /// </summary>
    public IReadOnlyDictionary<string, string> Original { get; }
    /// <summary>
    /// Set only by SetDecisionStatus: true after a setter stores AutoMatch and false after any
    /// other status; an AutoMatch present in the initial values leaves it false.
    /// </summary>
    public bool ExplicitScriptAcceptance { get; private set; }
    public SCSelectionListResult(IReadOnlyDictionary<string, string> initial, IEnumerable<SCSelectionListMainProcess> mainProcesses, IEnumerable<SCSelectionListWorkProcess> workProcesses)
    {
        // Copies the input under ordinal comparison, so the setters never write into the caller's
        // dictionary.
        values = new Dictionary<string, string>(initial, StringComparer.Ordinal);
        Original = new ReadOnlyDictionary<string, string>(new Dictionary<string, string>(values));
        // ToDictionary throws on a duplicate Key, so keys must be unique within each list.
        mains = mainProcesses.ToDictionary(p => p.Key, StringComparer.Ordinal);
        works = workProcesses.ToDictionary(p => p.Key, StringComparer.Ordinal);
    }
    private string? Get(string name) => values.GetValueOrDefault(name);
    private void Put(string name, string? value) => values[name] = value;
    /// <summary>
    /// Missing, null or unparseable text yields null; because parsing uses the invariant culture,
    /// "1.5" reads as 1.5 under any locale.
    /// </summary>
    private double? Number(string name) => double.TryParse(Get(name), NumberStyles.Float, CultureInfo.InvariantCulture, out var v) ? v : null;
    /// <summary>
    /// Unlike Number, a missing or unparseable count reads as 0, so an absent count and zero look
    /// the same.
    /// </summary>
    private int Integer(string name) => int.TryParse(Get(name), NumberStyles.Integer, CultureInfo.InvariantCulture, out var v) ? v : 0;
    private bool? Boolean(string name) => bool.TryParse(Get(name), out var v) ? v : null;
    /// <summary>
    /// Rejects NaN and infinities. "R" writes the round-trip form, so Number reads back the same
    /// double, and null clears the field.
    /// </summary>
    private void PutNumber(string name, double? value) { if (value is not null && !double.IsFinite(value.Value)) throw new ArgumentException($"{name} must be finite."); Put(name, value?.ToString("R", CultureInfo.InvariantCulture)); }
    private void PutInteger(string name, int value) => Put(name, value.ToString(CultureInfo.InvariantCulture));
    private void PutBoolean(string name, bool? value) => Put(name, value?.ToString());
    /// <summary>
    /// Returns a new read-only array sorted by ordinal key.
    /// </summary>
    public IReadOnlyList<SCSelectionListMainProcess> GetMainProcesses() => Array.AsReadOnly(mains.Values.OrderBy(p => p.Key, StringComparer.Ordinal).ToArray());
    /// <summary>
    /// Compares MainProcessKey with ==, so an unknown main key gives an empty list rather than an
    /// error.
    /// </summary>
    public IReadOnlyList<SCSelectionListWorkProcess> GetWorkProcesses(string mainProcessKey) => Array.AsReadOnly(works.Values.Where(p => p.MainProcessKey == mainProcessKey).OrderBy(p => p.Key, StringComparer.Ordinal).ToArray());
    /// <summary>
    /// Makes processKey the first proposal and pushes the earlier proposals down. Example:
    /// proposals A, B, C with scores 0.9, 0.7, 0.5 and new key C become C, A, B, with
    /// SuggestedScore2 0.9 and SuggestedScore3 0.7, and DecisionScore cleared. Any accepted process
    /// and work process are cleared, and the status becomes Review, or Unmatched when processKey is
    /// blank.
    /// </summary>
    public void SetMainProcess(string? processKey)
    {
        processKey = string.IsNullOrWhiteSpace(processKey) ? null : processKey;
        if (processKey is not null && !mains.ContainsKey(processKey)) throw new ArgumentException("Unknown main process: " + processKey);
        // Choosing the current first proposal changes nothing, including status, scores and the
        // work process; two blank keys also return here.
        if (processKey == SuggestedProcessKey)
            return;
        // The old proposals and scores are read before anything is overwritten, because the loop
        // below takes its scores from these arrays.
        var keys = new[] { SuggestedProcessKey, SuggestedProcessKey2, SuggestedProcessKey3 };
        var scores = new double?[] { DecisionScore, SuggestedScore2, SuggestedScore3 };
        // The new key comes first, then the old keys without blanks or repeats, capped at three.
        // Any old key kept here must be in the catalog, or the title lookup below throws
        // KeyNotFoundException.
        var suggestions = processKey is null ? Array.Empty<string>() : new[] { processKey }.Concat(keys).Where(k => !string.IsNullOrEmpty(k)).Distinct(StringComparer.Ordinal).Take(3).ToArray();
        for (var i = 0; i < 3; i++)
        {
            var suffix = i == 0 ? "" : (i + 1).ToString(CultureInfo.InvariantCulture);
            // Slots past the end of suggestions get null, which clears their key, title and score.
            var key = suggestions.ElementAtOrDefault(i);
            Put("SuggestedProcessKey" + suffix, key);
            Put("SuggestedProcessTitle" + suffix, key is null ? null : mains[key].Name);
            // The first slot's score is not copied, since DecisionScore is cleared below; the
            // other slots keep the score their key had in its old position.
            if (i > 0) PutNumber("SuggestedScore" + (i + 1), key is null ? (double?)null : scores.ElementAtOrDefault(Array.IndexOf(keys, key)));
        }
        Put("SuggestedSelectionList", processKey is null ? null : mains[processKey].SelectionList);
        Put("SuggestedMainProcess", processKey is null ? null : mains[processKey].Name);
        // ProcessKey is written with Put because its setter would run SetAcceptedProcess.
        Put("ProcessKey", null); ProcessCode = ProcessTitle = SelectionList = MainProcess = null;
        DecisionScore = ScoreMargin = null;
        // Goes through SetDecisionStatus, which clears the accepted-process fields again and sets
        // ExplicitScriptAcceptance to false.
        DecisionStatus = processKey is null ? "Unmatched" : "Review";
        DecisionReason = "SCRIPT_MAIN_PROCESS";
        ClearWorkProcess();
    }
    /// <summary>
    /// Handles ProcessKey writes. A non-blank key is first made the lead proposal and then accepted
    /// as AutoMatch. A blank key drops acceptance but keeps the proposals, leaving status Review if
    /// a proposal remains, otherwise Unmatched.
    /// </summary>
    private void SetAcceptedProcess(string? key)
    {
        // When key already leads, SetMainProcess returns early, so scores, reason and work process
        // stay as they were.
        if (!string.IsNullOrWhiteSpace(key)) SetMainProcess(key);
        SetDecisionStatus(string.IsNullOrWhiteSpace(key) ? (SuggestedProcessKey is null ? "Unmatched" : "Review") : "AutoMatch");
    }
    /// <summary>
    /// Handles DecisionStatus writes without checking the value; ValidateAndSnapshot rejects
    /// unknown statuses later.
    /// </summary>
    private void SetDecisionStatus(string? status)
    {
        ExplicitScriptAcceptance = status == "AutoMatch";
        Put("DecisionStatus", status);
        // Only AutoMatch with a lead proposal fills the accepted fields from the catalog. Every
        // other case, including AutoMatch with no proposal, nulls ProcessKey, ProcessCode,
        // ProcessTitle, SelectionList and MainProcess.
        var process = status == "AutoMatch" && SuggestedProcessKey is not null ? mains[SuggestedProcessKey] : null;
        Put("ProcessKey", process?.Key);
        ProcessCode = process?.Code; ProcessTitle = process?.Name;
        SelectionList = process?.SelectionList; MainProcess = process?.Name;
    }
    /// <summary>
    /// Handles SuggestedWorkProcessKey writes. Call it after the main process is settled, because
    /// SetMainProcess clears this selection.
    /// </summary>
    public void SetWorkProcess(string? workProcessKey)
    {
        if (string.IsNullOrWhiteSpace(workProcessKey)) { ClearWorkProcess(); return; }
        // Ownership is checked against SuggestedProcessKey, not ProcessKey, so a work process can
        // be chosen for a proposal that is not yet accepted.
        if (!works.TryGetValue(workProcessKey, out var work) || work.MainProcessKey != SuggestedProcessKey) throw new ArgumentException("Work process does not belong to the selected main process: " + workProcessKey);
        // Choosing the already resolved key again keeps its existing score, margin and
        // alternatives.
        if (workProcessKey == SuggestedWorkProcessKey && WorkProcessStatus == "Resolved") return;
        Put("SuggestedWorkProcessKey", work.Key);
        SuggestedWorkProcessId = work.SourceRecordId;
        SuggestedWorkProcess = work.Name;
        WorkProcessStatus = "Resolved";
        WorkProcessReason = "SCRIPT_WORK_PROCESS";
        WorkProcessMethod = "Script";
        // Score and margin are cleared, and the alternatives list shrinks to the chosen process in
        // the shape that ValidateAndSnapshot checks.
        WorkProcessScore = WorkProcessMargin = null;
        WorkProcessAlternatives = JsonSerializer.Serialize(new[] { new { key = work.Key, sourceRecordId = work.SourceRecordId, name = work.Name } }, JsonOptions);
        WorkProcessTopThree = "[]";
    }
    /// <summary>
    /// Resets to InsufficientEvidence with an empty key, name and ID and empty JSON arrays, which
    /// satisfies the unresolved branch of ValidateAndSnapshot.
    /// </summary>
    private void ClearWorkProcess()
    {
        Put("SuggestedWorkProcessKey", null); SuggestedWorkProcess = SuggestedWorkProcessId = null;
        WorkProcessStatus = "InsufficientEvidence"; WorkProcessReason = "SCRIPT_WORK_PROCESS_CLEARED"; WorkProcessMethod = "Script";
        WorkProcessScore = WorkProcessMargin = null; WorkProcessAlternatives = WorkProcessTopThree = "[]";
    }
    /// <summary>
    /// Throws ArgumentException at the first failed rule; on success it returns a read-only copy of
    /// the current values. Fields these rules do not name, such as CatalogId or PredictionMethod,
    /// pass through unchecked.
    /// </summary>
    public IReadOnlyDictionary<string, string> ValidateAndSnapshot()
    {
        static void Require(bool valid, string message) { if (!valid) throw new ArgumentException(message); }
        static JsonDocument Parse(string text, string name) { try { return JsonDocument.Parse(text); } catch (JsonException e) { throw new ArgumentException(name + " is not valid JSON.", e); } }
        // Null and the empty string count as equal, so a blank field matches a missing catalog
        // value.
        static void Match(string? actual, string? expected, string field) => Require((actual ?? "") == (expected ?? ""), field + " conflicts with the catalog selection.");
        var decisionStatus = Get("DecisionStatus");
        Require(decisionStatus is "AutoMatch" or "Review" or "Unmatched", "Invalid DecisionStatus.");
        var keys = new[] { SuggestedProcessKey, SuggestedProcessKey2, SuggestedProcessKey3 };
        var titles = new[] { SuggestedProcessTitle, SuggestedProcessTitle2, SuggestedProcessTitle3 };
        // Blank slots are ignored, so A, A, blank fails while A, B, blank passes.
        Require(keys.Where(k => !string.IsNullOrEmpty(k)).Distinct(StringComparer.Ordinal).Count() == keys.Where(k => !string.IsNullOrEmpty(k)).Count(), "Duplicate main-process proposals.");
        for (var i = 0; i < keys.Length; i++)
        {
            Require(string.IsNullOrEmpty(keys[i]) || mains.ContainsKey(keys[i]!), "Unknown main-process proposal.");
            // Proposals must fill from the first slot: A, blank, C fails because slot three
            // follows an empty slot.
            Require(i == 0 || string.IsNullOrEmpty(keys[i]) || !string.IsNullOrEmpty(keys[i - 1]), "Main-process proposals must be consecutive.");
            // A blank key requires a blank title, and a set key requires its catalog name.
            Match(titles[i], string.IsNullOrEmpty(keys[i]) ? null : mains[keys[i]!].Name, "SuggestedProcessTitle" + (i + 1));
        }
        // These two checks make ProcessKey present exactly when the status is AutoMatch, and the
        // next line makes it equal the lead proposal.
        Require(decisionStatus != "AutoMatch" || !string.IsNullOrEmpty(ProcessKey), "AutoMatch requires ProcessKey.");
        Require(decisionStatus == "AutoMatch" || string.IsNullOrEmpty(ProcessKey), "Only AutoMatch may set ProcessKey.");
        if (!string.IsNullOrEmpty(ProcessKey)) Match(ProcessKey, SuggestedProcessKey, "ProcessKey");
        Require(decisionStatus != "Review" || !string.IsNullOrEmpty(SuggestedProcessKey), "Review requires a main-process proposal.");
        foreach (var key in new[] { BaseSuggestedProcessKey, ClassifierSuggestedProcessKey })
            Require(string.IsNullOrEmpty(key) || key == "__unknown__" || mains.ContainsKey(key!), "Unknown component main-process key.");
        // The suggested display fields follow the lead proposal and the accepted ones follow
        // ProcessKey; when there is no key, they must be blank.
        var proposal = string.IsNullOrEmpty(SuggestedProcessKey) ? null : mains[SuggestedProcessKey!];
        var selected = string.IsNullOrEmpty(ProcessKey) ? null : mains[ProcessKey!];
        Match(SuggestedSelectionList, proposal?.SelectionList, "SuggestedSelectionList"); Match(SuggestedMainProcess, proposal?.Name, "SuggestedMainProcess");
        Match(ProcessCode, selected?.Code, "ProcessCode"); Match(ProcessTitle, selected?.Name, "ProcessTitle"); Match(SelectionList, selected?.SelectionList, "SelectionList"); Match(MainProcess, selected?.Name, "MainProcess");
        Require(WorkProcessStatus is "Resolved" or "Ambiguous" or "InsufficientEvidence" or "NotConfigured" or "Disabled", "Invalid WorkProcessStatus.");
        // A resolved work process needs status Review or AutoMatch and a key that belongs to the
        // lead proposal, with its name and ID matching the catalog.
        if (WorkProcessStatus == "Resolved")
        {
            Require(decisionStatus != "Unmatched", "Unmatched cannot resolve a work process.");
            Require(!string.IsNullOrEmpty(SuggestedWorkProcessKey) && works.TryGetValue(SuggestedWorkProcessKey!, out var work0) && work0.MainProcessKey == SuggestedProcessKey, "Invalid work-process/main-process combination.");
            var work = works[SuggestedWorkProcessKey!];
            Match(SuggestedWorkProcess, work.Name, "SuggestedWorkProcess"); Match(SuggestedWorkProcessId, work.SourceRecordId, "SuggestedWorkProcessId");
        }
        else Require(string.IsNullOrEmpty(SuggestedWorkProcessKey) && string.IsNullOrEmpty(SuggestedWorkProcess) && string.IsNullOrEmpty(SuggestedWorkProcessId), "An unresolved work process cannot have a selected key, ID or name.");
        // Null or empty JSON fields are skipped; any other value must parse as an array of
        // objects.
        foreach (var name in new[] { "RawScores", "WorkProcessAlternatives", "WorkProcessTopThree" })
        {
            if (string.IsNullOrEmpty(Get(name))) continue;
            using var document = Parse(Get(name)!, name);
            Require(document.RootElement.ValueKind == JsonValueKind.Array, name + " must be a JSON array.");
            if (name == "WorkProcessTopThree") Require(document.RootElement.GetArrayLength() <= 3, "WorkProcessTopThree has more than three candidates.");
            foreach (var item in document.RootElement.EnumerateArray())
            {
                // Finds a property by name, ignoring case, and returns it only when it is a JSON
                // string; a missing or non-string property gives null.
                string? Read(string name) => item.EnumerateObject().FirstOrDefault(p => p.Name.Equals(name, StringComparison.OrdinalIgnoreCase)).Value.ValueKind == JsonValueKind.String ? item.EnumerateObject().First(p => p.Name.Equals(name, StringComparison.OrdinalIgnoreCase)).Value.GetString() : null;
                // Runs before any property lookup, since enumerating the properties of a
                // non-object element throws.
                Require(item.ValueKind == JsonValueKind.Object, name + " must contain objects.");
                // RawScores and WorkProcessTopThree items need a "score" that is a JSON number
                // readable as a finite double; WorkProcessAlternatives items have no score rule.
                if (name is "RawScores" or "WorkProcessTopThree") Require(item.EnumerateObject().FirstOrDefault(p => p.Name.Equals("score", StringComparison.OrdinalIgnoreCase)).Value.ValueKind == JsonValueKind.Number && item.EnumerateObject().First(p => p.Name.Equals("score", StringComparison.OrdinalIgnoreCase)).Value.TryGetDouble(out var score) && double.IsFinite(score), name + " requires finite numeric scores.");
                // Raw scores may name any catalog main process, not only the proposals.
                if (name == "RawScores") Require(Read("processKey") is { } key && mains.ContainsKey(key), "RawScores contains an unknown main process.");
                else
                {
                    // Alternative and top-three entries must be work processes of the lead
                    // proposal.
                    Require(Read("key") is { } key && works.TryGetValue(key, out var work0) && work0.MainProcessKey == SuggestedProcessKey, name + " contains an invalid work process.");
                    var work = works[Read("key")!];
                    // A missing name or sourceRecordId reads as null, so it passes only when the
                    // catalog value is also blank.
                    Match(Read("name"), work.Name, name + ".name"); Match(Read("sourceRecordId"), work.SourceRecordId, name + ".sourceRecordId");
                }
            }
        }
        // Returns a fresh copy, so later edits through the setters do not change the snapshot.
        return new ReadOnlyDictionary<string, string>(new Dictionary<string, string>(values));
    }
    public string? CatalogId { get => Get(nameof(CatalogId)); set => Put(nameof(CatalogId), value); }
    public string? CatalogVersion { get => Get(nameof(CatalogVersion)); set => Put(nameof(CatalogVersion), value); }
    public string? ModelId { get => Get(nameof(ModelId)); set => Put(nameof(ModelId), value); }
    public string? ModelVersion { get => Get(nameof(ModelVersion)); set => Put(nameof(ModelVersion), value); }
    public string? ProcessKey { get => Get(nameof(ProcessKey)); set => SetAcceptedProcess(value); }
    public string? ProcessCode { get => Get(nameof(ProcessCode)); set => Put(nameof(ProcessCode), value); }
    public string? ProcessTitle { get => Get(nameof(ProcessTitle)); set => Put(nameof(ProcessTitle), value); }
    public string? SuggestedProcessKey { get => Get(nameof(SuggestedProcessKey)); set => SetMainProcess(value); }
    public string? SuggestedProcessTitle { get => Get(nameof(SuggestedProcessTitle)); set => Put(nameof(SuggestedProcessTitle), value); }
    /// <summary>
    /// Unlike the first slot, the second and third proposal keys are stored as given and are
    /// checked only by ValidateAndSnapshot.
    /// </summary>
    public string? SuggestedProcessKey2 { get => Get(nameof(SuggestedProcessKey2)); set => Put(nameof(SuggestedProcessKey2), value); }
    public string? SuggestedProcessTitle2 { get => Get(nameof(SuggestedProcessTitle2)); set => Put(nameof(SuggestedProcessTitle2), value); }
    public string? SuggestedProcessKey3 { get => Get(nameof(SuggestedProcessKey3)); set => Put(nameof(SuggestedProcessKey3), value); }
    public string? SuggestedProcessTitle3 { get => Get(nameof(SuggestedProcessTitle3)); set => Put(nameof(SuggestedProcessTitle3), value); }
    public double? DecisionScore { get => Number(nameof(DecisionScore)); set => PutNumber(nameof(DecisionScore), value); }
    public double? ScoreMargin { get => Number(nameof(ScoreMargin)); set => PutNumber(nameof(ScoreMargin), value); }
    /// <summary>
    /// Writing here also fills or clears the accepted-process fields.
    /// </summary>
    public string? DecisionStatus { get => Get(nameof(DecisionStatus)); set => SetDecisionStatus(value); }
    public string? DecisionReason { get => Get(nameof(DecisionReason)); set => Put(nameof(DecisionReason), value); }
    public double? SuggestedScore2 { get => Number(nameof(SuggestedScore2)); set => PutNumber(nameof(SuggestedScore2), value); }
    public double? SuggestedScore3 { get => Number(nameof(SuggestedScore3)); set => PutNumber(nameof(SuggestedScore3), value); }
    public string? RawScores { get => Get(nameof(RawScores)); set => Put(nameof(RawScores), value); }
    public string? PredictionMethod { get => Get(nameof(PredictionMethod)); set => Put(nameof(PredictionMethod), value); }
    /// <summary>
    /// A missing or unparseable flag reads as false.
    /// </summary>
    public bool CandidateTypeFilterApplied { get => Boolean(nameof(CandidateTypeFilterApplied)) ?? false; set => PutBoolean(nameof(CandidateTypeFilterApplied), value); }
    public int CandidateTypeValueCount { get => Integer(nameof(CandidateTypeValueCount)); set => PutInteger(nameof(CandidateTypeValueCount), value); }
    public int CandidateTypeCatalogMatchCount { get => Integer(nameof(CandidateTypeCatalogMatchCount)); set => PutInteger(nameof(CandidateTypeCatalogMatchCount), value); }
    public int CandidateTypeModelMatchCount { get => Integer(nameof(CandidateTypeModelMatchCount)); set => PutInteger(nameof(CandidateTypeModelMatchCount), value); }
    public string? BaseSuggestedProcessKey { get => Get(nameof(BaseSuggestedProcessKey)); set => Put(nameof(BaseSuggestedProcessKey), value); }
    public string? ClassifierSuggestedProcessKey { get => Get(nameof(ClassifierSuggestedProcessKey)); set => Put(nameof(ClassifierSuggestedProcessKey), value); }
    public double? ClassifierConfidence { get => Number(nameof(ClassifierConfidence)); set => PutNumber(nameof(ClassifierConfidence), value); }
    public bool? ClassifierAgreement { get => Boolean(nameof(ClassifierAgreement)); set => PutBoolean(nameof(ClassifierAgreement), value); }
    public string? FusionPairId { get => Get(nameof(FusionPairId)); set => Put(nameof(FusionPairId), value); }
    public string? SelectionList { get => Get(nameof(SelectionList)); set => Put(nameof(SelectionList), value); }
    public string? MainProcess { get => Get(nameof(MainProcess)); set => Put(nameof(MainProcess), value); }
    public string? SuggestedSelectionList { get => Get(nameof(SuggestedSelectionList)); set => Put(nameof(SuggestedSelectionList), value); }
    public string? SuggestedMainProcess { get => Get(nameof(SuggestedMainProcess)); set => Put(nameof(SuggestedMainProcess), value); }
    public string? SuggestedWorkProcess { get => Get(nameof(SuggestedWorkProcess)); set => Put(nameof(SuggestedWorkProcess), value); }
    public string? SuggestedWorkProcessId { get => Get(nameof(SuggestedWorkProcessId)); set => Put(nameof(SuggestedWorkProcessId), value); }
    /// <summary>
    /// Writing selects or clears the work process through SetWorkProcess.
    /// </summary>
    public string? SuggestedWorkProcessKey { get => Get(nameof(SuggestedWorkProcessKey)); set => SetWorkProcess(value); }
    public string? WorkProcessStatus { get => Get(nameof(WorkProcessStatus)); set => Put(nameof(WorkProcessStatus), value); }
    public string? WorkProcessAlternatives { get => Get(nameof(WorkProcessAlternatives)); set => Put(nameof(WorkProcessAlternatives), value); }
    public double? WorkProcessScore { get => Number(nameof(WorkProcessScore)); set => PutNumber(nameof(WorkProcessScore), value); }
    public double? WorkProcessMargin { get => Number(nameof(WorkProcessMargin)); set => PutNumber(nameof(WorkProcessMargin), value); }
    public string? WorkProcessReason { get => Get(nameof(WorkProcessReason)); set => Put(nameof(WorkProcessReason), value); }
    public string? WorkProcessTopThree { get => Get(nameof(WorkProcessTopThree)); set => Put(nameof(WorkProcessTopThree), value); }
    public string? WorkProcessMethod { get => Get(nameof(WorkProcessMethod)); set => Put(nameof(WorkProcessMethod), value); }
}
