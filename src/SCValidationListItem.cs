/*
 * Wraps a ValidationListItem in an object-typed field, built from an existing object or from a
 * value with an optional display value; both properties read and write through to it.
 */
using CECommon.Structures;

namespace RenroRex
{
    public class SCValidationListItem
    {

        //Constructor
        public SCValidationListItem(object item)
        {
            // The as cast leaves Item null when the argument is not a ValidationListItem, and the
            // properties below then throw NullReferenceException.
            this.Item = item as ValidationListItem;
        }

        public SCValidationListItem(string value)
        {
            this.Item = new ValidationListItem(value);
        }

        public SCValidationListItem(string displayValue, string value)
        {
            this.Item = new ValidationListItem(displayValue, value);
        }


        public object Item;

        public string DisplayValue { get => (this.Item as ValidationListItem).DisplayValue; set => (this.Item as ValidationListItem).DisplayValue = value; }
        public string Value { get => (this.Item as ValidationListItem).Value; set => (this.Item as ValidationListItem).Value = value; }
    }
}
