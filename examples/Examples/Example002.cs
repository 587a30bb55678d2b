using System;
using Newtonsoft.Json;
using ZenviNia.SQL.QM.SqlParamConfig;

namespace Examples
{
    /// <summary>002: compact query JSON (ATTR/COND/SUBQ/SORT) to the long form.</summary>
    public static class Example002
    {
        public static void Run(string[] args)
        {
            var compact = JsonConvert.DeserializeObject<SqlQueryStringArrayParameter>(args[0]);
            Console.WriteLine(JsonConvert.SerializeObject(SqlQueryParameterAdapter.ConvertParameter(compact), Formatting.Indented));
        }
    }
}
