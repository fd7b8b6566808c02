using System.Collections.Generic;
using System.Linq;
using System.Text.Json;
using System.Text.Json.Serialization;
using CECommon.Interfaces;
using CECommon.Structures;

namespace RenroRex
{
    /// <summary>
    /// Pattern-based locator. The members below change the live pattern list of the wrapped
    /// locator.
    /// </summary>
    public class SCLocatorFormat : SCLocator
    {
        /// <summary>
        /// The snippet regex patterns used by this locator
        /// </summary>
        public IReadOnlyCollection<SCExtractionPattern> Patterns => Locator.Patterns.Select(p => new SCExtractionPattern(p)).ToList().AsReadOnly();

        /// <summary>
        /// Add a new pattern to be used by the locator in Execute. Only use for Locators that use patterns
        /// </summary>
        /// <param name="pattern">The pattern to add</param>
        public void AddPattern(SCExtractionPattern pattern)
        {
            Locator.Patterns.Add(pattern.Pattern);
        }

        /// <summary>
        /// Insert a new pattern to be used by the locator in Execute. Only use for Locators that use patterns
        /// </summary>
        /// <param name="pattern">The pattern to insert</param>
        /// <param name="index">The index to put it in</param>
        public void InsertPattern(SCExtractionPattern pattern, int index)
        {
            // Uses List semantics. Index may equal Count to append, and anything outside 0..Count
            // throws ArgumentOutOfRangeException.
            Locator.Patterns.Insert(index, pattern.Pattern);
        }

        /// <summary>
        /// Remove a pattern by index to be used by the locator in Execute. Only use for Locators that use patterns
        /// </summary>
        /// <param name="index">The index to remove</param>
        public void RemovePattern(int index)
        {
            // Removing shifts every later pattern down by one, so removing several by index should
            // go from highest to lowest.
            Locator.Patterns.RemoveAt(index);
        }

        /// <summary>
        /// Clear the existing list of patterns
        /// </summary>
        public void ClearPatterns()
        {
            Locator.Patterns.Clear();
        }
    }
}
