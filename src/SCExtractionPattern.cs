/*
 * Wraps a host IExtractionPattern so scripts can read and tune an existing search pattern: its
 * text, case, space and character handling, whole-word flag, weight, substitutions and dictionary
 * id. Every property reads or writes the host pattern directly, so changes land on the object the
 * host holds.
 */
using CECommon.Interfaces;
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace RenroRex
{
    public class SCExtractionPattern
    {
        internal IExtractionPattern Pattern;

        /// <summary>
        /// Scripts cannot create patterns with new. This constructor always throws
        /// NotImplementedException, so instances come only from wrapping a host object.
        /// </summary>
        public SCExtractionPattern()
        {
            throw new NotImplementedException("New extraction patterns cannot be created. Use Batch.GenerateExtractionPattern() instead");
        }
        public SCExtractionPattern(object o)
        {
            // If o is not an IExtractionPattern, Pattern ends up null and each property then
            // throws NullReferenceException.
            Pattern = o as IExtractionPattern;
        }

        public string Description
        {
            get
            {
                return Pattern.Description;
            }
            set
            {
                Pattern.Description = value;
            }
        }
        public bool Enabled
        {
            get
            {
                return Pattern.Enabled;
            }
            set
            {
                Pattern.Enabled = value;
            }
        }
        public bool IgnoreCase
        {
            get
            {
                return Pattern.IgnoreCase;
            }
            set
            {
                Pattern.IgnoreCase = value;
            }
        }
        public string IgnoreChars
        {
            get
            {
                return Pattern.IgnoreChars;
            }
            set
            {
                Pattern.IgnoreChars = value;
            }
        }
        public bool IgnoreSpaces
        {
            get
            {
                return Pattern.IgnoreSpaces;
            }
            set
            {
                Pattern.IgnoreSpaces = value;
            }
        }
        public string SearchPattern
        {
            get
            {
                return Pattern.SearchPattern;
            }
            set
            {
                Pattern.SearchPattern = value;
            }
        }
        public bool WholeWord
        {
            get
            {
                return Pattern.WholeWord;
            }
            set
            {
                Pattern.WholeWord = value;
            }
        }
        /// <summary>
        /// Weight is an int passed through without any range check in this wrapper.
        /// </summary>
        public int Weight
        {
            get
            {
                return Pattern.Weight;
            }
            set
            {
                Pattern.Weight = value;
            }
        }
        public List<KeyValuePair<string, string>> Substitutions
        {
            get
            {
                // The wrapper returns whatever list the host property gives and copies nothing
                // itself; assigning hands the new list to the host property.
                return Pattern.Substitutions;
            }
            set
            {
                Pattern.Substitutions = value;
            }
        }
        public Guid DictionaryId
        {
            get
            {
                return Pattern.DictionaryId;
            }
            set
            {
                Pattern.DictionaryId = value;
            }
        }
    }
}
