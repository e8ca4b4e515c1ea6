/*
 * Application exception with three constructors: none, a message, or a message with an inner
 * exception.
 */
using System;
namespace Priralor.Connection.Exceptions
{
    /// <summary>
    /// NotFoundException 获取数据空异常类
    /// </summary>
    public class NotFoundException : ApplicationException
    {
        public NotFoundException() : base() { }
        public NotFoundException(string argMessage) : base(argMessage) { }
        public NotFoundException(string argMessage, System.Exception inner) : base(argMessage, inner) { }
    }
}
