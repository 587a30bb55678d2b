/*
 * Plain data classes describe a query in two shapes: a verbose one rooted at SqlQueryParameters
 * and a compact one rooted at SqlQueryStringArrayParameter with short JSON keys. Both list
 * selected columns, filter conditions and sort order, and each nests subqueries of its own type.
 * SqlQueryParameterAdapter.ConvertParameter maps the compact shape onto the verbose one. Every
 * constructor sets strings to empty and lists to new empty lists, so a freshly built object can be
 * iterated without null checks.
 */
using System;
using System.Collections.Generic;

namespace ZenviNia.SQL.QM.SqlParamConfig
{
    #region SQLQueryBuilder

    /// <summary>
    /// One selected column name, read from and written to JSON under the key "atributo".
    /// </summary>
    public class QueryFieldConfig
    {
        private string _atributo;

        public QueryFieldConfig()
        {
            _atributo = string.Empty;
        }

        [Newtonsoft.Json.JsonProperty("atributo")]
        public string Atributo { get { return _atributo; } set { _atributo = value; } }
    }

    /// <summary>
    /// One sort column. It has no JsonProperty attributes, so Newtonsoft.Json uses the property
    /// names Field and OrderType as keys. It starts ascending, and the adapter sets Descendente
    /// only for colon-marked sort entries.
    /// </summary>
    public class QueryOrderByConfig
    {
        private string _field;
        private EnumQueryOrder _orderType;

        public QueryOrderByConfig()
        {
            _field = string.Empty;
            _orderType = EnumQueryOrder.Ascendente;
        }

        public string Field { get { return _field; } set { _field = value; } }
        public EnumQueryOrder OrderType { get { return _orderType; } set { _orderType = value; } }
    }

    /// <summary>
    /// Ascendente is 0, so default(EnumQueryOrder) and any order that is never set mean ascending,
    /// while a numeric 1 in JSON means descending.
    /// </summary>
    public enum EnumQueryOrder
    {
        Descendente = 1,
        Ascendente = 0
    }

    /// <summary>
    /// One filter condition. Valor is a single string, so when the adapter has several values it
    /// joins them with "|" (for example "1|5").
    /// </summary>
    public class QueryWhereConfig
    {
        private string _atributo;
        private string _valor;
        private EnumQueryOperador _operador;
        private EnumQueryCondition _condition;

        public QueryWhereConfig()
        {
            _atributo = string.Empty;
            _valor = string.Empty;
            _operador = EnumQueryOperador.Igual;
            _condition = EnumQueryCondition.Include;
        }

        [Newtonsoft.Json.JsonProperty("atributo")]
        public string Atributo { get { return _atributo; } set { _atributo = value; } }
        [Newtonsoft.Json.JsonProperty("valor")]
        public string Valor { get { return _valor; } set { _valor = value; } }
        [Newtonsoft.Json.JsonProperty("operador")]
        public EnumQueryOperador Operador { get { return _operador; } set { _operador = value; } }
        [Newtonsoft.Json.JsonProperty("condicion")]
        public EnumQueryCondition Condicion { get { return _condition; } set { _condition = value; } }
    }

    /// <summary>
    /// With no converter attribute, Newtonsoft.Json writes these as the integers 0 to 4 in
    /// declaration order, so reordering members changes what existing JSON means. Igual, being 0,
    /// is the default.
    /// </summary>
    public enum EnumQueryOperador
    {
        Igual,
        Like,
        Rango,
        Lista,
        SubQuery
    }

    /// <summary>
    /// Include is 0, so a condition that is never set is Include.
    /// </summary>
    public enum EnumQueryCondition
    {
        Include,
        NotInclude,
    }

    /// <summary>
    /// Root of the verbose form. CondicionSubQuery holds more instances of this same type, so the
    /// description is a tree of any depth.
    /// </summary>
    public class SqlQueryParameters
    {
        private List<QueryFieldConfig> _atributos;
        private List<QueryWhereConfig> _operadores;
        private List<QueryOrderByConfig> _orderby;
        private List<SqlQueryParameters> _conditionSubQuery;

        public SqlQueryParameters()
        {
            _atributos = new List<QueryFieldConfig>();
            _operadores = new List<QueryWhereConfig>();
            _orderby = new List<QueryOrderByConfig>();
            _conditionSubQuery = new List<SqlQueryParameters>();
        }

        [Newtonsoft.Json.JsonProperty("atributos")]
        public List<QueryFieldConfig> Atributos { get { return _atributos; } set { _atributos = value; } }
        [Newtonsoft.Json.JsonProperty("operadores")]
        public List<QueryWhereConfig> Operadores { get { return _operadores; } set { _operadores = value; } }
        [Newtonsoft.Json.JsonProperty("order")]
        public List<QueryOrderByConfig> Order { get { return _orderby; } set { _orderby = value; } }
        [Newtonsoft.Json.JsonProperty("condicionsubquery")]
        public List<SqlQueryParameters> CondicionSubQuery { get { return _conditionSubQuery; } set { _conditionSubQuery = value; } }
    }
    #endregion

    #region StringArrayQueryBuilder

    /// <summary>
    /// Sort list of the compact form, under JSON key "A". The adapter reads entries without a colon
    /// as ascending and the colon-separated names in other entries as descending.
    /// </summary>
    public class SqlQueryStrinArraySortOperatorParam
    {
        private List<string> _attributes;
        private EnumQueryOrder _queryOrder;

        public SqlQueryStrinArraySortOperatorParam()
        {
            _attributes = new List<string>();
            _queryOrder = EnumQueryOrder.Ascendente;
        }

        [Newtonsoft.Json.JsonProperty("A")]
        public List<string> Attributes { get { return _attributes; } set { _attributes = value; } }
    }

    /// <summary>
    /// One filter in the compact form, with single-letter JSON keys C, V, O and I. Values stays a
    /// list here and is joined into one string only on conversion.
    /// </summary>
    public class SqlQueryStringArrayOperatorParam
    {
        private string _attribute;
        private List<string> _values;
        private EnumQueryOperador _operator;
        private EnumQueryCondition _condition;

        public SqlQueryStringArrayOperatorParam()
        {
            _attribute = string.Empty;
            _values = new List<string>();
            _operator = EnumQueryOperador.Igual;
            _condition = EnumQueryCondition.Include;
        }

        [Newtonsoft.Json.JsonProperty("C")]
        public string Attribute { get { return _attribute; } set { _attribute = value; } }
        [Newtonsoft.Json.JsonProperty("V")]
        public List<string> Values { get { return _values; } set { _values = value; } }
        [Newtonsoft.Json.JsonProperty("O")]
        public EnumQueryOperador Operator { get { return _operator; } set { _operator = value; } }
        [Newtonsoft.Json.JsonProperty("I")]
        public EnumQueryCondition Condition { get { return _condition; } set { _condition = value; } }
    }

    /// <summary>
    /// Root of the compact form, with keys ATTR, COND, SUBQ and SORT. Orden is created in the
    /// constructor, so a freshly built instance has an empty sort list ready to use.
    /// </summary>
    public class SqlQueryStringArrayParameter
    {
        private List<string> _atributos;
        private List<SqlQueryStringArrayOperatorParam> _operadores;
        private List<SqlQueryStringArrayParameter> _conditionSubQuery;
        private SqlQueryStrinArraySortOperatorParam _sort;

        public SqlQueryStringArrayParameter()
        {
            _atributos = new List<string>();
            _operadores = new List<SqlQueryStringArrayOperatorParam>();
            _conditionSubQuery = new List<SqlQueryStringArrayParameter>();
            _sort = new SqlQueryStrinArraySortOperatorParam();
        }

        [Newtonsoft.Json.JsonProperty("ATTR")]
        public List<string> Atributos { get { return _atributos; } set { _atributos = value; } }
        [Newtonsoft.Json.JsonProperty("COND")]
        public List<SqlQueryStringArrayOperatorParam> Operadores { get { return _operadores; } set { _operadores = value; } }
        [Newtonsoft.Json.JsonProperty("SUBQ")]
        public List<SqlQueryStringArrayParameter> CondicionSubQuery { get { return _conditionSubQuery; } set { _conditionSubQuery = value; } }
        [Newtonsoft.Json.JsonProperty("SORT")]
        public SqlQueryStrinArraySortOperatorParam Orden { get { return _sort; } set { _sort = value; } }
    }
    #endregion
}
