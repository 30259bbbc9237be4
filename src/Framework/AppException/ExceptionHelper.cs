using Soldatix.Framework.Constants.Enums;

namespace Soldatix.Framework.AppException
{
    /// <summary>
    /// 异常工具类
    /// </summary>
    public static class ExceptionHelper
    {
        /// <summary>
        /// 抛出框架异常，不会返回
        /// </summary>
        /// <param name="message">错误信息</param>
        /// <param name="type">异常类型</param>
        public static void GenException(string message, ExceptionType type)
        {
            throw new SysException(message);
        }
    }
}
