using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using CECommon;
using CECommon.Structures;

namespace RenroRex
{
    /// <summary>
    /// A column header for a lookup dialog grid
    /// </summary>
    public class SCGridHeader
    {
        /// <summary>
        /// Create a grid header
        /// </summary>
        /// <param name="bindingName">The name of the binding this column will be bound to</param>
        /// <param name="label">The header of the column to be displayed</param>
        public SCGridHeader(string bindingName, string label)
        {
            Label = label;
            BindingName = bindingName;
            IsVisible = true;
        }

        /// <summary>
        /// Create a grid header that assumes the binding name and the label are the same
        /// </summary>
        /// <param name="bindingName"></param>
        public SCGridHeader(string bindingName)
        {
            Label = bindingName;
            BindingName = bindingName;
            IsVisible = true;
        }

        /// <summary>
        /// The value displayed in the header of the col
        /// </summary>
        public string Label { get; set; }

        /// <summary>
        /// The name of the binding this column will be bound to
        /// </summary>
        public string BindingName { get; set; }

        /// <summary>
        /// Whether the column is visible or not
        /// </summary>
        public bool IsVisible { get; set; }

        /// <summary>
        /// The search pre-filled for this column, only used for the web lookup dialog
        /// </summary>
        public string SearchValue { get; set; }
    }

    /// <summary>
    /// Base lookup dialog
    /// </summary>
    public abstract class SCLookupDialog
    {
        /// <summary>
        /// Parameterless form, used when there is no document or name. ShowDialogWeb throws with
        /// this form.
        /// </summary>
        public SCLookupDialog()
        {
            ColumnHeaders = new List<SCGridHeader>();
            InitialValues = new Dictionary<string, string>();
            // Defaults to 100 results. It is kept the same as the other constructor.
            MaxResults = 100;
        }

        public SCLookupDialog(SCDocument document, string name, ValidationScriptBase parent)
        {
            ColumnHeaders = new List<SCGridHeader>();
            InitialValues = new Dictionary<string, string>();
            MaxResults = 100;
            Script = parent;
            Document = document;
            Name = name;
        }

        /// <summary>
        /// Executed a dialog by using the available configured dialogs in the script engine, used for starting a baseless dialog from SCLookup for testing purposes
        /// This usually shouldn't be used in normal scripts outside of testing
        /// </summary>
        /// <param name="searches">Any deafult searches to send tot he dialog </param>
        /// <returns>The result of the search</returns>
        public abstract List<SCResultRow> ExecuteLookup(Dictionary<string, string> searches);

        /// <summary>
        /// The max amount of results to show in the lookup, the default is 100
        /// </summary>
        public int MaxResults { get; set; }

        /// <summary>
        /// The dialog name as set by the in the dialog editor, can be blank for dialog types that do not require configuration
        /// </summary>
        public string Name { get; private set; }

        /// <summary>
        /// When true, the lookup gives results as the user types instead of requiring the search button to be pressed. Only works for single line searches
        /// </summary>
        public bool InstantSearch { get; set; }

        /// <summary>
        /// The title to use for the dialog, if blank, the name will be used
        /// </summary>
        public string DialogTitle { get; set; }

        /// <summary>
        /// When true upon searching the system will append a wildcard to force an LIKE search
        /// </summary>
        public bool RequireWildCard { get; set; }

        /// <summary>
        /// A collection of the search columns and result columns
        /// </summary>
        public List<SCGridHeader> ColumnHeaders { get; set; }

        /// <summary>
        /// A collection of initial values for each binding name to start off with in the dialog (only works with dialog of type custom or alternativedatabase with a seachbuilder query)
        /// </summary>
        public Dictionary<string, string> InitialValues { get; set; }

        /// <summary>
        /// Display the web dialog. This should be called within the PostDataExtraction function as that is the only safe location to perform UI manipulations
        /// </summary>
        public void ShowDialog()
        {
            // Only the web host shows anything. On other hosts this call does nothing.
            if (Global.ExecutingAssembly == ExecutingAssembly.Web)
            {
                ShowDialogWeb();
            }
        }

        /// <summary>
        /// A baing in which to save the last used location of the dialog to be used in subsequant dialogss
        /// </summary>
        public static StringCollection DialogLocations { get; set; }

        /// <summary>
        /// The top of the dialog starting point, if -1 it will try to center it over the main view
        /// </summary>
        public int Top { get; set; } = -1;

        /// <summary>
        /// The left of the dialog starting point, if -1 it will try to center it over the main view
        /// </summary>
        public int Left { get; set; } = -1;

        /// <summary>
        /// The width of the dialog. Set to -1 for default width
        /// </summary>
        public int Width { get; set; } = -1;

        /// <summary>
        /// The height of the dialog, Set to -1 for default height
        /// </summary>
        public int Height { get; set; } = -1;

        /// <summary>
        /// Indicates that the dialog should be shown on the web view, don't call this directly use ShowDialog() instead
        /// </summary>
        /// <returns>The result of the dialog</returns>
        protected virtual SCLookupResult ShowDialogWeb()
        {
            // Name must be non-blank and Document must be set, which only the three-argument
            // constructor provides.
            if (Document == null || string.IsNullOrWhiteSpace(Name))
            {
                throw new ScriptException("Document or dialog name not set, please use the correct constructor for this dialog");
            }

            // Showing here only records the dialog on the document for the web view to pick up.
            // The returned result is always null.
            Document.ActiveDialog = this;

            return null;
        }

        /// <summary>
        /// The Validation Script executing this dialog
        /// </summary>
        protected ValidationScriptBase Script { get; set; }

        /// <summary>
        /// The current document  oBJECT
        /// </summary>
        protected SCDocument Document { get; set; }

        /// <summary>
        /// Returns the whole split entry, with the name at index 0, or null when none matches. A
        /// null name matches an entry with an empty name.
        /// </summary>
        protected string[] GetLocationByName(string dialogName)
        {
            if (DialogLocations != null)
            {
                foreach (string dlocation in DialogLocations)
                {
                    string[] parts = dlocation.Split(';');
                    if (parts[0].Equals(dialogName ?? ""))
                    {
                        return parts;
                    }
                }
            }

            return null;
        }

        protected void AddLocationByName(string dialogName, string locationString)
        {
            // Rebuilds the collection without any entry of the same name and then appends the new
            // one, so each name keeps at most one entry, the latest. The incoming string is
            // assumed to start with the name and a semicolon.
            StringCollection newLocations = new StringCollection();
            if (DialogLocations != null)
            {
                foreach (string dlocation in DialogLocations)
                {
                    string oname = dlocation.Split(';')[0];
                    if (!oname.Equals(dialogName ?? ""))
                    {
                        newLocations.Add(dlocation);
                    }
                }
            }

            newLocations.Add(locationString);
            DialogLocations = newLocations;
        }
    }

    /// <summary>
    /// A simple dialog for providing lookups to a user based on alternative database searches :)
    /// </summary>
    public class SCLookupDialogAlternatives : SCLookupDialog
    {
        public SCLookupDialogAlternatives(SCDocument document, string name, ValidationScriptBase parent) : base(document, name, parent)
        {
        }

        public override List<SCResultRow> ExecuteLookup(Dictionary<string, string> searches)
        {
            throw new NotSupportedException();
        }
    }

    /// <summary>
    /// A simple custom dialog for specifying different lookup actions
    /// </summary>
    public class SCLookupDialogCustom : SCLookupDialog
    {
        public SCLookupDialogCustom(SCDocument document, string name, ValidationScriptBase parent) : base(document, name, parent)
        {
        }
        /// <summary>
        /// If your lookup dialog type is Custom this action will get executed when the searchbutton is clicked. 
        /// This Action gets executed with a dictionary containing the names and values from the dialog with the names being the bindingNames
        /// This action should return a list of resultrows / SCResultRow dictionary to be returned out to the outer dynamic field
        /// This action gets called only after all bindings are resolved
        /// This action is not called if you are using the SCLookup method
        /// </summary>
        public Func<Dictionary<string, string>, List<SCResultRow>> CustomAction { get; set; }

        public override List<SCResultRow> ExecuteLookup(Dictionary<string, string> searches)
        {
            throw new NotSupportedException();
        }
    }
}
