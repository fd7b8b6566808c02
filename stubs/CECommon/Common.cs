// Stand-in for the host application's common library (CECommon): the general helpers that the
// scripting API calls. Written for this project from its callers; the host's own code is not here.
using System.Collections;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Text.Json;
using System.Text.RegularExpressions;
using CECommon.Structures;

namespace CECommon
{
    /// <summary>An error a script caused and that the host shows to the user.</summary>
    public class ScriptException : Exception
    {
        public ScriptException(string message) : base(message) { }
    }

    /// <summary>The host program the scripts run in.</summary>
    public enum ExecutingAssembly { Other, CaptivaApp, CapturaPro, Web }

    /// <summary>The caller of a formatter or validation rule.</summary>
    public enum SrcApplications { Other, Server }

    /// <summary>The OCR level of an alternative's row value.</summary>
    public enum OCRLevel { Old }

    /// <summary>Settings the host sets once for the whole run.</summary>
    public static class Global
    {
        public static ExecutingAssembly ExecutingAssembly { get; set; }
        public static int ActiveServiceId { get; set; }
    }

    /// <summary>Deep copies object graphs; an object reached twice is copied once.</summary>
    public static class ObjectCopier
    {
        public static T Clone<T>(T source) => (T)Copy(source, new Dictionary<object, object>(ReferenceEqualityComparer.Instance));

        private static object Copy(object source, Dictionary<object, object> copies)
        {
            if (source == null || source is string || source is Delegate || source is MemberInfo || source.GetType().IsValueType) return source;
            if (copies.TryGetValue(source, out var done)) return done;
            var type = source.GetType();
            if (source is Array array)
            {
                var arrayCopy = (Array)array.Clone();
                copies[source] = arrayCopy;
                if (!type.GetElementType().IsValueType)
                    for (int i = 0; i < array.Length; i++) arrayCopy.SetValue(Copy(array.GetValue(i), copies), i);
                return arrayCopy;
            }
            var copy = RuntimeHelpers.GetUninitializedObject(type);
            copies[source] = copy;
            for (var t = type; t != null; t = t.BaseType)
                foreach (var field in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    field.SetValue(copy, Copy(field.GetValue(source), copies));
            return copy;
        }
    }

    /// <summary>Reads the OCR results that a medium's export file holds (plain JSON).</summary>
    public static class Crypto
    {
        public static List<OcrResult> DeserializeOcrResults(string path) => JsonSerializer.Deserialize<List<OcrResult>>(File.ReadAllText(path));
    }

    /// <summary>Wildcard comparison: '*' is any run of characters, '?' one character.</summary>
    public static class WildcardMatch
    {
        public static bool EqualsWildcard(string text, string pattern, bool ignoreCase)
        {
            if (text == null || pattern == null) return false;
            var regex = "^" + Regex.Escape(pattern).Replace(@"\*", ".*").Replace(@"\?", ".") + "$";
            return Regex.IsMatch(text, regex, RegexOptions.Singleline | (ignoreCase ? RegexOptions.IgnoreCase | RegexOptions.CultureInvariant : RegexOptions.None));
        }
    }
}
