namespace Soldatix.Framework.Base
{
    /// <summary>
    /// 分页模型；本模块的DAO不做分页，只在GetPageList的签名中用到
    /// </summary>
    public class PageModel
    {
    }
}
