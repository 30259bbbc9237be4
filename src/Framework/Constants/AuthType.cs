/*
 * Integer codes for the kinds of grant target; the demo host passes them as decimal AuthType
 * values.
 */
namespace Soldatix.Framework.Constants
{
    /// <summary>
    /// 授权类型（T_FRAME_RESOURCEAUTH.AUTHTYPE）：授权给角色、部门或用户
    /// </summary>
    public static class AuthType
    {
        public const int Role = 1;
        public const int Org = 2;
        public const int User = 3;
    }
}
