// SQLite stands in for the application's SQL Server database. .NET reads no ADO.NET provider from
// config, so this registers System.Data.SQLite's factory and its Entity Framework services under
// the provider name that the model and the connection string use.
namespace Data
{
    using System.Data.Entity;
    using System.Data.Entity.Core.Common;
    using System.Data.SQLite;
    using System.Data.SQLite.EF6;

    public class MSCHEDULEConfiguration : DbConfiguration
    {
        public MSCHEDULEConfiguration()
        {
            SetProviderFactory("System.Data.SQLite", SQLiteFactory.Instance);
            SetProviderServices("System.Data.SQLite", (DbProviderServices)((System.IServiceProvider)SQLiteProviderFactory.Instance).GetService(typeof(DbProviderServices)));
        }
    }
}
