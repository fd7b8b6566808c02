using System;
using System.Linq;
using CECommon;
using CECommon.Interfaces;
using CECommon.Structures;

namespace RenroRex
{
    public class SCLocatorZone : SCLocator
    {
        /// <summary>
        /// The lookup ignores case and uses invariant culture, and the first match wins if names
        /// differ only by case.
        /// </summary>
        public SCLocatorZoneField GetFieldByName(string fieldName)
        {
            var result = (Locator as IZoneLocator).Fields.FirstOrDefault(p => p.Name.Equals(fieldName, StringComparison.InvariantCultureIgnoreCase));
            if (result == null)
            {
                // Throws rather than returning null, so scripts find typos at once.
                throw new ScriptException($"Field '{fieldName}' does not exist in zone locator '{Name}'");
            }
            return new SCLocatorZoneField() {Field = result};
        }
    }

    public class SCLocatorZoneField
    {
        internal IZoneLocatorItem Field;

        /// <summary>
        /// The region parameters for the specific zone 
        /// </summary>
        public SCRegion Region => new() { Region = Field.Region };

        /// <summary>
        /// The name of the zone locator field
        /// </summary>
        public string Name => Field.Name;
    }

    /// <summary>
    /// Setters write straight into the shared Region, so changes affect the live locator
    /// configuration.
    /// </summary>
    public class SCRegion
    {
        internal Region Region;

        /// <summary>
        /// The area separated by commas to be used for OCR
        /// </summary>
        public string SearchablePages { 
            get =>Region.SearchablePages;
            set => Region.SearchablePages = value;
        }

        /// <summary>
        /// The horizontal distance from the left edge of the source document to the left edge of the zone
        /// </summary>
        public double LocX
        {
            get => Region.LocX;
            set
            {
                Region.LocX = value;
            }
        }

        /// <summary>
        /// The vertical distance from the top edge of the source document to the top edge of the zone
        /// </summary>
        public double LocY
        {
            get => Region.LocY; 
            set => Region.LocY = value;

        }

        /// <summary>
        /// The horizontal distance between the left edge of the zone and the right edge of the zone
        /// </summary>
        public double Width
        {
            get => Region.Width;
            set => Region.Width = value;
        }

        /// <summary>
        /// The vertical distance between the top edge of the zone and the bottom edge of the zone
        /// </summary>
        public double Height
        {
            get => Region.Height;
            set => Region.Height = value;
        }
    }
}
