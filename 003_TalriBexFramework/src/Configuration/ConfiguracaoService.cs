/*
 * Builds the conversion settings for the chosen source system: the selected system's description
 * is mapped to a TipoSistema and a switch picks one of three builders. Dbf and XmlDfe sources get
 * file-based settings, and every other type gets database settings. Each builder copies values
 * from the configuration interfaces into a concrete ConfiguracaoDb subtype.
 */
using TalriBex.Database.Models;
using TalriBex.Framework.Configuration.Interfaces;
using TalriBex.Framework.Helpers;
using TalriBex.Framework.Systems.Enums;
using TalriBex.Framework.Systems.Interfaces.Views;

namespace TalriBex.Framework.Configuration
{
    public class ConfiguracaoService : IConfiguracaoService
    {
        /// <summary>
        /// Only the arguments read by the chosen branch are dereferenced, so for Dbf the database,
        /// file and SQL Server arguments are never touched, while configuracaoSistema and its
        /// SistemaSelecionado are always read.
        /// </summary>
        public ConfiguracaoDb ObterConfiguracao(IConfiguracaoSistema configuracaoSistema, IConfiguracaoBancoDeDados configuracaoBancoDeDados, IConfiguracaoArquivos configuracaoArquivos, IConfiguracaoArquivosDbf configuracaoArquivosDbf, IConfiguracaoSqlServer configuracaoSqlServer)
        {
            // The branch is chosen from the Descricao text rather than from an id, so the outcome
            // depends on that text alone.
            var tipoSistema = (TipoSistema)HelperExtensions.GetEnumFromDescription<TipoSistema>(configuracaoSistema.SistemaSelecionado.Descricao);

            ConfiguracaoDb configuracao = null;

            // Every branch assigns a newly constructed object, so the null initial value is never
            // what gets returned.
            switch (tipoSistema)
            {
                case TipoSistema.Dbf:
                    configuracao = OterConfiguracaoArquivoDbf(configuracaoSistema, configuracaoArquivosDbf);
                    break;
                case TipoSistema.XmlDfe:
                    configuracao = ObterConfiguracaoArquivoXmlDfe(configuracaoSistema, configuracaoArquivos);
                    break;
                // Any TipoSistema other than Dbf and XmlDfe falls through to the database
                // settings, including members added to the enum later.
                default:
                    configuracao = ObterConfiguracaoBancoDeDados(configuracaoSistema, configuracaoBancoDeDados, configuracaoSqlServer);
                    break;

            }

            return configuracao;
        }

        /// <summary>
        /// Arguments are positional, so their order must match the ConfiguracaoBancoDeDadosDb
        /// constructor exactly; swapping two same-typed arguments would still compile but assign
        /// the wrong values.
        /// </summary>
        private ConfiguracaoDb ObterConfiguracaoBancoDeDados(IConfiguracaoSistema configuracaoSistema, IConfiguracaoBancoDeDados configuracaoBancoDeDados, IConfiguracaoSqlServer configuracaoSqlServer)
        {
            return new ConfiguracaoBancoDeDadosDb(
                configuracaoSistema.SistemaSelecionado.Descricao,
                configuracaoSistema.SistemaSelecionado.NavegacaoPersonalizada,
                configuracaoSistema.SistemaSelecionado.TipoBancoDeDados,
                configuracaoBancoDeDados.Caminho,
                configuracaoSistema.ConverterPessoa,
                configuracaoSistema.ConverterProdutoEServico,
                configuracaoSistema.ConverterMovimentacaoDeEntradaESaida,
                configuracaoSistema.ConverterMovimentacaoFinanceira,
                configuracaoSqlServer.Servidor,
                configuracaoSqlServer.Database);
        }

        /// <summary>
        /// Passes the five per-document folder paths and the two Utilizar options ahead of the four
        /// Converter flags, an order unlike the other two builders, and reads no database or SQL
        /// Server values.
        /// </summary>
        private ConfiguracaoDb ObterConfiguracaoArquivoXmlDfe(IConfiguracaoSistema configuracaoSistema, IConfiguracaoArquivos configuracaoArquivos)
        {
            return new ConfiguracaoArquivoXmlDfeDb(
                configuracaoSistema.SistemaSelecionado.Descricao,
                configuracaoSistema.SistemaSelecionado.NavegacaoPersonalizada,
                configuracaoArquivos.CaminhoArquivosNotasDeCompra,
                configuracaoArquivos.CaminhoArquivosNfeEntrada,
                configuracaoArquivos.CaminhoArquivosNfeSaida,
                configuracaoArquivos.CaminhoArquivosNfce,
                configuracaoArquivos.CaminhoArquivosCfe,
                configuracaoArquivos.UtilizarPrecoUltimaCompraNoPrecoDeCusto,
                configuracaoArquivos.UtilizarCodigoDeBarrasComoIdentificador,
                configuracaoSistema.ConverterPessoa,
                configuracaoSistema.ConverterProdutoEServico,
                configuracaoSistema.ConverterMovimentacaoDeEntradaESaida,
                configuracaoSistema.ConverterMovimentacaoFinanceira);
        }

        /// <summary>
        /// Only CaminhoArquivosDbf, the regime, the CEP lookup option and RamoAtividadeSelecionado
        /// come from the DBF settings; the description, navigation and Converter flags come from
        /// configuracaoSistema.
        /// </summary>
        private ConfiguracaoDb OterConfiguracaoArquivoDbf(IConfiguracaoSistema configuracaoSistema, IConfiguracaoArquivosDbf configuracaoArquivos)
        {
            // The regime is passed as the name GetNameEnum produces from the selected entry's Key,
            // not as the key value itself.
            return new ConfiguracaoArquivoDbfDb(
                configuracaoSistema.SistemaSelecionado.Descricao,
                configuracaoSistema.SistemaSelecionado.NavegacaoPersonalizada,
                configuracaoSistema.ConverterPessoa,
                configuracaoSistema.ConverterProdutoEServico,
                configuracaoSistema.ConverterMovimentacaoDeEntradaESaida,
                configuracaoSistema.ConverterMovimentacaoFinanceira,
                configuracaoArquivos.CaminhoArquivosDbf,
                configuracaoArquivos.RegimeTributarioEmitenteSelecionado.Key.GetNameEnum(),
                configuracaoArquivos.PreencherEnderecoAtravesDaPesquisaDoCep,
                configuracaoArquivos.RamoAtividadeSelecionado);
        }
    }
}
