/*
 * Turns values that may be null, DBNull.Value or of the wrong type into typed values with a
 * caller-supplied fallback. The overload is chosen by the static type of initVal. Each one returns
 * initVal for null or DBNull. Otherwise it converts with the matching Convert method and returns
 * initVal again if that conversion throws. The methods are static and share no state, so they can
 * be called in any order.
 */
using System;
using System.Runtime.InteropServices.ComTypes;

namespace Elneto
{
    public class COMSupport
    {
        // Set up static method utilities
        public static object CheckForNull(object obj, object initVal)
        {
            // No conversion happens here: any value that is not null and not DBNull comes back as
            // the same object. DBNull.Value is compared by reference, which works because DBNull
            // has a single instance.
            if (obj == null || obj == DBNull.Value)
                return initVal;
            else
                return (obj);
        }
        /// <summary>
        /// Convert.ToChar accepts a one-character string or an integer in char range. "AB" raises
        /// FormatException and 70000 raises OverflowException, and both fall back to initVal.
        /// </summary>
        public static Char CheckForNull(object obj, Char initVal)
        {
            if (obj == null || obj == DBNull.Value)
                return initVal;
            else
            {
                try
                {
                    return Convert.ToChar(obj);
                }
                catch
                {
                    // Every exception is swallowed here, as in each overload below, so a malformed
                    // value looks the same to the caller as a missing one.
                    return initVal;
                }
            }
        }
        /// <summary>
        /// For example, CheckForNull(300, (byte)0) returns 0, because Convert.ToByte(300) overflows
        /// the 0–255 range and the catch supplies initVal.
        /// </summary>
        public static Byte CheckForNull(object obj, Byte initVal)
        {
            if (obj == null || obj == DBNull.Value)
                return initVal;
            else
            {
                try
                {
                    return Convert.ToByte(obj);
                }
                catch
                {
                    return initVal;
                }
            }
        }
        public static SByte CheckForNull(object obj, SByte initVal)
        {
            if (obj == null || obj == DBNull.Value)
                return initVal;
            else
            {
                try
                {
                    return Convert.ToSByte(obj);
                }
                catch
                {
                    return initVal;
                }
            }
        }
        /// <summary>
        /// Convert.ToBoolean treats any nonzero number as true, but it only parses the strings
        /// "True" and "False", ignoring case. "1" or "yes" throws FormatException and yields
        /// initVal.
        /// </summary>
        public static bool CheckForNull(object obj, bool initVal)
        {
            if (obj == null || obj == DBNull.Value)
                return initVal;
            else
            {
                try
                {
                    return Convert.ToBoolean(obj);
                }
                catch
                {
                    return initVal;
                }
            }
        }
        public static UInt16 CheckForNull(object obj, UInt16 initVal)
        {
            if (obj == null || obj == DBNull.Value)
                return initVal;
            else
            {
                try
                {
                    return Convert.ToUInt16(obj);
                }
                catch
                {
                    return initVal;
                }
            }
        }
        public static UInt32 CheckForNull(object obj, UInt32 initVal)
        {
            if (obj == null || obj == DBNull.Value)
                return initVal;
            else
            {
                try
                {
                    return Convert.ToUInt32(obj);
                }
                catch
                {
                    return initVal;
                }
            }
        }
        public static UInt64 CheckForNull(object obj, UInt64 initVal)
        {
            if (obj == null || obj == DBNull.Value)
                return initVal;
            else
            {
                try
                {
                    return Convert.ToUInt64(obj);
                }
                catch
                {
                    return initVal;
                }
            }
        }
        public static Int16 CheckForNull(object obj, Int16 initVal)
        {
            if (obj == null || obj == DBNull.Value)
                return initVal;
            else
            {
                try
                {
                    return Convert.ToInt16(obj);
                }
                catch
                {
                    return initVal;
                }
            }
        }
        /// <summary>
        /// A plain integer literal such as 0 binds to this overload. Floating inputs round to the
        /// nearest even number, so 2.5 gives 2 and 3.5 gives 4. A string like "2.5" fails to parse
        /// and returns initVal.
        /// </summary>
        public static Int32 CheckForNull(object obj, Int32 initVal)
        {
            if (obj == null || obj == DBNull.Value)
                return initVal;
            else
            {
                try
                {
                    return Convert.ToInt32(obj);
                }
                catch
                {
                    return initVal;
                }
            }
        }
        public static Int64 CheckForNull(object obj, Int64 initVal)
        {
            if (obj == null || obj == DBNull.Value)
                return initVal;
            else
            {
                try
                {
                    return Convert.ToInt64(obj);
                }
                catch
                {
                    return initVal;
                }
            }
        }
        public static float CheckForNull(object obj,float initVal) 
        {
            if (obj == null || obj == DBNull.Value)
                return initVal;
            else
            {
                try
                {
                    return Convert.ToSingle(obj);
                }
                catch
                {
                    return initVal;
                }
            }
        }
        /// <summary>
        /// Strings are parsed with the current culture, so "1,5" may convert on one machine and
        /// fall back to initVal on another.
        /// </summary>
        public static double CheckForNull(object obj,double initVal)
        {
            if (obj == null || obj == DBNull.Value)
                return initVal;
            else
            {
                try
                {
                    return Convert.ToDouble(obj);
                }
                catch
                {
                    return initVal;
                }
            }
        }
        public static decimal CheckForNull(object obj, decimal initVal)
        {
            if (obj == null || obj == DBNull.Value)
                return initVal;
            else
            {
                try
                {
                    return Convert.ToDecimal(obj);
                }
                catch
                {
                    return initVal;
                }
            }
        }
        /// <summary>
        /// Passing null as initVal selects this overload over the object one, because string is the
        /// more specific type. Non-null input is formatted by its own ToString, so numbers and
        /// dates follow the current culture.
        /// </summary>
        public static string CheckForNull(object obj, string initVal)
        {
            if (obj == null || obj == DBNull.Value)
                return initVal;
            else
            {
                try
                {
                    return obj.ToString();
                }
                catch
                {
                    return initVal;
                }
            }
        }
        /// <summary>
        /// String input is parsed with the current culture. A string that does not parse, or a
        /// non-date type such as an integer, throws and returns initVal.
        /// </summary>
        public static DateTime CheckForNull(object obj, DateTime initVal)
        {
            if (obj == null || obj == DBNull.Value)
                return initVal;
            else
            {
                try
                {
                    return Convert.ToDateTime(obj);
                }
                catch
                {
                    return initVal;
                }
            }
        }
    }
}
