using System;
using System.Data;

namespace Priralor.Connection{
	/// <summary>
	/// SQLite使用的S_P的参数控制器。
	/// </summary>
	public class SQLiteStoredProcedureParameterCollection : StoredProcedureParameterCollection{
		/// <summary>
		/// SQLite用Command.
		/// </summary>
		protected System.Data.SQLite.SQLiteCommand _SQLiteCommand = null;
		/// <summary>
		/// 唯一构造方法。
		/// </summary>
		/// <param name="argCommand"></param>
		public SQLiteStoredProcedureParameterCollection(IDbCommand argCommand) : base(argCommand){
			// The command must be a SQLiteCommand; any other provider's command fails this cast at
			// construction.
			_SQLiteCommand = (System.Data.SQLite.SQLiteCommand) argCommand;
		}
		#region 方法重载
		/// <summary>
		/// 根据参数名称获取参数。
		/// </summary>
		/// <param name="argParamName">参数名称。</param>
		/// <returns>返回指定的参数。</returns>
		public override IDbDataParameter this[string argParamName]{
			get{
				// Lookup goes straight to the command's own collection, so a name must match how
				// it was added, prefix included.
				return _SQLiteCommand.Parameters[argParamName];
			}
		}
		/// <summary>
		/// 根据参数索引位置获取参数。
		/// </summary>
		/// <param name="argIndex">参数中参数位置索引。</param>
		/// <returns>返回指定的参数。</returns>
		public override IDbDataParameter this[int argIndex]{
			get{
				return _SQLiteCommand.Parameters[argIndex];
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
			// Values reach the provider as DbType.Int32 with the given size and direction.
			SetParameter(argParamName, argParamValue, DbType.Int32, argSize, argDirection);
		}
		/// <summary>
		/// 设置Int类型的参数。
		/// </summary>
		/// <param name="argParamName">参数名称。</param>
		/// <param name="argSize">参数大小。</param>
		/// <param name="argDirection">参数方向。</param>
		public override void SetInt(string argParamName, Int32 argSize, ParameterDirection argDirection){
			SetParameter(argParamName, DbType.Int32, argSize, argDirection);
		}
		/// <summary>
		/// 设置Long类型的参数。
		/// </summary>
		/// <param name="argParamName">参数名称。</param>
		/// <param name="argParamValue">参数值。</param>
		/// <param name="argSize">参数大小。</param>
		/// <param name="argDirection">参数方向。</param>
		public override void SetLong(string argParamName, Int64 argParamValue, Int32 argSize, ParameterDirection argDirection){
			// Long values are declared as DbType.Int64, so the provider keeps all 64 bits.
			SetParameter(argParamName, argParamValue, DbType.Int64, argSize, argDirection);
		}
		/// <summary>
		/// 设置Long类型的参数。
		/// </summary>
		/// <param name="argParamName">参数名称。</param>
		/// <param name="argSize">参数大小。</param>
		/// <param name="argDirection">参数方向。</param>
		public override void SetLong(string argParamName, Int32 argSize, ParameterDirection argDirection){
			// Same Int64 mapping as the valued overload, so both Long forms agree on type.
			SetParameter(argParamName, DbType.Int64, argSize, argDirection);
		}
		/// <summary>
		/// 设置Double类型的参数。
		/// </summary>
		/// <param name="argParamName">参数名称。</param>
		/// <param name="argParamValue">参数值。</param>
		/// <param name="argSize">参数大小。</param>
		/// <param name="argDirection">参数方向。</param>
		public override void SetDouble(string argParamName, Double argParamValue, Int32 argSize, ParameterDirection argDirection){
			SetParameter(argParamName, argParamValue, DbType.Double, argSize, argDirection);
		}
		/// <summary>
		/// 设置Double类型的参数。
		/// </summary>
		/// <param name="argParamName">参数名称。</param>
		/// <param name="argSize">参数大小。</param>
		/// <param name="argDirection">参数方向。</param>
		public override void SetDouble(string argParamName, Int32 argSize, ParameterDirection argDirection){
			SetParameter(argParamName, DbType.Double, argSize, argDirection);
		}
		/// <summary>
		/// 设置Decimal类型的参数。
		/// </summary>
		/// <param name="argParamName">参数名称。</param>
		/// <param name="argParamValue">参数值。</param>
		/// <param name="argSize">参数大小。</param>
		/// <param name="argDirection">参数方向。</param>
		public override void SetDecimal(string argParamName, Decimal argParamValue, Int32 argSize, ParameterDirection argDirection){
			// Decimal keeps DbType.Decimal in this collection, unlike the Oracle collection which
			// maps it to Double.
			SetParameter(argParamName, argParamValue, DbType.Decimal, argSize, argDirection);
		}
		/// <summary>
		/// 设置Decimal类型的参数。
		/// </summary>
		/// <param name="argParamName">参数名称。</param>
		/// <param name="argSize">参数大小。</param>
		/// <param name="argDirection">参数方向。</param>
		public override void SetDecimal(string argParamName, Int32 argSize, ParameterDirection argDirection){
			SetParameter(argParamName, DbType.Decimal, argSize, argDirection);
		}
		/// <summary>
		/// 设置String类型的参数。
		/// </summary>
		/// <param name="argParamName">参数名称。</param>
		/// <param name="argParamValue">参数值。</param>
		/// <param name="argSize">参数大小。</param>
		/// <param name="argDirection">参数方向。</param>
		public override void SetString(string argParamName, string argParamValue, Int32 argSize, ParameterDirection argDirection){
			// No null or empty check is made here; the value is stored as passed.
			SetParameter(argParamName, argParamValue, DbType.String, argSize, argDirection);
		}
		/// <summary>
		/// 设置String类型的参数。
		/// </summary>
		/// <param name="argParamName">参数名称。</param>
		/// <param name="argSize">参数大小。</param>
		/// <param name="argDirection">参数方向。</param>
		public override void SetString(string argParamName, Int32 argSize, ParameterDirection argDirection){
			// The value-less overloads add a parameter with no Value set, for output or later
			// assignment.
			SetParameter(argParamName, DbType.String, argSize, argDirection);
		}
		/// <summary>
		/// 设置Date类型的参数。
		/// </summary>
		/// <param name="argParamName">参数名称。</param>
		/// <param name="argParamValue">参数值。</param>
		/// <param name="argSize">参数大小。</param>
		/// <param name="argDirection">参数方向。</param>
		public override void SetDate(string argParamName, DateTime argParamValue, Int32 argSize, ParameterDirection argDirection){
			SetParameter(argParamName, argParamValue, DbType.DateTime, argSize, argDirection);
		}
		/// <summary>
		/// 设置Date类型的参数。
		/// </summary>
		/// <param name="argParamName">参数名称。</param>
		/// <param name="argSize">参数大小。</param>
		/// <param name="argDirection">参数方向。</param>
		public override void SetDate(string argParamName, Int32 argSize, ParameterDirection argDirection){
			SetParameter(argParamName, DbType.DateTime, argSize, argDirection);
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
			// Each call adds a new parameter; calling twice with one name leaves two entries on
			// the command.
			System.Data.SQLite.SQLiteParameter sqlParameter = null;
			// Not nullable, precision and scale zero, no source column, default row version; only
			// name, type, size and direction vary.
			sqlParameter = new System.Data.SQLite.SQLiteParameter(argParamName, (DbType)argDbType, argSize, argDirection,
				false, (System.Byte)0, (System.Byte)0, String.Empty, DataRowVersion.Default, null);
			sqlParameter.Value = argParamValue;
			_SQLiteCommand.Parameters.Add(sqlParameter);
		}
		/// <summary>
		/// 设置参数。
		/// </summary>
		/// <param name="argParamName">参数的名称。</param>
		/// <param name="argDbType">参数类型。</param>
		/// <param name="argSize">参数大小。</param>
		/// <param name="argDirection">参数方向。</param>
		protected override void SetParameter(string argParamName, object argDbType, Int32 argSize, ParameterDirection argDirection){
			// Same construction without a value, so the parameter's Value stays unset.
			System.Data.SQLite.SQLiteParameter sqlParameter = null;
			sqlParameter = new System.Data.SQLite.SQLiteParameter(argParamName, (DbType)argDbType, argSize, argDirection,
				false, (System.Byte)0, (System.Byte)0, String.Empty, DataRowVersion.Default, null);
			_SQLiteCommand.Parameters.Add(sqlParameter);
		}
		#endregion
	}
}
