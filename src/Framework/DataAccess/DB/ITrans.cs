/*
 * A database access object that can also commit or roll back its work.
 */
namespace Soldatix.Framework.DataAccess.DB
{
    /// <summary>
    /// 事务：在其中执行的语句在提交后生效，回滚后撤销；提交或回滚后连接关闭
    /// </summary>
    public interface ITrans : IOleDbAccess
    {
        void Commit();

        void Rollback();
    }
}
