/*
 * Provider-neutral parameter types. The SetDBNull overrides switch on these to pick each
 * database's own type.
 */
namespace Priralor.Connection
{
    ///<summary>
    ///通用参数类型
    ///</summary>
    public enum CommDbType : int
    {
        _Int = 0,
        _Long = 1,
        _Double = 2,
        _Decimal = 3,
        _String = 4,
        _Date = 5,
        _Image = 6,
    }
}
