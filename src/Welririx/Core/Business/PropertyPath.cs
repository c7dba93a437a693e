using System;
using System.Globalization;
using System.Reflection;

namespace Welririx.Core.Business
{
    /// <summary>
    /// Reads and writes a component's value by a bind's property path: "ServiceRequest.RequestType.RequestType"
    /// is the RequestType of the component's RequestType (the first step names the component). A path
    /// through a property the component lacks reads null and writes nothing.
    /// </summary>
    internal static class PropertyPath
    {
        private static object Owner(object component, string bind, out PropertyInfo property)
        {
            string[] steps = bind.Split('.');
            object owner = component;
            property = null;
            for (int i = 1; i < steps.Length - 1 && owner != null; i++)
            {
                bool found;
                owner = BusinessComponent.PropertyValue(owner, steps[i], out found);
            }
            if (owner != null)
                property = owner.GetType().GetProperty(steps[steps.Length - 1]);
            return owner;
        }

        public static object Get(object component, string bind)
        {
            PropertyInfo property;
            object owner = Owner(component, bind, out property);
            return property != null ? property.GetValue(owner) : null;
        }

        /// <summary>Sets the value, converted to the property's type; an empty text leaves a non-text property as it is.</summary>
        public static void Set(object component, string bind, object value)
        {
            PropertyInfo property;
            object owner = Owner(component, bind, out property);
            if (property == null || !property.CanWrite)
                return;
            Type type = Nullable.GetUnderlyingType(property.PropertyType) ?? property.PropertyType;
            if (type == typeof(string))
                property.SetValue(owner, Converter.CastToString(value));
            else if (type == typeof(decimal) && value is string && ((string)value).Length > 0)
                property.SetValue(owner, decimal.Parse(((string)value).Replace("$", ""), NumberStyles.Number, CultureInfo.InvariantCulture));
            else if (!"".Equals(value))
                property.SetValue(owner, Convert.ChangeType(value, type, CultureInfo.CurrentCulture));
        }
    }
}
