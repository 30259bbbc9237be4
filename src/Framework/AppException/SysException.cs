/*
 * Exception type that framework code and business objects throw for every reported error.
 */
namespace Soldatix.Framework.AppException
{
    /// <summary>
    /// 框架异常：框架及业务对象报告的错误都以此类型抛出
    /// </summary>
    public class SysException : System.Exception
    {
        public SysException(string message)
            : base(message)
        {
        }
    }
}
