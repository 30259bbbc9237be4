using System;
using System.Xml.Serialization;
using Soldatix.Framework.Security.DAL.Orm;
 

namespace Soldatix.Framework.Security.BLL.Model {
    ///<summary>
    /// 数据模型
    /// 注意：本模型原本存在于BLL中 现在转移到Model(DTO)中，使数据的流通得到标准化订，建议以后不再使用BLL里面的Model
    /// 这里是DTO的子类同时BLL的Model还是BLL的，等价于以前的BLL里面的Model
    ///</summary>
    [Serializable]
    public class TFrameOrgModel : TFrameOrgDto{
    }
}
