/*
 * Edit states that BaseDto.EditFlag can take; None is the default.
 */
namespace Soldatix.Framework.Constants.Enums
{
    /// <summary>
    /// 数据传输对象的编辑状态
    /// </summary>
    public enum EditFlag
    {
        None,
        Unchanged
    }
}
