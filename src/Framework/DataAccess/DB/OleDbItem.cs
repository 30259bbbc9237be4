/*
 * Carries one SQL statement with positional parameters. Callers set the text and add values with
 * AddPar in the order the markers appear, and the data access layer reads them back through the
 * internal Pars list.
 */
using System.Collections.Generic;
using System.Data;

namespace Soldatix.Framework.DataAccess.DB
{
    /// <summary>
    /// 一条SQL语句及其参数；参数按添加的顺序对应语句中的"?"
    /// </summary>
    public class OleDbItem
    {
        /// <summary>
        /// Order is what binds: the n-th entry goes to the n-th marker. Names are only labels, so
        /// they may be null or repeat.
        /// </summary>
        private readonly List<KeyValuePair<string, object>> _pars = new List<KeyValuePair<string, object>>();

        public OleDbItem()
            : this("")
        {
        }

        public OleDbItem(string text)
        {
            Text = text ?? "";
            Type = CommandType.Text;
        }

        public string Text { get; set; }

        public CommandType Type { get; set; }

        /// <summary>
        /// 添加参数，参数名可以为null
        /// </summary>
        public void AddPar(string name, object value)
        {
            _pars.Add(new KeyValuePair<string, object>(name, value));
        }

        internal List<KeyValuePair<string, object>> Pars
        {
            get { return _pars; }
        }
    }
}
