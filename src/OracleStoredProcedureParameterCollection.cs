using System;
using System.Data;

namespace Priralor.Connection{
	/// <summary>
	/// Oracle使用的S_P的参数控制器。
	/// </summary>
	public class OracleStoredProcedureParameterCollection:StoredProcedureParameterCollection{
		/// <summary>
		/// Oracle用Command.
		/// </summary>
		protected System.Data.OracleClient.OracleCommand _oracleCommand = null;
		/// <summary>
		/// 唯一构造方法。
		/// </summary>
		/// <param name="argCommand"></param>
		public OracleStoredProcedureParameterCollection(IDbCommand argCommand) : base(argCommand){
			// The command must be an OracleCommand; other commands fail this cast at construction.
			_oracleCommand = (System.Data.OracleClient.OracleCommand) argCommand;
		}
		#region 方法重载
		/// <summary>
		/// 根据参数名称获取参数。
		/// </summary>
		/// <param name="argParamName">参数名称。</param>
		/// <returns>返回指定的参数。</returns>
		public override IDbDataParameter this[string argParamName]{
			get{
				// The name must match the parameter name exactly as added, including any Oracle
				// prefix used by the caller.
				return _oracleCommand.Parameters[argParamName];
			}
		}
		/// <summary>
		/// 根据参数索引位置获取参数。
		/// </summary>
		/// <param name="argIndex">参数中参数位置索引。</param>
		/// <returns>返回指定的参数。</returns>
		public override IDbDataParameter this[int argIndex]{
			get{
				return _oracleCommand.Parameters[argIndex];
			}
		}
		/// <summary>
		/// 设置Int类型的参数。
		/// </summary>
		/// <param name="argParamName">参数名称。</param>
		/// <param name="argParamValue">参数值。</param>
		/// <param name="argSize">参数大小。</param>
		/// <param name="argDirection">参数方向。</param>
		public override void SetInt(string argParamName, Int32 argParamValue, Int32 argSize, ParameterDirection argDirection){
			// Oracle types are passed as OracleType, not DbType; the SetParameter overloads cast
			// to OracleType.
			SetParameter(argParamName, argParamValue, System.Data.OracleClient.OracleType.Int32, argSize, argDirection);
		}
		/// <summary>
		/// 设置Int类型的参数。
		/// </summary>
		/// <param name="argParamName">参数名称。</param>
		/// <param name="argSize">参数大小。</param>
		/// <param name="argDirection">参数方向。</param>
		public override void SetInt(string argParamName, Int32 argSize, ParameterDirection argDirection){
			SetParameter(argParamName, System.Data.OracleClient.OracleType.Int32, argSize, argDirection);
		}
		/// <summary>
		/// 设置Long类型的参数。
		/// </summary>
		/// <param name="argParamName">参数名称。</param>
		/// <param name="argParamValue">参数值。</param>
		/// <param name="argSize">参数大小。</param>
		/// <param name="argDirection">参数方向。</param>
		public override void SetLong(string argParamName, Int64 argParamValue, Int32 argSize, ParameterDirection argDirection){
			// Long values are declared as OracleType.Number, so they keep all 64 bits.
			SetParameter(argParamName, argParamValue, System.Data.OracleClient.OracleType.Number, argSize, argDirection);
		}
		/// <summary>
		/// 设置Long类型的参数。
		/// </summary>
		/// <param name="argParamName">参数名称。</param>
		/// <param name="argSize">参数大小。</param>
		/// <param name="argDirection">参数方向。</param>
		public override void SetLong(string argParamName, Int32 argSize, ParameterDirection argDirection){
			SetParameter(argParamName, System.Data.OracleClient.OracleType.Number, argSize, argDirection);
		}
		/// <summary>
		/// 设置Double类型的参数。
		/// </summary>
		/// <param name="argParamName">参数名称。</param>
		/// <param name="argParamValue">参数值。</param>
		/// <param name="argSize">参数大小。</param>
		/// <param name="argDirection">参数方向。</param>
		public override void SetDouble(string argParamName, Double argParamValue, Int32 argSize, ParameterDirection argDirection){
			SetParameter(argParamName, argParamValue, System.Data.OracleClient.OracleType.Double, argSize, argDirection);
		}
		/// <summary>
		/// 设置Double类型的参数。
		/// </summary>
		/// <param name="argParamName">参数名称。</param>
		/// <param name="argSize">参数大小。</param>
		/// <param name="argDirection">参数方向。</param>
		public override void SetDouble(string argParamName, Int32 argSize, ParameterDirection argDirection){
			SetParameter(argParamName, System.Data.OracleClient.OracleType.Double, argSize, argDirection);
		}
		/// <summary>
		/// 设置Decimal类型的参数。
		/// </summary>
		/// <param name="argParamName">参数名称。</param>
		/// <param name="argParamValue">参数值。</param>
		/// <param name="argSize">参数大小。</param>
		/// <param name="argDirection">参数方向。</param>
		public override void SetDecimal(string argParamName, Decimal argParamValue, Int32 argSize, ParameterDirection argDirection){
			// Decimal also maps to OracleType.Double here, so decimal values are declared as a
			// floating type.
			SetParameter(argParamName, argParamValue, System.Data.OracleClient.OracleType.Double, argSize, argDirection);
		}
		/// <summary>
		/// 设置Decimal类型的参数。
		/// </summary>
		/// <param name="argParamName">参数名称。</param>
		/// <param name="argSize">参数大小。</param>
		/// <param name="argDirection">参数方向。</param>
		public override void SetDecimal(string argParamName, Int32 argSize, ParameterDirection argDirection){
			SetParameter(argParamName, System.Data.OracleClient.OracleType.Double, argSize, argDirection);
		}
		/// <summary>
		/// 设置String类型的参数。
		/// </summary>
		/// <param name="argParamName">参数名称。</param>
		/// <param name="argParamValue">参数值。</param>
		/// <param name="argSize">参数大小。</param>
		/// <param name="argDirection">参数方向。</param>
		public override void SetString(string argParamName, string argParamValue, Int32 argSize, ParameterDirection argDirection){
			// Strings map to VarChar; null is stored as given without conversion to DBNull.
			SetParameter(argParamName, argParamValue, System.Data.OracleClient.OracleType.VarChar, argSize, argDirection);
		}
		/// <summary>
		/// 设置String类型的参数。
		/// </summary>
		/// <param name="argParamName">参数名称。</param>
		/// <param name="argSize">参数大小。</param>
		/// <param name="argDirection">参数方向。</param>
		public override void SetString(string argParamName, Int32 argSize, ParameterDirection argDirection){
			SetParameter(argParamName, System.Data.OracleClient.OracleType.VarChar, argSize, argDirection);
		}
		/// <summary>
		/// 设置Date类型的参数。
		/// </summary>
		/// <param name="argParamName">参数名称。</param>
		/// <param name="argParamValue">参数值。</param>
		/// <param name="argSize">参数大小。</param>
		/// <param name="argDirection">参数方向。</param>
		public override void SetDate(string argParamName, DateTime argParamValue, Int32 argSize, ParameterDirection argDirection){
			// Dates use OracleType.DateTime, and MinValue is sent as is rather than as null.
			SetParameter(argParamName, argParamValue, System.Data.OracleClient.OracleType.DateTime, argSize, argDirection);
		}
		/// <summary>
		/// 设置Date类型的参数。
		/// </summary>
		/// <param name="argParamName">参数名称。</param>
		/// <param name="argSize">参数大小。</param>
		/// <param name="argDirection">参数方向。</param>
		public override void SetDate(string argParamName, Int32 argSize, ParameterDirection argDirection){
			SetParameter(argParamName, System.Data.OracleClient.OracleType.DateTime, argSize, argDirection);
		}
		/// <summary>
		/// 设置参数。
		/// </summary>
		/// <param name="argParamName">参数的名称。</param>
		/// <param name="argParamValue">参数值。</param>
		/// <param name="argDbType">参数类型。</param>
		/// <param name="argSize">参数大小。</param>
		/// <param name="argDirection">参数方向。</param>
		protected override void SetParameter(string argParamName, object argParamValue, object argDbType, Int32 argSize, ParameterDirection argDirection){
			// Every call appends; parameter order on the command follows call order.
			System.Data.OracleClient.OracleParameter oracleParameter = null;
			// Not nullable, precision and scale zero, no source column, default row version; only
			// name, type, size and direction vary.
			oracleParameter = new System.Data.OracleClient.OracleParameter(argParamName, (System.Data.OracleClient.OracleType)argDbType, argSize, argDirection,
				false, (System.Byte)0, (System.Byte)0, String.Empty, DataRowVersion.Default, null);
			oracleParameter.Value = argParamValue;
			_oracleCommand.Parameters.Add(oracleParameter);
		}
		/// <summary>
		/// 设置参数。
		/// </summary>
		/// <param name="argParamName">参数的名称。</param>
		/// <param name="argDbType">参数类型。</param>
		/// <param name="argSize">参数大小。</param>
		/// <param name="argDirection">参数方向。</param>
		protected override void SetParameter(string argParamName, object argDbType, Int32 argSize, ParameterDirection argDirection){
			// Without a value the parameter stays unset, suited to output parameters.
			System.Data.OracleClient.OracleParameter oracleParameter = null;
			oracleParameter = new System.Data.OracleClient.OracleParameter(argParamName, (System.Data.OracleClient.OracleType)argDbType, argSize, argDirection,
				false, (System.Byte)0, (System.Byte)0, String.Empty, DataRowVersion.Default, null);
			_oracleCommand.Parameters.Add(oracleParameter);
		}
		#endregion
	}
}
