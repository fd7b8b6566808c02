/*
 * Drives a plugin and a rule script the way a host does. CountingPlugin is called through
 * IActivity, which sets the plugin's Batch before Execute runs, and its LogMsg output is captured
 * in a list. MailRule is called through its base class against one import info that is
 * reinitialized with different data.
 */
using CECommon.Interfaces;
using CECommon.Settings;
using CECommon.Structures;
using Xunit;

namespace RenroRex.Tests;

public class PluginTests
{
    private class CountingPlugin : ActivityPluginBase
    {
        public SCProcess Seen;

        /// <summary>
        /// Writes the document count into ProcessTag1 and logs it. It returns false for a batch
        /// without documents, which the last call in the test relies on.
        /// </summary>
        public override bool Execute(SCProcess batch, SettingsProfile settings)
        {
            Seen = batch;
            batch.ProcessTag1 = $"{batch.Documents.Count} documents";
            LogMsg?.Invoke(batch.ProcessTag1);
            return batch.Documents.Any();
        }
    }

    private class MailRule : RulePatternScriptBase
    {
        /// <summary>
        /// All three conditions must hold: an Ews source, a subject containing "invoice" in any
        /// case, and at least one file.
        /// </summary>
        public override bool IsMatch(SCIImportInfo info) => info.ImportObjectType == SCImportObjectTypes.Ews && info.Subject.Contains("invoice", StringComparison.OrdinalIgnoreCase) && info.Files.Any();
    }

    [Fact]
    public void HostRunsAPluginThroughIActivity()
    {
        var (process, _) = Host.NewBatch("a.pdf", "b.tif");
        var log = new List<string>();
        IActivity activity;
        using (var plugin = new CountingPlugin { LogMsg = log.Add })
        {
            activity = plugin;
            Assert.True(activity.Execute(process, new SettingsProfile(), null));
            Assert.Same(plugin.Seen, plugin.Batch);
        }
        Assert.Equal("2 documents", process.ProcessTag1);
        Assert.Equal(new[] { "2 documents" }, log);
        // The plugin has been disposed, yet the interface still runs it; the empty batch yields
        // false.
        Assert.False(activity.Execute(Host.NewBatch().Process, new SettingsProfile(), null));
    }

    [Fact]
    public void RulePatternScriptMatchesImportInfo()
    {
        var (process, _) = Host.NewBatch("a.pdf");
        var info = new SCImportInfo();
        info.Initialize(new ImportInfo { ObjectType = SCImportObjectTypes.Ews, Subject = "Your Invoice 42", Children = { process.Attachments[0] } });
        RulePatternScriptBase rule = new MailRule();
        Assert.True(rule.IsMatch(info));
        // Initialize replaces the earlier data, and a File source fails the first condition.
        info.Initialize(new ImportInfo { ObjectType = SCImportObjectTypes.File, Subject = "Invoice" });
        Assert.False(rule.IsMatch(info));
    }
}
