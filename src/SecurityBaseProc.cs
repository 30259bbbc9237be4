/*
 * Base for the security module's business classes. Its constructor runs before any derived
 * constructor body. When ConfigHelper.ProcNeedAuthorization is on, it rejects the call unless the
 * current FlowBox carries a token that TokenPool knows; with the setting off, it only records the
 * token when one is present. authenticate and authorize are virtual, and authorize relies on
 * _token having been set first.
 */
using Soldatix.Framework.Base;
using Soldatix.Framework.Configuration;
using Soldatix.Framework.Constants.Enums;
using Soldatix.Framework.Util;

namespace Soldatix.Framework.Security {
    /// <summary>
    /// 安全模块所有的业务对象都必须集成该类
    /// </summary>
    public class SecurityBaseProc: BaseProc {
        protected string _resource;
        /// <summary>
        /// Token of the current caller, taken from the FlowBox and passed by authorize to
        /// SecurityHelper.
        /// </summary>
        protected string _token;
        protected bool _needAuthorization = false;

        /// <summary>
        /// 安全业务对象的构造函数，如果确实是在开发一个安全相关的功能，那么必须添加authenticate()认证，如果是需要后续自己已经开发完了，或刚开始集成可以使用authorization（需要授权的页面开发者自行判断是否授权）进行授权。
        /// </summary>
        public SecurityBaseProc()
            : base() {
            if (ConfigHelper.ProcNeedAuthorization) {
                //验证有没有经过认证，实际上就是有没有登录
                if (!authenticate()) {
                    genException("没有经过认证的请求！", ExceptionType.Proc);
                }
                // 验证一次资源的权限没有
                if (_needAuthorization) {
                    if (!authorize(_resource)){
                        genException("没有经过授权的请求！", ExceptionType.Proc);
                    }
                }
            } else {
                //需要记录业务日志和修改操作日志的话，步骤很简单，1、只记录业务日志的业务对象都必须集成BaseProc，2、需要记录修改信息的业务对象集成SecurityBaseProc
                FlowBox flowbox = FlowBox.GetFlowBox();
                if (flowbox != null && flowbox.Token != null) {
                    _token = flowbox.Token;
                    TokenPool.Has(flowbox.Token);
                }
            }
        }

        /// <summary>
        /// 通过token判断该操作者是否认证过
        /// </summary>
        /// <returns></returns>
        protected virtual bool authenticate() {
            FlowBox box = FlowBox.GetFlowBox();
            if (box == null) {
                // A missing FlowBox or token raises an error here. An unknown token instead
                // returns false, and the constructor then raises the error.
                genException("没有初始化FlowBox！", ExceptionType.Proc);
            }
            if (box.Token == null) {
                genException("没有经过认证的请求！", ExceptionType.Proc);
            }
            _token = box.Token;
            return TokenPool.Has(box.Token);
        }

        /// <summary>
        /// 确保一次页面授权是否合法
        /// </summary>
        /// <param name="resouce"></param>
        /// <returns></returns>
        protected virtual bool authorize(string resouce) {
            return SecurityHelper.Authorize(_token, resouce);
        }
    }
}
