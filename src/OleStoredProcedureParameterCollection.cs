/*
 * Adapts the shared parameter-collection contract to an OleDbCommand. Each typed Set method picks
 * an OleDbType and passes it to one of two SetParameter overloads, which build an OleDbParameter
 * and append it to the command's own parameter list. The indexers read back from that same list,
 * so a parameter can be looked up only after a Set call has added it. Names are used exactly as
 * given, with no prefix added.
 */
using System.Data;
using System.Data.OleDb;

namespace Priralor.Connection
{
	public class OleStoredProcedureParameterCollection : StoredProcedureParameterCollection
	{
		/// <summary>
		/// The same command object handed to the base constructor, cast once here so that a command
		/// of another provider fails at construction with an InvalidCastException.
		/// </summary>
		protected OleDbCommand _oleCommand = null;
		
		public OleStoredProcedureParameterCollection(IDbCommand argCommand):base(argCommand)
		{
			_oleCommand = (OleDbCommand)argCommand;
		}

		/// <summary>
		/// The name must match the one passed to a Set method exactly, since no prefix is added on
		/// either side.
		/// </summary>
		public override IDbDataParameter this[string argParamName]
		{
			get
			{
				return _oleCommand.Parameters[argParamName];
			}
		}

		public override IDbDataParameter this[int argIndex]
		{
			get
			{
				return _oleCommand.Parameters[argIndex];
			}
		}					

		/// <summary>
		/// Overloads taking a value add a parameter carrying it; the overloads without a value only
		/// declare type, size and direction, leaving Value unset.
		/// </summary>
		public override void SetInt(string argParamName, int argParamValue, int argSize, ParameterDirection argDirection)
		{
			SetParameter(argParamName, argParamValue, OleDbType.Integer, argSize, argDirection);
		}

		public override void SetInt(string argParamName, int argSize, ParameterDirection argDirection)
		{
			SetParameter(argParamName, OleDbType.Integer, argSize, argDirection);
		}

		public override void SetLong(string argParamName, long argParamValue, int argSize, ParameterDirection argDirection)
		{
			SetParameter(argParamName, argParamValue, OleDbType.BigInt, argSize, argDirection);
		}

		public override void SetLong(string argParamName, int argSize, ParameterDirection argDirection)
		{
			SetParameter(argParamName, OleDbType.BigInt, argSize, argDirection);
		}					

		public override void SetDouble(string argParamName, double argParamValue, int argSize, ParameterDirection argDirection)
		{
			SetParameter(argParamName, argParamValue, OleDbType.Double, argSize, argDirection);
		}

		public override void SetDouble(string argParamName, int argSize, ParameterDirection argDirection)
		{
			SetParameter(argParamName, OleDbType.Double, argSize, argDirection);
		}

		public override void SetDecimal(string argParamName, decimal argParamValue, int argSize, ParameterDirection argDirection)
		{
			SetParameter(argParamName, argParamValue, OleDbType.Decimal, argSize, argDirection);
		}

		public override void SetDecimal(string argParamName, int argSize, ParameterDirection argDirection)
		{
			SetParameter(argParamName, OleDbType.Decimal, argSize, argDirection);
		}					

		public override void SetString(string argParamName, string argParamValue, int argSize, ParameterDirection argDirection)
		{
			SetParameter(argParamName, argParamValue, OleDbType.VarChar, argSize, argDirection);
		}

		public override void SetString(string argParamName, int argSize, ParameterDirection argDirection)
		{
			SetParameter(argParamName, OleDbType.VarChar, argSize, argDirection);
		}				

		public override void SetDate(string argParamName, System.DateTime argParamValue, int argSize, ParameterDirection argDirection)
		{
			SetParameter(argParamName, argParamValue, OleDbType.DBDate, argSize, argDirection);
		}

		public override void SetDate(string argParamName, int argSize, ParameterDirection argDirection)
		{
			SetParameter(argParamName, OleDbType.DBDate, argSize, argDirection);
		}						
		
		/// <summary>
		/// Each call appends a new parameter, so setting the same name twice adds a second entry
		/// rather than replacing the first. OleDb binds parameters by position, so the order of Set
		/// calls must follow the procedure's parameter order.
		/// </summary>
		protected override void SetParameter(string argParamName, object argParamValue, object argDbType, int argSize, ParameterDirection argDirection)
		{
			OleDbParameter param = null;
			// The trailing arguments are isNullable false, precision 0, scale 0, an empty source
			// column, the Default row version and a null value.
			param = new OleDbParameter(argParamName, (OleDbType)argDbType, argSize, argDirection, false, 0, 0, string.Empty, DataRowVersion.Default, null);
			param.Value = argParamValue;
			_oleCommand.Parameters.Add(param);
		}

		protected override void SetParameter(string argParamName, object argDbType, int argSize, ParameterDirection argDirection)
		{
			OleDbParameter param = null;
			param = new OleDbParameter(argParamName, (OleDbType)argDbType, argSize, argDirection, false, 0, 0, string.Empty, DataRowVersion.Default, null);			
			_oleCommand.Parameters.Add(param);
		}
	}
}
