/*
 * Base class for business objects, with helpers that raise errors as SysException. genException
 * passes a message and an ExceptionType on to ExceptionHelper.GenException. filterException
 * converts caught exceptions so that a caller sees only SysException.
 */
using System;
using System.Runtime.ExceptionServices;
using Soldatix.Framework.AppException;
using Soldatix.Framework.Constants.Enums;

namespace Soldatix.Framework.Base
{
    /// <summary>
    /// 业务对象的基类
    /// </summary>
    public class BaseProc
    {
        /// <summary>
        /// 抛出业务异常
        /// </summary>
        protected void genException(string message)
        {
            genException(message, ExceptionType.Proc);
        }

        protected void genException(string message, ExceptionType type)
        {
            ExceptionHelper.GenException(message, type);
        }

        /// <summary>
        /// 把错误交给调用者：框架异常原样抛出，其他异常包装为SysException
        /// </summary>
        /// <param name="where">出错的位置</param>
        /// <param name="ex">捕获的异常</param>
        protected void filterException(string where, Exception ex)
        {
            // Rethrows a SysException with its original stack trace instead of wrapping it again.
            if (ex is SysException)
                ExceptionDispatchInfo.Capture(ex).Throw();
            // Other exceptions are wrapped, with the location as a prefix to the message;
            // filterException never returns normally.
            throw new SysException(where + "：" + ex.Message);
        }
    }
}
