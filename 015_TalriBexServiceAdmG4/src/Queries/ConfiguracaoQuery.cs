/*
 * Holds the raw SQL that reads every row and column of the integridade table.
 */
namespace TalriBex.ServiceAdmG4.Queries
{
    public class ConfiguracaoQuery
    {
        public static string Configuracao => "select * from integridade";
    }
}
