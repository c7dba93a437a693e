using System;
using System.Globalization;
using System.Reflection;

namespace Welririx.Core.Business
{
    /// <summary>
    /// Reads and writes a component's value by a bind's property path: "ServiceRequest.RequestType.RequestType"
    /// is the RequestType of the component's RequestType (the first step names the component).
    /// </summary>
    internal static class PropertyPath
    {
        private static object Owner(object component, string bind, out PropertyInfo property)
        {
            string[] steps = bind.Split('.');
            object owner = component;
            for (int i = 1; i < steps.Length - 1; i++)
                owner = owner.GetType().GetProperty(steps[i]).GetValue(owner);
            property = owner.GetType().GetProperty(steps[steps.Length - 1]);
            return owner;
        }

        public static object Get(object component, string bind)
        {
            PropertyInfo property;
            object owner = Owner(component, bind, out property);
            return property.GetValue(owner);
        }

        /// <summary>Sets the value, converted to the property's type; an empty text leaves a non-text property as it is.</summary>
        public static void Set(object component, string bind, object value)
        {
            PropertyInfo property;
            object owner = Owner(component, bind, out property);
            Type type = Nullable.GetUnderlyingType(property.PropertyType) ?? property.PropertyType;
            if (type == typeof(string))
                property.SetValue(owner, Converter.CastToString(value));
            else if (!"".Equals(value))
                property.SetValue(owner, Convert.ChangeType(value, type, CultureInfo.CurrentCulture));
        }
    }
}
