/*
 * Holds one named query parameter's current value and the list of positions in the command's
 * parameter collection where that name occurs. The prepared query setters walk this list, so a
 * single call updates each occurrence.
 */
using System.Collections;
///<summary>
///Parameter参数对象类
///</summary>
namespace Priralor.Connection
{
    public class ParameterObject
    {
        private ArrayList _parameterList = new ArrayList();
        /// <summary>
        /// 使用该Parameter的List索引
        /// 以备以后如果参数值修改的话，简化此操作。
        /// </summary>
        public ArrayList ParameterList
        {
            get { return _parameterList; }
            set { _parameterList = value; }
        }

        private object _value = null;
        public object ParameValue
        {
            get { return _value; }
            set { _value = value; }
        }
    }
}
