/*
 * Provides plain SELECT builders, with no joins and no builder class, for the email settings and
 * the general configuration records.
 */
using TalriBex.Dapper.Framework.SqlBuilder;
using TalriBex.ServiceG5.Objects.ConfiguracoesG5;
using TalriBex.ServiceG5.Objects.GerenciadorDeEmail;

namespace TalriBex.ServiceG5.Queries
{
    public class ConfiguracaoQuery
    {
        public static SqlSelect<ConfiguracaoDeEmail> ConfiguracaoEmail => new SqlSelect<ConfiguracaoDeEmail>();

        public static SqlSelect<Configuracoes> Configuracao => new SqlSelect<Configuracoes>();
    }
}
