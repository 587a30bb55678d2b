using System.Data.SqlClient;
using FactoryBusinessRules;
using IWCBusinessRules;
using BusinessRules.SQL.QM.Execution;
using Microsoft.Practices.Unity;
using Xunit;

namespace BackEnd.Tests
{
    public class BusinessRulesTests
    {
        [Fact]
        public void CreateConnectionString_UsesTheHostSettings()
        {
            var built = new SqlConnectionStringBuilder(SqlExecuter.Instance.CreateConnectionString("Company1"));

            Assert.Equal("localhost", built.DataSource);
            Assert.Equal("sa", built.UserID);
            Assert.Equal("Company1", built.InitialCatalog);
        }

        public class Storage
        {
        }

        [Fact]
        public void Factory_ResolvesRegisteredNamesOnly()
        {
            Assert.IsType<IBusinessRulesRestService.BusinessRules>(BusinessRulesFactory.Instance.CreateFactory<IWebApiConfig>("IWCBusiness"));

            BusinessRulesFactory.Instance.RegisterStorage(typeof(Storage), "Lucene");
            Assert.IsType<Storage>(BusinessRulesFactory.Instance.CreateStorage(typeof(Storage), "Lucene"));

            Assert.Throws<ResolutionFailedException>(() => BusinessRulesFactory.Instance.CreateFactory<IWebApiConfig>("Other"));
        }
    }
}
