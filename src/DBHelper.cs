using System;
using System.Data;

namespace Priralor.Connection
{	
	/// <summary>
	/// Summary description for a common database util class
	/// </summary>
	public class DBHelper
	{
		/// <summary>
		/// Gets the string.
		/// </summary>
		/// <param name="obj">The obj.</param>
		public static string GetString(Object obj)
		{
			// A null value or a DBNull value returns an empty string and is never passed to
			// Convert.
			if(obj == null || Convert.IsDBNull(obj))
			{
				return string.Empty;
			}
			else
			{
				try
				{
					return Convert.ToString(obj);
				}
				catch
				{
					// Any conversion failure is swallowed and gives an empty string.
					return string.Empty;
				}
			}			
		}//end GetString()

		/// <summary>
		/// Gets the int.
		/// </summary>
		/// <param name="obj">The obj.</param>
		public static int GetInt(Object obj)
		{
			if(obj == null || Convert.IsDBNull(obj))
			{
				return 0;
			}
			else
			{
				try
				{
					// Thousands separators are removed first, so "1,234" gives 1234. A value that
					// still fails to parse gives 0 instead of throwing.
					return Convert.ToInt32(GetString(obj).Replace(",",""));
				}
				catch
				{
					return 0;
				}
			}			
		}//end GetInt()

		/// <summary>
		/// Gets the long.
		/// </summary>
		/// <param name="obj">The obj.</param>
		public static long GetLong(Object obj)
		{
			if(obj == null || Convert.IsDBNull(obj))
			{
				return 0;
			}
			else
			{
				try
				{
					// Parses through the string form, for example "12,345,678" gives 12345678;
					// overflow or a bad format gives 0.
					return Convert.ToInt64(GetString(obj).Replace(",",""));
				}
				catch
				{
					return 0;
				}
			}			
		}//end GetLong()

		/// <summary>
		/// Gets the double.
		/// </summary>
		/// <param name="obj">The obj.</param>
		public static double GetDouble(Object obj)
		{
			if(obj == null || Convert.IsDBNull(obj))
			{
				return 0.0;
			}
			else
			{
				try
				{
					// Commas are removed before parsing, so "1,234.5" gives 1234.5.
					return Convert.ToDouble(GetString(obj).Replace(",",""));
				}
				catch
				{
					return 0.0;
				}
			}			
		}//end GetDouble()

		/// <summary>
		/// Gets Decimal
		/// </summary>
		/// <param name="obj">The obj</param>
		/// <returns>Decimal</returns>
		public static decimal GetDecimal(Object obj)
		{
			if(obj == null || Convert.IsDBNull(obj))
			{
				return 0;
			}
			else
			{
				try
				{
					// Decimal is parsed the same way; "9,999.99" gives 9999.99, and failure gives
					// 0.
					return Convert.ToDecimal(GetString(obj).Replace(",",""));
				}
				catch
				{
					return 0;
				}
			}			
		}//end GetDecimal()

		/// <summary>
		/// Gets the date time.
		/// </summary>
		/// <param name="obj">The obj.</param>
		public static DateTime GetDateTime(Object obj)
		{
			if(obj == null || Convert.IsDBNull(obj))
			{
				// Convert.ToDateTime(null) returns DateTime.MinValue, which is the marker for a
				// missing date.
				return Convert.ToDateTime(null);
			}
			else
			{
				try
				{
					return Convert.ToDateTime(obj);
				}
				catch
				{
					return Convert.ToDateTime(null);
				}
			}			
		}//end GetDateTime()

        public static bool GetBoolean(Object obj)
        {
            if (obj == null || Convert.IsDBNull(obj))
            {
                // A null or DBNull value gives false.
                return false;
            }
            else
            {
                try
                {
                    if (GetDecimal(obj) != 0)
                    {
                        return true;
                    }
                    return false;
                }
                catch
                {
                    return false;
                }
            }
        }
	}//end class
}//end namespace
