// Stand-in for Nancy's DynamicDictionaryValue (the Nancy package is served by no registry): one
// value read from a DynamicDictionary; a cast converts it, and a cast of a missing value to a
// non-nullable type fails.
using System;
using System.Dynamic;
using System.Globalization;

namespace Nancy
{
    public class DynamicDictionaryValue : DynamicObject
    {
        public DynamicDictionaryValue(object value)
        {
            Value = value;
        }

        public object Value { get; }

        public bool HasValue => Value != null;

        public override bool TryConvert(ConvertBinder binder, out object result)
        {
            var type = Nullable.GetUnderlyingType(binder.Type) ?? binder.Type;
            if (Value == null)
            {
                result = null;
                return !binder.Type.IsValueType || type != binder.Type;
            }

            result = type.IsInstanceOfType(Value) ? Value : Convert.ChangeType(Value, type, CultureInfo.InvariantCulture);
            return true;
        }

        public override string ToString()
        {
            return Value?.ToString() ?? string.Empty;
        }
    }
}
