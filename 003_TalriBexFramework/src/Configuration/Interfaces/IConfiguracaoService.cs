/*
 * Declares a synchronous method that combines five configuration views (system, database, files,
 * DBF files and SQL Server) into one ConfiguracaoDb result.
 */
using TalriBex.Database.Models;
using TalriBex.Framework.Systems.Interfaces.Views;

namespace TalriBex.Framework.Configuration.Interfaces
{
    public interface IConfiguracaoService
    {
        ConfiguracaoDb ObterConfiguracao(IConfiguracaoSistema configuracaoSistema, IConfiguracaoBancoDeDados configuracaoBancoDeDados, IConfiguracaoArquivos configuracaoArquivos, IConfiguracaoArquivosDbf configuracaoArquivosDbf, IConfiguracaoSqlServer configuracaoSqlServer);
    }
}
