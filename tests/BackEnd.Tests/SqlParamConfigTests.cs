using Newtonsoft.Json;
using Xunit;
using ZenviNia.SQL.QM.SqlParamConfig;

namespace BackEnd.Tests
{
    public class SqlParamConfigTests
    {
        [Fact]
        public void ConvertParameter_TurnsCompactFormIntoLongForm()
        {
            var compact = JsonConvert.DeserializeObject<SqlQueryStringArrayParameter>(
                "{\"ATTR\":[\"Folio\",\"Serie\"]," +
                "\"COND\":[{\"C\":\"Fecha\",\"V\":[\"20200101\",\"20201231\"],\"O\":2,\"I\":1}]," +
                "\"SUBQ\":[{\"ATTR\":[\"Rfc\"],\"COND\":[],\"SUBQ\":[],\"SORT\":{\"A\":[]}}]," +
                "\"SORT\":{\"A\":[\"Folio\",\"Fecha:Serie\"]}}");

            SqlQueryParameters result = SqlQueryParameterAdapter.ConvertParameter(compact);

            Assert.Equal(new[] { "Folio", "Serie" }, result.Atributos.ConvertAll(a => a.Atributo));
            QueryWhereConfig where = Assert.Single(result.Operadores);
            Assert.Equal("Fecha", where.Atributo);
            Assert.Equal("20200101|20201231", where.Valor);
            Assert.Equal(EnumQueryOperador.Rango, where.Operador);
            Assert.Equal(EnumQueryCondition.NotInclude, where.Condicion);
            Assert.Equal("Rfc", Assert.Single(Assert.Single(result.CondicionSubQuery).Atributos).Atributo);
            // a plain field keeps the ascending default; each part of a ':' group is descending
            Assert.Equal(new[] { "Folio", "Fecha", "Serie" }, result.Order.ConvertAll(o => o.Field));
            Assert.Equal(new[] { EnumQueryOrder.Ascendente, EnumQueryOrder.Descendente, EnumQueryOrder.Descendente },
                         result.Order.ConvertAll(o => o.OrderType).ToArray());
        }

        [Fact]
        public void ConvertParameter_OneValueHasNoSeparator()
        {
            var compact = new SqlQueryStringArrayParameter();
            compact.Operadores.Add(new SqlQueryStringArrayOperatorParam { Attribute = "Rfc", Values = { "AAA010101AAA" } });

            Assert.Equal("AAA010101AAA", SqlQueryParameterAdapter.ConvertParameter(compact).Operadores[0].Valor);
        }
    }
}
