using System;

namespace MiviVik
{
    /// <summary>
    /// Converts the values that pages, sessions, settings and data rows hand over. Null, DBNull and
    /// blank text give the type's default (false, 0, DateTime.MinValue, Guid.Empty); text that is
    /// not a value of the type throws, so callers such as Helper.ValidateHour can reject it.
    /// </summary>
    public static class GenericConversion
    {
        private static bool IsBlank(object value)
        {
            return value == null || value == DBNull.Value || value.ToString().Trim() == string.Empty;
        }

        /// <summary>
        /// Numbers are true when not zero, as ExecuteNonQuery's count is; text may also be "1" or "0".
        /// </summary>
        public static bool ConvertToBoolean(object value)
        {
            if (IsBlank(value))
            {
                return false;
            }
            if (value is string)
            {
                string text = value.ToString().Trim();
                if (text == "1" || text == "0")
                {
                    return text == "1";
                }
                return Convert.ToBoolean(text);
            }
            return Convert.ToBoolean(value);
        }

        public static DateTime ConvertToDateTime(object value)
        {
            return IsBlank(value) ? DateTime.MinValue : Convert.ToDateTime(value);
        }

        public static decimal ConvertToDecimal(object value)
        {
            return IsBlank(value) ? 0M : Convert.ToDecimal(value);
        }

        public static Guid ConvertToGUID(object value)
        {
            if (IsBlank(value))
            {
                return Guid.Empty;
            }
            return value is Guid ? (Guid)value : new Guid(value.ToString().Trim());
        }

        public static short ConvertToInt16(object value)
        {
            return IsBlank(value) ? (short)0 : Convert.ToInt16(value);
        }

        public static int ConvertToInt32(object value)
        {
            return IsBlank(value) ? 0 : Convert.ToInt32(value);
        }
    }
}
