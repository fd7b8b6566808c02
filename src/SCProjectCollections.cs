/*
 * Lets scripts look up project-level locators, databases, validation rules and field formatters
 * through static events that the host subscribes to as providers. Each lookup method first checks
 * whether its event has a handler. With none it returns null; otherwise it calls the handler and
 * wraps each host object in the matching SC type. By-name lookups throw ScriptException when the
 * handler finds nothing, so a null result means only that no provider is attached. The events are
 * static and shared by every caller in the process, so lookups made before a handler is attached
 * return null.
 */
using CECommon;
using CECommon.Interfaces;
using System;
using System.Collections.Generic;

namespace RenroRex
{
    public class SCProjectCollections
    {
        /// <summary>
        /// These are Func-typed events: if several handlers are attached, invoking the event runs
        /// them all and returns only the last handler's result.
        /// </summary>
        public static event Func<List<ILocator>> GetLocatorCollection;
        public static event Func<string, ILocator> GetLocaterByNameEvent;

        public static event Func<List<IDatabase>> GetDatabaseCollection;
        public static event Func<string, IDatabase> GetDatabaseByNameEvent;

        public static event Func<List<IValidationRule>> GetValidationRuleCollection;
        public static event Func<string, IValidationRule> GetValidationRuleByNameEvent;

        public static event Func<List<IFieldFormatter>> GetFormatterCollection;
        public static event Func<string, IFieldFormatter> GetFormatterByNameEvent;

        #region IDatabaseCollection Members
        public static SCDatabase GetDatabaseByName(string name)
        {
            if (GetDatabaseByNameEvent != null)
            {
                // The name is passed to the provider as given; whether matching ignores case is up
                // to the handler.
                IDatabase database = GetDatabaseByNameEvent(name);
                if (database != null)
                    return new SCDatabase() { Database = database };

                // Reached only when a provider is attached but returns null for the name.
                throw new ScriptException($"A database with name '{name}' does not exist!");
            }
            return null;
        }

        /// <summary>
        /// Returns null when no provider is attached, or an empty list when the provider has no
        /// locators. A new wrapper is created on every call, so wrappers from separate calls are
        /// different instances over the same host objects.
        /// </summary>
        public static List<SCLocator> GetLocatorsCollection()
        {
            if (GetLocatorCollection != null)
            {
                List<SCLocator> result = new List<SCLocator>();
                var locators = GetLocatorCollection();
                foreach (ILocator locator in locators)
                {
                    // Zone locators get the SCLocatorZone wrapper so zone-specific members are
                    // available; every other locator type gets a plain SCLocator.
                    result.Add(locator is IZoneLocator ? new SCLocatorZone() { Locator = locator } : new SCLocator() { Locator = locator });
                }
                return result;
            }
            return null;
        }

        public static SCLocator GetLocatorByName(string name)
        {
            if (GetLocaterByNameEvent != null)
            {
                ILocator locator = GetLocaterByNameEvent(name);
                // A zone locator found by name is returned as an SCLocatorZone typed as SCLocator,
                // so callers cast to reach the zone members.
                if (locator != null)
                    return locator is IZoneLocator ? new SCLocatorZone() { Locator = locator } : new SCLocator() { Locator = locator };

                throw new ScriptException($"A locator with name '{name}' does not exist!");
            }
            return null;
        }

        public static SCLocatorFunctionFile GetLocatorFunctionFileByName(string name)
        {
            if (GetLocaterByNameEvent != null)
            {
                // The cast runs after the lookup, so a name that exists but belongs to a
                // non-function-file locator gets the same "does not exist" ScriptException as an
                // unknown name.
                var locator = GetLocaterByNameEvent(name) as IFunctionFileLocator;
                if (locator != null)
                    return new SCLocatorFunctionFile() { Locator = locator };

                throw new ScriptException($"A functionfile locator with name '{name}' does not exist!");
            }
            return null;
        }

        public static SCLocatorFormat GetLocatorFormatByName(string name)
        {
            if (GetLocaterByNameEvent != null)
            {
                var locator = GetLocaterByNameEvent(name);
                // Unlike the function-file lookup, any locator type found by name is wrapped as
                // SCLocatorFormat without a type check.
                if (locator != null)
                    return new SCLocatorFormat() { Locator = locator };

                throw new ScriptException($"A format locator with name '{name}' does not exist!");
            }
            return null;
        }

        public static List<SCFormatter> GetFormattersCollection()
        {
            if (GetFormatterCollection != null)
            {
                List<SCFormatter> result = new List<SCFormatter>();
                // The provider is invoked on each call, so the list reflects the formatters
                // present at that moment.
                var formatters = GetFormatterCollection();
                foreach (IFieldFormatter formatter in formatters)
                {
                    result.Add(new SCFormatter() { Formatter = formatter });
                }
                return result;
            }
            return null;
        }

        public static SCFormatter GetFormatterByName(string name)
        {
            if (GetFormatterByNameEvent != null)
            {
                IFieldFormatter formatter = GetFormatterByNameEvent(name);
                if (formatter != null)
                    return new SCFormatter() { Formatter = formatter };

                // Returns a new SCFormatter per call, so two lookups of the same name give
                // different wrappers over one host formatter.
                throw new ScriptException($"A field formatter with name '{name}' does not exist!");
            }
            return null;
        }

        public static List<SCValidationRule> GetValidationRulesCollection()
        {
            if (GetValidationRuleCollection != null)
            {
                List<SCValidationRule> result = new List<SCValidationRule>();
                var rules = GetValidationRuleCollection();
                // Wrappers keep the order the provider returns; an empty provider list gives an
                // empty result, not null.
                foreach (IValidationRule rule in rules)
                {
                    result.Add(new SCValidationRule() { ValidationRule = rule });
                }
                return result;
            }
            return null;
        }

        public static SCValidationRule GetValidationRuleByName(string name)
        {
            if (GetValidationRuleByNameEvent != null)
            {
                IValidationRule rule = GetValidationRuleByNameEvent(name);
                if (rule != null)
                    return new SCValidationRule() { ValidationRule = rule };

                throw new ScriptException($"A validation rule with name '{name}' does not exist!");
            }
            return null;
        }

        public static List<SCDatabase> GetDatabasesCollection()
        {
            if (GetDatabaseCollection != null)
            {
                var databases = GetDatabaseCollection();
                List<SCDatabase> result = new List<SCDatabase>();
                foreach (IDatabase database in databases)
                {
                    result.Add(new SCDatabase() { Database = database });
                }
                return result;
            }
            return null;
        }


        #endregion

    }
}
