// Stand-in for the maker's Org.Database.Connector: a DataContext over the SQL Server stand-in, its
// connection string named "Norvivex" in the running program's config file.
using System.Configuration;
using System.Data.Linq;

namespace Org.Database
{
    public static class Connector
    {
        public static DataContext GetDataContext()
        {
            return new DataContext(new SqlServerConnection(ConfigurationManager.ConnectionStrings["Norvivex"].ConnectionString));
        }
    }
}
