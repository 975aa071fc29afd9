using System;
using System.ComponentModel;
using System.Reflection;

namespace SecsGem.Core.Utility
{
    public static class EnumUtil
    {
        /// <summary>
        /// The Description attribute of the value's member, else the value's name or number.
        /// </summary>
        public static string GetEnumDescription(Enum value)
        {
            FieldInfo field = value.GetType().GetField(value.ToString());
            return field?.GetCustomAttribute<DescriptionAttribute>()?.Description ?? value.ToString();
        }
    }
}
