/*
 * Extension methods that read one value from an Item's Properties dictionary. The lookup key is
 * the name of a GalaxyItemPropertiesKeys member. Every overload falls back when the item is null
 * or the key is absent: to null, to a default number as text, to a default string, or to the
 * enum's default value. The generic overload also falls back when the stored text does not parse.
 */
using TORDABEX.Galaxy.Common.Definitions;
using System;
using System.IO.Ports;
using VideoOS.Platform;

namespace TORDABEX.Galaxy.Common.Configurations
{
    public static class ConfigurationExtensions
    {
        public static string GetProperty(this Item item, GalaxyItemPropertiesKeys key)
        {
            if (item == null)
            {
                return null;
            }

            // key.ToString() yields the enum member's name, and that name is the dictionary key
            // that is looked up.
            if (item.Properties.ContainsKey(key.ToString()))
            {
                return item.Properties[key.ToString()];
            }

            return null;
        }

        /// <summary>
        /// The int default comes back as its decimal text, e.g. 5 gives "5", so callers still parse
        /// the result themselves.
        /// </summary>
        public static string GetProperty(this Item item, GalaxyItemPropertiesKeys key, int defaultValue)
        {
            if (item == null)
            {
                return defaultValue.ToString();
            }

            if (item.Properties.ContainsKey(key.ToString()))
            {
                return item.Properties[key.ToString()];
            }

            return defaultValue.ToString();
        }

        public static string GetProperty(this Item item, GalaxyItemPropertiesKeys key, string defaultValue)
        {
            if (item == null)
            {
                return defaultValue;
            }

            if (item.Properties.ContainsKey(key.ToString()))
            {
                return item.Properties[key.ToString()];
            }

            return defaultValue;
        }

        public static TEnum GetProperty<TEnum>(this Item item, GalaxyItemPropertiesKeys key)
            where TEnum : struct
        {
            if (item == null)
            {
                return default(TEnum);
            }

            if (item.Properties.ContainsKey(key.ToString()))
            {
                // Enum.TryParse accepts member names or numeric text. A failed parse and a missing
                // key both yield default(TEnum), the enum's zero value, so callers cannot tell the
                // two apart.
                if (Enum.TryParse(item.Properties[key.ToString()], out TEnum value))
                {
                    return value;
                }

                return default(TEnum);
            }

            return default(TEnum);
        }
    }
}
