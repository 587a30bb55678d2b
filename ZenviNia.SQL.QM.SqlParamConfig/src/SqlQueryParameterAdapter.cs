/*
 * Converts the compact query description into the verbose one by recursion. Columns are copied in
 * order. Each filter's value list becomes one "|"-joined string. Subqueries are converted by
 * calling the same method. Sort entries become ascending or descending order fields, depending on
 * whether they contain a colon.
 */
using System;
using System.Linq;

namespace ZenviNia.SQL.QM.SqlParamConfig
{
    public static class SqlQueryParameterAdapter
    {
        public static SqlQueryParameters ConvertParameter(SqlQueryStringArrayParameter inputParameter)
        {
            SqlQueryParameters returnValue = new SqlQueryParameters();

            inputParameter.Atributos.ForEach(x =>
            {
                returnValue.Atributos.Add(new QueryFieldConfig { Atributo = x });
            });

            inputParameter.Operadores.ForEach(o =>
            {
                string values = string.Empty;
                // lastValue is the value count and actualValue counts the values added so far. "|"
                // goes after every value but the last: ["a","b","c"] gives "a|b|c", and an empty
                // list leaves Valor as "".
                int lastValue = 0;
                int actualValue = 0;
                if (o.Values.Any())
                {
                    lastValue = o.Values.Count;
                }
               o.Values.ForEach(t =>
               {
                   values += t;
                   if (++actualValue != lastValue)
                        values += "|";
               });
               returnValue.Operadores.Add(new QueryWhereConfig { Atributo = o.Attribute, Operador = o.Operator, Condicion = o.Condition, Valor = values });
            });

            // Each nested subquery goes through the same conversion, keeping its position in the
            // list.
            inputParameter.CondicionSubQuery.ForEach(s =>
                {
                    returnValue.CondicionSubQuery.Add(SqlQueryParameterAdapter.ConvertParameter(s));
                });


            // Example: ":fecha:id" splits into "", "fecha", "id" and adds fecha and id both
            // descending, while "nombre" adds nombre ascending.
            inputParameter.Orden.Attributes.ForEach(o => {

                if (o.Contains(":"))
                {
                    foreach (string orden in o.Split(':'))
                    {
                        // Split leaves empty pieces for leading, trailing or doubled colons, and
                        // these are dropped.
                        if (orden != "")
                        {
                            returnValue.Order.Add(new QueryOrderByConfig { Field = orden, OrderType = EnumQueryOrder.Descendente });
                        }
                    }
                }
                else
                {
                    // OrderType is left at the constructor default, Ascendente.
                    returnValue.Order.Add(new QueryOrderByConfig { Field = o });
                }
            });


            return returnValue;
        }
    }
}
