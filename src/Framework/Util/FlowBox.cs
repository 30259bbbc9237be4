/*
 * Holds per-call context in an AsyncLocal slot. A host calls SetFlowBox when a call starts, and
 * code further down, including awaited continuations, reads it back with GetFlowBox.
 */
using System.Threading;

namespace Soldatix.Framework.Util
{
    /// <summary>
    /// 当前调用流程的上下文：应用程序标识、令牌和客户端名称；由宿主为每个调用设置
    /// </summary>
    public class FlowBox
    {
        /// <summary>
        /// An AsyncLocal value flows into child async work, but a value set inside a child flow is
        /// not seen by its parent.
        /// </summary>
        private static readonly AsyncLocal<FlowBox> _current = new AsyncLocal<FlowBox>();

        public FlowBox(string appID, string token, string clientName)
        {
            AppID = appID;
            Token = token;
            ClientName = clientName;
        }

        /// <summary>
        /// 当前流程的FlowBox，宿主设置之前为null
        /// </summary>
        public static FlowBox GetFlowBox()
        {
            return _current.Value;
        }

        /// <summary>
        /// 为当前流程（及其派生的异步流程）设置FlowBox
        /// </summary>
        public static void SetFlowBox(FlowBox flowBox)
        {
            _current.Value = flowBox;
        }

        public string AppID { get; }

        /// <summary>
        /// Unlike the other two properties, the token can be replaced after construction.
        /// </summary>
        public string Token { get; set; }

        public string ClientName { get; }
    }
}
