using System;
using System.Collections;
using System.Text;
using log4net;

namespace Priralor.Connection
{	
	/// <summary>
	/// The LogHelper class
	/// </summary>
	public class LogHelper
	{
		/// <summary>
		/// Static, so one log format is shared by every caller in the process.
		/// </summary>
		private static string _logType = LOG_TYPE_NORMAL;
		private const string LOG_TYPE_NORMAL = "normal";
		private const string LOG_TYPE_PARAMETER_REPLACED = "replaced";

		/// <summary>
		/// The log type
		/// </summary>
		public static string LogType
		{
			get
			{
				return _logType;
			}
			set
			{
				_logType = value;
				// Null, blank or unknown values all fall back to "normal"; only the two constants
				// below can be stored.
				if(_logType == null || _logType.Trim() == string.Empty)
				{
					_logType = LOG_TYPE_NORMAL;
				}
				else if(_logType != LOG_TYPE_NORMAL && _logType != LOG_TYPE_PARAMETER_REPLACED)
				{
					_logType = LOG_TYPE_NORMAL;
				}
			}
		}//end LogType

		/// <summary>
		/// Log the error command with the parameters
		/// </summary>
		/// <param name="argCommandText">The command text</param>
		/// <param name="argParamHash">The parameters</param>
		/// <param name="argExceptionInfo">The exception information</param>
		public static void Error(string argCommandText, Hashtable argParamHash, string argExceptionInfo)
		{
			WriteLog(argCommandText, argParamHash, true, argExceptionInfo);
		}//end Error()

		/// <summary>
		/// Log the general error information
		/// </summary>
		/// <param name="argText">The text of the error message</param>
		public static void Error(string argText)
		{
			log4net.ILog log = LogManager.GetLogger("SQL");
			log.Error(argText);
		}//end Error()

		/// <summary>
		/// Log the info command with the parameters
		/// </summary>
		/// <param name="argCommandText">The command text</param>
		/// <param name="argParamHash">The parameters</param>
		public static void Info(string argCommandText, Hashtable argParamHash)
		{
			WriteLog(argCommandText, argParamHash, false, string.Empty);
		}//end Info()

		/// <summary>
		/// Log the general information
		/// </summary>
		/// <param name="argText">The text of the message</param>
		public static void Info(string argText)
		{
			log4net.ILog log = LogManager.GetLogger("SQL");
			log.Info(argText);
		}//end Info()		

		/// <summary>
		/// Log the command text with the parameters
		/// </summary>
		/// <param name="argCommandText">The text of the command</param>
		/// <param name="argParamHash">The parameters</param>
		/// <param name="argHasError">A boolean value to indicate whether if there has any error</param>
		/// <param name="argExceptionInfo">The exception information</param>
		private static void WriteLog(string argCommandText, Hashtable argParamHash, bool argHasError, string argExceptionInfo)
		{			
			StringBuilder sb = new StringBuilder();
			StringBuilder paramLogSb = new StringBuilder();
			// Every value in the hash must be a ParameterObject, or the cast throws.
			foreach(string key in argParamHash.Keys)
			{
				ParameterObject paraObj = (ParameterObject)argParamHash[key];
				AddParameterLogString(paramLogSb, key, paraObj.ParameValue);				
			}			
			sb.Append("\r\n");
			// Normal mode logs the SQL text followed by a padded table of names and values, and
			// writes the table only when at least one parameter has a name.
			if(LogType == LOG_TYPE_NORMAL)
			{
				sb.Append(argCommandText + "\r\n");
				if(paramLogSb != null && paramLogSb.Length > 0)
				{
					sb.Append("  Parameter name                     Parameter value\r\n");
					sb.Append("  ++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++\r\n");
					sb.Append(paramLogSb.ToString() + "\r\n");
				}
			}
			else if(LogType == LOG_TYPE_PARAMETER_REPLACED)
			{
				// Replaced mode logs only the SQL text with the values written into it, so the
				// statement can be rerun by hand.
				foreach(string key in argParamHash.Keys)
				{
					ParameterObject paraObj = (ParameterObject)argParamHash[key];
					AddParameterLogString(paramLogSb, key, paraObj.ParameValue);
					argCommandText = ReplaceParameter(argCommandText, key, paraObj.ParameValue);
				}
				sb.Append(argCommandText + "\r\n");
			}			
			// Errors and successful statements both go to the "SQL" logger, at different levels.
			if(argHasError)
			{
				sb.Append(string.Empty);
				sb.Append(" Exception: \r\n");
				sb.Append("  " + argExceptionInfo + "\r\n");
				log4net.ILog log = LogManager.GetLogger("SQL");
				log.Error(sb.ToString());
			}
			else
			{				
				log4net.ILog log = LogManager.GetLogger("SQL");
				log.Info(sb.ToString());
			}
		}//end WriteLog()

        /// <summary>
        /// Replace the parameter with real value so that we can help the tester to reproduce the command
        /// </summary>
        /// <param name="argCommandText">The command text</param>
        /// <param name="argParamName">The parameter name</param>
        /// <param name="argParamValue">The parameter value</param>
        /// <returns>The command text with real value</returns>
        private static string ReplaceParameter(string argCommandText, string argParamName, object argParamValue)
        {
            string paramPrefix = string.Empty;
            // The marker is chosen by the first kind found in the text, with "?" checked before
            // "@" and ":". This means a literal "?" anywhere decides the marker.
            if (argCommandText.IndexOf("?") >= 0)
            {
                paramPrefix = "?";
            }
            else if (argCommandText.IndexOf("@") >= 0)
            {
                paramPrefix = "@";
            }
            else if (argCommandText.IndexOf(":") >= 0)
            {
                paramPrefix = ":";
            }
            string paramName = paramPrefix + argParamName;
            string result = argCommandText;
            int index = argCommandText.IndexOf(paramName);
            while (index >= 0)
            {
                // Each occurrence becomes the quoted value, for example "@id" with value 5 becomes
                // '5', and a null value ''. Names that are prefixes of other names, such as "@id"
                // inside "@id2", are also replaced. The search goes on after the inserted value, so
                // a value that holds the name itself is left as it is.
                string value = "'" + Convert.ToString(argParamValue) + "'";
                result = result.Substring(0, index) + value + result.Substring(index + paramName.Length);
                index = result.IndexOf(paramName, index + value.Length);
            }
            return result;
        }//end ReplaceParameter()

        /// <summary>
        /// Add a new paramerter information line
        /// <param name="argParamterLogSb">The StringBuilder object used to generate the parameter information for logging</param>
        /// <param name="argKey">The parameter name</param>
        /// <param name="argValue">The parameter value</param>
        /// </summary>
        private static void AddParameterLogString(StringBuilder argParamterLogSb, string argKey, object argValue)
        {
            // Entries with an empty or null name are skipped, so they never make the table header
            // appear.
            if (argKey == null || argKey == string.Empty) return;
            // Names are padded to 30 characters so the values line up under the header.
            argParamterLogSb.Append(string.Format("  {0}     {1}", argKey.PadRight(30), argValue) + "\r\n");
        }//end AddParameterLogString()
	}//end class
}//end namespace
