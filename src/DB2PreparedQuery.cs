/*
 * Binds values by name into a prepared DB2 iSeries command. Each typed setter chooses an
 * iDB2DbType and passes it to one of two SetParameter overrides. These look up the name's
 * ParameterObject in the inherited _sqlParameters table and update every command parameter whose
 * index that object lists, so a name used several times in the SQL gets the same type and value
 * everywhere. Valued setters also store the value, while name-only setters set just type, size and
 * source column. GetParameterStr supplies the positional placeholder text used when the SQL is
 * generated.
 */
using System;

namespace Priralor.Connection
{
	public class DB2PreparedQuery: PreparedQuery
	{
		#region 构造方法
		public DB2PreparedQuery(IDataAccess argDataAccess, string argCommandText)
			: base(argDataAccess, argCommandText)
		{ }
		#endregion
		#region 成员方法
		public override void SetInt(string argParamName, int argParamValue)
		{
			SetParameter(argParamName, IBM.Data.DB2.iSeries.iDB2DbType.iDB2Integer, argParamValue);
		}

		///<summary>
		///只设置参数的名称－主要用于存储过程
		///</summary>
		public override void SetInt(string argParamName)
		{
			SetParameter(argParamName, IBM.Data.DB2.iSeries.iDB2DbType.iDB2Integer);
		}

		public override void SetLong(string argParamName, long argParamValue)
		{
			// Long maps to iDB2BigInt here, so a value keeps all 64 bits.
			SetParameter(argParamName, IBM.Data.DB2.iSeries.iDB2DbType.iDB2BigInt, argParamValue);
		}

		public override void SetLong(string argParamName)
		{
			SetParameter(argParamName, IBM.Data.DB2.iSeries.iDB2DbType.iDB2BigInt);
		}

		public override void SetString(string argParamName, string argParamValue)
		{
			// Null and the empty string both become DBNull, so an empty text value is stored as a
			// database null rather than a zero-length string.
			if (argParamValue != null && argParamValue != string.Empty)
				SetParameter(argParamName, IBM.Data.DB2.iSeries.iDB2DbType.iDB2VarChar, argParamValue);
			else
				SetParameter(argParamName, IBM.Data.DB2.iSeries.iDB2DbType.iDB2VarChar, Convert.DBNull);
		}

		///<summary>
		///只设置参数的名称－主要用于存储过程
		///</summary>
		public override void SetString(string argParamName)
		{
			SetParameter(argParamName, IBM.Data.DB2.iSeries.iDB2DbType.iDB2VarChar);
		}

		public override void SetDecimal(string argParamName, decimal argParamValue)
		{
			SetParameter(argParamName, IBM.Data.DB2.iSeries.iDB2DbType.iDB2Decimal, argParamValue);
		}

		public override void SetDecimal(string argParamName)
		{
			SetParameter(argParamName, IBM.Data.DB2.iSeries.iDB2DbType.iDB2Decimal);
		}


		public override void SetDouble(string argParamName, double argParamValue)
		{
			SetParameter(argParamName, IBM.Data.DB2.iSeries.iDB2DbType.iDB2Double, argParamValue);
		}

		public override void SetDouble(string argParamName)
		{
			SetParameter(argParamName, IBM.Data.DB2.iSeries.iDB2DbType.iDB2Double);
		}

		public override void SetDate(string argParamName, DateTime argParamValue)
		{
			SetParameter(argParamName, IBM.Data.DB2.iSeries.iDB2DbType.iDB2TimeStamp, argParamValue);
			// Convert.ToDateTime(null) yields DateTime.MinValue, so an unset DateTime such as
			// default(DateTime) is written as DBNull and any other date as an iDB2TimeStamp.
			if (argParamValue == Convert.ToDateTime(null))
			{
				SetParameter(argParamName,IBM.Data.DB2.iSeries.iDB2DbType.iDB2TimeStamp, Convert.DBNull);
			}
			else
			{
				SetParameter(argParamName, IBM.Data.DB2.iSeries.iDB2DbType.iDB2TimeStamp, argParamValue);
			}
		}

		///<summary>
		///只设置参数的名称－主要用于存储过程
		///</summary>
		public override void SetDate(string argParamName)
		{
			SetParameter(argParamName, IBM.Data.DB2.iSeries.iDB2DbType.iDB2TimeStamp);
		}

		public override void SetImage(string argParamName, byte[] argParamValue)
		{
			// The byte array is bound as iDB2Binary as given; SetDBNull with _Image is the way to
			// send a database null.
			SetParameter(argParamName, IBM.Data.DB2.iSeries.iDB2DbType.iDB2Binary,argParamValue);
		}

		///<summary>
		///只设置参数的名称－主要用于存储过程
		///</summary>
		public override void SetImage(string argParamName)
		{
			SetParameter(argParamName, IBM.Data.DB2.iSeries.iDB2DbType.iDB2Binary);
		}

		public override void SetDBNull(string argParamName, CommDbType argDbType)
		{
			// Each case sends DBNull with the same iDB2DbType its typed setter uses; for example,
			// _Date gives a null iDB2TimeStamp. A value outside the seven cases sets nothing.
			switch(argDbType)
			{
				case CommDbType._Int:
					SetParameter(argParamName, IBM.Data.DB2.iSeries.iDB2DbType.iDB2Integer, Convert.DBNull);
					break;
				case CommDbType._Long:
					SetParameter(argParamName, IBM.Data.DB2.iSeries.iDB2DbType.iDB2BigInt, Convert.DBNull);
					break;
				case CommDbType._Double:
					SetParameter(argParamName, IBM.Data.DB2.iSeries.iDB2DbType.iDB2Double, Convert.DBNull);
					break;
				case CommDbType._Decimal:
					SetParameter(argParamName, IBM.Data.DB2.iSeries.iDB2DbType.iDB2Decimal, Convert.DBNull);
					break;
				case CommDbType._String:
					SetParameter(argParamName, IBM.Data.DB2.iSeries.iDB2DbType.iDB2VarChar, Convert.DBNull);
					break;
				case CommDbType._Date:
					SetParameter(argParamName, IBM.Data.DB2.iSeries.iDB2DbType.iDB2TimeStamp, Convert.DBNull);
					break;
				case CommDbType._Image :
					SetParameter(argParamName,IBM.Data.DB2.iSeries.iDB2DbType.iDB2Binary, Convert.DBNull);
					break;
			}
		}

		protected override void SetParameter(string argParamName, object argDbType, object argValue)
		{
			try
			{
				// The ParameterObject lists every index in _command.Parameters where this name
				// occurs. For example, a name used twice might list 0 and 2, and both parameters
				// receive the type and value.
				ParameterObject parame = (ParameterObject)_sqlParameters[argParamName];
				// The value is also kept on the ParameterObject itself, beside the copies written
				// to each command parameter.
				parame.ParameValue = argValue;
				foreach (int idx in parame.ParameterList)
				{
					IBM.Data.DB2.iSeries.iDB2Parameter DbParameter = (IBM.Data.DB2.iSeries.iDB2Parameter)_command.Parameters[idx];
					DbParameter.iDB2DbType = (IBM.Data.DB2.iSeries.iDB2DbType)argDbType;
					DbParameter.Value = argValue;
				}
			}
			catch(Exception ex)
			{
				throw ex;
			}
		}

		protected override void SetParameter(string argParamName,object argDbType)
		{
			try
			{
				ParameterObject parame = (ParameterObject)_sqlParameters[argParamName];
				foreach (int idx in parame.ParameterList)
				{
					IBM.Data.DB2.iSeries.iDB2Parameter DbParameter = (IBM.Data.DB2.iSeries.iDB2Parameter)_command.Parameters[idx];
					DbParameter.iDB2DbType = (IBM.Data.DB2.iSeries.iDB2DbType)argDbType;
					// No value is assigned here. Size becomes Int32.MaxValue and SourceColumn
					// becomes the index as text, so index 2 gives "2".
					DbParameter.Size = Int32.MaxValue;
					DbParameter.SourceColumn = idx.ToString();
				}
			}
			catch(Exception ex)
			{
				throw ex;
			}
		}
		#endregion

		#region 私有方法

		/// <summary>
		/// 根据位置序号返回相应的参数符号－主要生成SQL语句时使用
		/// </summary>
		/// <param name="argIdx"></param>
		/// <returns></returns>
		protected override String GetParameterStr(int argIdx)
		{
			// Placeholders are a colon followed by the position number, so position 3 gives ":3".
			return ":" + argIdx.ToString();
		}

		#endregion
	}
}
