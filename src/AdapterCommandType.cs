/*
 * Lists the kinds of command a data adapter can be built around.
 */
namespace Priralor.Connection
{
    ///<summary>
    ///DataAdapter命令类型
    ///</summary>
    public enum AdapterCommandType : int
    {
        Select = 0,
        Insert = 1,
        Delete = 2,
        Update = 3,
    }
}
