/*
 * Read-only SQL Server settings: the server name and the database name.
 */
namespace TalriBex.Framework.Systems.Interfaces.Views
{
    public interface IConfiguracaoSqlServer
    {
        string Servidor { get; }
        string Database { get; }
    }
}
