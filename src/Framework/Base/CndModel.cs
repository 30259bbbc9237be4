/*
 * Describes one query condition for the GetList methods: a column, an operator such as "=", a
 * parameter name and a value.
 */
namespace Soldatix.Framework.Base
{
    /// <summary>
    /// 查询条件：列名、比较符、参数名和值，值总是以参数传递
    /// </summary>
    public class CndModel
    {
        public CndModel(string name, string linkChar, string parName, object value)
        {
            Name = name;
            LinkChar = linkChar;
            ParName = parName;
            Value = value;
        }

        /// <summary>
        /// 相等条件，参数名为空时取列名
        /// </summary>
        public CndModel(string name, object value)
            : this(name, "=", "", value)
        {
        }

        public string Name { get; }

        public string LinkChar { get; }

        /// <summary>
        /// Settable because the GetList methods replace an empty name with the column name.
        /// </summary>
        public string ParName { get; set; }

        public object Value { get; }
    }
}
