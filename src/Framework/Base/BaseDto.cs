/*
 * Base class for transfer objects; it carries a field update list and an edit state.
 */
using System;
using System.Collections.Generic;
using Soldatix.Framework.Constants.Enums;

namespace Soldatix.Framework.Base
{
    /// <summary>
    /// 数据传输对象的基类
    /// </summary>
    [Serializable]
    public class BaseDto
    {
        /// <summary>
        /// 需要更新的字段；为null时各字段保持默认（需要更新）
        /// </summary>
        public List<BaseField> NeedUpdateList { get; set; }

        /// <summary>
        /// Defaults to None, the first EditFlag member, until a caller sets it.
        /// </summary>
        public EditFlag EditFlag { get; set; }
    }
}
