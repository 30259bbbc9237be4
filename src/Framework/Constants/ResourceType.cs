namespace Soldatix.Framework.Constants
{
    /// <summary>
    /// 资源类型（T_FRAME_RESOURCE.RESOURCETYPE）：0为页面，1为页面内含资源
    /// </summary>
    public static class ResourceType
    {
        /// <summary>
        /// 菜单
        /// </summary>
        public const int Menu = 2;
    }
}
