using System;
using System.Text;
using System.Data;
using System.Data.Common;
using System.Text.RegularExpressions;

namespace Priralor.Connection
{
	/// <summary>
	/// Preparedクエリードライバ
	/// </summary>
	public abstract class PreparedQuery : Query
	{
		/// <summary>
		/// Int型のパラメータを設定する（パラメータにはnullを設定可）
		/// </summary>
		/// <param name="argParamName">パラメータ名</param>
		/// <param name="argParamValue">パラメータの値（nullを設定したい時は引数なしのこのメソッドを呼ぶ）</param>
		public abstract void SetInt(string argParamName, int argParamValue);

		/// <summary>
		/// Int型のパラメータを設定する（パラメータにはnullを設定する）
		/// </summary>
		/// <param name="argParamName">パラメータ名</param>
		public abstract void SetInt(string argParamName);
		
		/// <summary>
		/// Long型のパラメータを設定する（パラメータにはnullを設定可）
		/// </summary>
		/// <param name="argParamName">パラメータ名</param>
		/// <param name="argParamValue">パラメータの値（nullを設定したい時は引数なしのこのメソッドを呼ぶ）</param>
		public abstract void SetLong(string argParamName, long argParamValue);

		/// <summary>
		/// Long型のパラメータを設定する（パラメータにはnullを設定する）
		/// </summary>
		/// <param name="argParamName">パラメータ名</param>
		public abstract void SetLong(string argParamName);

		/// <summary>
		/// Double型のパラメータを設定する（パラメータにはnullを設定可）
		/// </summary>
		/// <param name="argParamName">パラメータ名</param>
		/// <param name="argParamValue">パラメータの値（nullを設定したい時は引数なしのこのメソッドを呼ぶ）</param>
		public abstract void SetDouble(string argParamName, double argParamValue);
		
		/// <summary>
		/// Double型のパラメータを設定する（パラメータにはnullを設定する）
		/// </summary>
		/// <param name="argParamName">パラメータ名</param>
		public abstract void SetDouble(string argParamName);

		/// <summary>
		/// Decimal型のパラメータを設定する（パラメータにはnullを設定可）
		/// </summary>
		/// <param name="argParamName">パラメータ名</param>
		/// <param name="argParamValue">パラメータの値（nullを設定したい時は引数なしのこのメソッドを呼ぶ）</param>
		public abstract void SetDecimal(string argParamName, decimal argParamValue);

		/// <summary>
		/// Decimal型のパラメータを設定する（パラメータにはnullを設定する）
		/// </summary>
		/// <param name="argParamName">パラメータ名</param>
		public abstract void SetDecimal(string argParamName);

		/// <summary>
		/// String型のパラメータを設定する（パラメータにはnullを設定可）
		/// </summary>
		/// <param name="argParamName">パラメータ名</param>
		/// <param name="argParamValue">パラメータの値（nullを設定したい時は引数なしのこのメソッドを呼ぶ）</param>
		public abstract void SetString(string argParamName, string argParamValue);

		/// <summary>
		/// String型のパラメータを設定する（パラメータにはnullを設定する）
		/// </summary>
		/// <param name="argParamName">パラメータ名</param>
		public abstract void SetString(string argParamName);

		/// <summary>
		/// DateTime型のパラメータを設定する（パラメータにはnullを設定可）
		/// </summary>
		/// <param name="argParamName">パラメータ名</param>
		/// <param name="argParamValue">パラメータの値（nullを設定したい時は引数なしのこのメソッドを呼ぶ）</param>
		public abstract void SetDate(string argParamName, DateTime argParamValue);

		/// <summary>
		/// DateTime型のパラメータを設定する（パラメータにはnullを設定する）
		/// </summary>
		/// <param name="argParamName">パラメータ名</param>
		public abstract void SetDate(string argParamName);

		/// <summary>
		/// Byte[]型のパラメータを設定する（パラメータにはnullを設定可）
		/// </summary>
		/// <param name="argParamName">パラメータ名</param>
		/// <param name="argParamValue">パラメータの値（nullを設定したい時は引数なしのこのメソッドを呼ぶ）</param>
		public abstract void SetImage(string argParamName, byte[] argParamValue);

		/// <summary>
		/// Byte[]型のパラメータを設定する（パラメータにはnullを設定する）
		/// </summary>
		/// <param name="argParamName">パラメータ名</param>
		public abstract void SetImage(string argParamName);

		/// <summary>
		/// null专用パラメー夕(有効SQL操作のみ実装)
		/// </summary>
		/// <param name="argParamName">パラメータ名</param>
		/// <param name="argDbType">パラメータDB類型</param>
		public abstract void SetDBNull(string argParamName, CommDbType argDbType);

		/// <summary>
		/// Parameter設定(有效SQL操作のみ実装)
		/// </summary>
		/// <param name="argParamName">パラメータ名</param>
		/// <param name="argDbType">パラメータDB類型</param>
		/// <param name="argParamValue">パラメータ値</param>
		protected abstract void SetParameter(string argParamName, object argDbType, object argParamValue);

		/// <summary>
		/// Parameter設定(null専用=>parameter value is string.Empty,DBNullの情况)
		/// </summary>
		/// <param name="argParamName">パラメータ名</param>
		/// <param name="argDbType">パラメータDB類型</param>
		protected abstract void SetParameter(string argParamName, object argDbType);

		/// <summary>
		/// Prepareオブジェクトのコンストラクタ
		/// </summary>
		/// <param name="argDataAccess">DataAccessオブジェクト</param>
		/// <param name="argCommandText">SQL Command文</param>
		public PreparedQuery(IDataAccess argDataAccess, string argCommandText) : base(argDataAccess, argCommandText)
		{
		}

		/// <summary>
		/// Commandオブジェクトの初期化
		/// </summary>
		protected override void Initialize()
		{
			// Builds the command in the same way as Query.Initialize, except the SQL text is
			// rewritten by TagDivide before Prepare.
			this._command = this._dataAccess.Connection.CreateCommand();

			if (this._dataAccess.Transaction != null)
			{
				this._command.Transaction = this._dataAccess.Transaction;
			}

			// TagDivide also fills _sqlParameters and adds one parameter per placeholder, so it
			// must run before Prepare and before any Set method.
			this._command.CommandText = this.TagDivide(this._commandText);
			this._command.CommandTimeout = Convert.ToInt32(this._dataAccess.CommandTimeout);

			try
			{
				this._command.Prepare();
			}
			catch (Exception exception)
			{
				throw exception;
			}
		}

		/// <summary>
		/// 分割tag
		/// </summary>
        protected virtual string TagDivide(string argCommandText)
        {
            // A parameter is ":" plus any one character and then a run of characters up to a
            // quote, operator, bracket, comma, "$" or whitespace. Example: ":ID)" matches ":ID".
            var regexParams = new Regex(@":(.[^\'\!\/\+\-\*\|\{\}\,\(\)\<\>\=\s$]*)");
            var str = new StringBuilder();
            var expr = string.Empty;
            var quoteCount = 0;
            var index = 0;
            var start = 0;
            var m = regexParams.Match(argCommandText, start);
            while (m.Success)
            {
                expr = argCommandText.Substring(start, m.Index - start);
                str.Append(expr);
                // Counts the quotes seen so far; an odd total means the match is inside a string
                // literal.
                quoteCount += Regex.Matches(expr, "'").Count;

                if (quoteCount % 2 != 0)
                {
                    // 文字列リテラル内のためそのまま出力
                    str.Append(m.Value);
                    // A match that contains a quote closes the literal, so the count is moved back
                    // to even.
                    if (m.Value.LastIndexOf("'") > -1)
                    {
                        quoteCount++;
                    }
                }
                else
                {
                    // Each use of a name gets its own index. Example: "a=:X or b=:X" becomes "a=@0
                    // or b=@1" on SQL Server, both listed under key "X".
                    str.Append(GetParameterStr(index));

                    string key = m.Value.Substring(1);
                    if (!_sqlParameters.ContainsKey(key))
                    {
                        _sqlParameters.Add(key, new ParameterObject());
                    }
                    (_sqlParameters[key] as ParameterObject).ParameterList.Add(index);

                    IDataParameter param = _command.CreateParameter();
                    param.ParameterName = GetParameterStr(index);                
                    // DbType stays Object until a Set method gives the real type.
                    param.DbType = DbType.Object;
                    _command.Parameters.Add(param);
                    index++;
                }

                start = m.Index + m.Length;
                m = regexParams.Match(argCommandText, start);
            }

            // Any text after the last match is copied unchanged; with no match the SQL is returned
            // as it was.
            str.Append(argCommandText.Substring(start));

            return str.ToString();

        }

		/// <summary>
		/// 获取tag记号来的dbParameter字符串
		/// </summary>
		protected abstract string GetParameterStr(int argIdx);
	}
}
