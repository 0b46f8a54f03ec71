using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;

namespace FightDiabetes.Utility
{
    public static class MyExtensions
    {
        /// <summary>
        /// Splits a '^'-delimited database value. For example, " a ^b\r\n" gives ["a", "b"].
        /// DBNull, null and "" give an empty list.
        /// </summary>
        public static List<string> GetList(this Object value)
        {
            if (value != DBNull.Value && value != null)
            {
                string val = Convert.ToString(value);
                if (string.IsNullOrEmpty(val)) return new List<string>();

                return val.Split('^').Select(s =>
                {
                    // Only the full Environment.NewLine sequence is removed, so a lone '\n' inside
                    // a part is kept.
                    return s.Trim().Replace(Environment.NewLine, string.Empty);
                }).ToList<string>();
            }

            return new List<string>();
        }


        /// <summary>
        /// GetValue
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="value"></param>
        /// <param name="defaultValue"></param>
        /// <returns></returns>
        public static T GetValue<T>(this Object value, T defaultValue = default(T))
        {
            // DBNull and null map to the caller's default, but other values go through ChangeType
            // and throw if they can't convert.
            if (value == DBNull.Value || value == null) return defaultValue;

            if (value.GetType().Equals(typeof(string)))
            {
                // A string is trimmed and stripped of newlines first, so " 42\r\n" converts to 42
                // for an int.
                return (T)Convert.ChangeType(((string)value).Trim().Replace(Environment.NewLine, string.Empty), typeof(T));
            }
            else
            {
                return (T)Convert.ChangeType(value, typeof(T));
            }
        }
    }
}
