/*
 * Error categories given to ExceptionHelper.GenException and to BaseProc.genException.
 */
namespace Soldatix.Framework.Constants.Enums
{
    /// <summary>
    /// 异常类型
    /// </summary>
    public enum ExceptionType
    {
        SysException,
        System,
        Proc,
        OperationException
    }
}
