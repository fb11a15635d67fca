/*
 * Holds two fixed tables that place configuration kinds into the shared GrupoConfiguracao groups:
 * one table for the Configuracoes enum and one for ConfiguracoesDoServidor. Each table is written
 * as a list of relation objects and turned into an ILookup once, when the type is first
 * initialised, so callers read a ready-made index and never touch the list. The alias for
 * Configuracoes is needed because, inside this namespace, the bare name would otherwise resolve to
 * the enclosing TalriBex.FrameworkG5.Projections.Configuracoes namespace rather than the enum.
 */
using TalriBex.ServiceG5.Types;
using System.Collections.Generic;
using System.Linq;
namespace TalriBex.FrameworkG5.Projections.Configuracoes.Validations
{
    using Configuracoes = TalriBex.ServiceG5.Types.Configuracoes;

    /// <summary>
    /// Carries only static members, so callers use the two lookups through the class name and never
    /// need an instance.
    /// </summary>
    public class ValidarConfiguracao
    {
        /// <summary>
        /// The lookup is keyed by each relation's TipoConfiguracao, not by its group. To find which
        /// group a kind belongs to, index it directly; to list a group's members, scan the whole
        /// lookup. Every first argument in this list is a different enum value. Indexing a key that
        /// has no relation returns an empty sequence rather than throwing, so a caller's
        /// first-element access decides what a missing entry means. Adding a relation with a key
        /// already present makes that key return both relations, in list order. Moving an entry to
        /// another group only means changing its second argument.
        /// </summary>
        public static ILookup<Configuracoes, RelacaoGrupoConfiguracao> RelacoesGruposConfiguracoes = new List<RelacaoGrupoConfiguracao>
            {
                new RelacaoGrupoConfiguracao(Configuracoes.ConfiguracoesMatrix, GrupoConfiguracao.ConfiguracoesServidor),
                new RelacaoGrupoConfiguracao(Configuracoes.ConfiguracoesConcentrador, GrupoConfiguracao.ConfiguracoesServidor),
                new RelacaoGrupoConfiguracao(Configuracoes.ConfiguracoesCartao, GrupoConfiguracao.ConfiguracoesServidor),
                new RelacaoGrupoConfiguracao(Configuracoes.ConfigServicosExe, GrupoConfiguracao.ConfiguracaoDiversas),
                new RelacaoGrupoConfiguracao(Configuracoes.ConfigClassificacao, GrupoConfiguracao.ConfiguracaoDiversas),
                new RelacaoGrupoConfiguracao(Configuracoes.ConfigRelatorios, GrupoConfiguracao.ConfiguracaoDiversas),
                new RelacaoGrupoConfiguracao(Configuracoes.ConfigMeiosPagamentos, GrupoConfiguracao.ConfiguracaoDiversas),
                new RelacaoGrupoConfiguracao(Configuracoes.ConfigVendas, GrupoConfiguracao.ConfiguracaoDiversas),
                new RelacaoGrupoConfiguracao(Configuracoes.ConfigValidadeSenha, GrupoConfiguracao.ConfiguracaoDiversas),
                new RelacaoGrupoConfiguracao(Configuracoes.ConfigPedidoVendas, GrupoConfiguracao.ConfiguracaoDiversas),
                new RelacaoGrupoConfiguracao(Configuracoes.ConfigTemposDeEspera, GrupoConfiguracao.ConfiguracaoDiversas),
                new RelacaoGrupoConfiguracao(Configuracoes.ConfigAutilitarios, GrupoConfiguracao.ConfiguracaoDiversas),
                new RelacaoGrupoConfiguracao(Configuracoes.ConfigCheques, GrupoConfiguracao.ConfiguracaoDiversas),
                new RelacaoGrupoConfiguracao(Configuracoes.ConfigConvenios, GrupoConfiguracao.ConfiguracaoDiversas),
                new RelacaoGrupoConfiguracao(Configuracoes.ConfigEstoque, GrupoConfiguracao.ConfiguracaoDiversas),
                new RelacaoGrupoConfiguracao(Configuracoes.ConfigFaturamentos, GrupoConfiguracao.ConfiguracaoDiversas),
                new RelacaoGrupoConfiguracao(Configuracoes.ConfigFechamentos, GrupoConfiguracao.ConfiguracaoDiversas),
                new RelacaoGrupoConfiguracao(Configuracoes.ConfigFidelizacao, GrupoConfiguracao.ConfiguracaoDiversas),
                new RelacaoGrupoConfiguracao(Configuracoes.ConfigFiscais, GrupoConfiguracao.ConfiguracaoDiversas),
                new RelacaoGrupoConfiguracao(Configuracoes.ConfigPetroshop, GrupoConfiguracao.ConfiguracaoDiversas),
                new RelacaoGrupoConfiguracao(Configuracoes.ConfigTanques, GrupoConfiguracao.ConfiguracaoDiversas),
                new RelacaoGrupoConfiguracao(Configuracoes.ConfigVendasLubrificantes, GrupoConfiguracao.ConfiguracaoDiversas),
                new RelacaoGrupoConfiguracao(Configuracoes.ConfigNcm, GrupoConfiguracao.ConfiguracaoDiversas),
                new RelacaoGrupoConfiguracao(Configuracoes.ConfigTrocasTurno, GrupoConfiguracao.ConfiguracaoDiversas),
                new RelacaoGrupoConfiguracao(Configuracoes.ConfigVeiculos, GrupoConfiguracao.ConfiguracaoDiversas),
                new RelacaoGrupoConfiguracao(Configuracoes.ConfigVouchers, GrupoConfiguracao.ConfiguracaoDiversas),
                new RelacaoGrupoConfiguracao(Configuracoes.ConfigImpressoras, GrupoConfiguracao.ConfiguracaoDiversas),
                new RelacaoGrupoConfiguracao(Configuracoes.ConfigParcelasCartoes, GrupoConfiguracao.ConfiguracaoDiversas),
                new RelacaoGrupoConfiguracao(Configuracoes.ConfigCaixas, GrupoConfiguracao.ConfiguracaoDiversas),

                new RelacaoGrupoConfiguracao(Configuracoes.ConfigRegrasTabelasPrecosMedia, GrupoConfiguracao.AplicacoesRegrasTabelas),
                new RelacaoGrupoConfiguracao(Configuracoes.ConfigRegrasTabelasPrecosPonderada, GrupoConfiguracao.AplicacoesRegrasTabelas),

                new RelacaoGrupoConfiguracao(Configuracoes.EntradaNota, GrupoConfiguracao.EntradaECO),
                new RelacaoGrupoConfiguracao(Configuracoes.EntradaNotaCompra, GrupoConfiguracao.EntradaECO),
                new RelacaoGrupoConfiguracao(Configuracoes.EntradaNotaServico, GrupoConfiguracao.EntradaECO),
                new RelacaoGrupoConfiguracao(Configuracoes.Estoque, GrupoConfiguracao.EntradaECO),
                new RelacaoGrupoConfiguracao(Configuracoes.Abastecimentos, GrupoConfiguracao.EntradaECO),
                new RelacaoGrupoConfiguracao(Configuracoes.CadastrosGerais, GrupoConfiguracao.EntradaECO),
                new RelacaoGrupoConfiguracao(Configuracoes.Financeiro, GrupoConfiguracao.EntradaECO),
                new RelacaoGrupoConfiguracao(Configuracoes.Fechamento, GrupoConfiguracao.EntradaECO),
                new RelacaoGrupoConfiguracao(Configuracoes.ConfigRegras, GrupoConfiguracao.EntradaECO),
                new RelacaoGrupoConfiguracao(Configuracoes.ConfigDiversas, GrupoConfiguracao.EntradaECO),
                new RelacaoGrupoConfiguracao(Configuracoes.Fiscal, GrupoConfiguracao.EntradaECO),
                new RelacaoGrupoConfiguracao(Configuracoes.Contabil, GrupoConfiguracao.EntradaECO),
            }.ToLookup(c => c.TipoConfiguracao);

        /// <summary>
        /// This table is built the same way as RelacoesGruposConfiguracoes, but for
        /// ConfiguracoesDoServidor values. It draws on Identificacao, Servicos and AssociacaoBico,
        /// which do not appear in the table above, so one GrupoConfiguracao value is not split
        /// across the two tables. As in that table, each first argument is a different enum value.
        /// A server setting that is left out comes back as an empty sequence rather than an error,
        /// so adding a new ConfiguracoesDoServidor value also needs a new line here for it to
        /// belong to any group.
        /// </summary>
        public static ILookup<ConfiguracoesDoServidor, RelacaoGrupoConfiguracaoServidor> RelacoesGruposConfiguracoesServidor = new List<RelacaoGrupoConfiguracaoServidor>
            {
                new RelacaoGrupoConfiguracaoServidor(ConfiguracoesDoServidor.FuncionamentoWebService, GrupoConfiguracao.Identificacao),
                new RelacaoGrupoConfiguracaoServidor(ConfiguracoesDoServidor.OperadoresEntradaEco, GrupoConfiguracao.Identificacao),
                new RelacaoGrupoConfiguracaoServidor(ConfiguracoesDoServidor.EntradasEcoServidores, GrupoConfiguracao.Identificacao),
                new RelacaoGrupoConfiguracaoServidor(ConfiguracoesDoServidor.ApelidoDoServidorEco, GrupoConfiguracao.Identificacao),
                new RelacaoGrupoConfiguracaoServidor(ConfiguracoesDoServidor.ModelosOperadoraEco, GrupoConfiguracao.Identificacao),
                new RelacaoGrupoConfiguracaoServidor(ConfiguracoesDoServidor.RestricoesFidelizacao, GrupoConfiguracao.Identificacao),
                new RelacaoGrupoConfiguracaoServidor(ConfiguracoesDoServidor.ServicoImportarXmlZenrizo, GrupoConfiguracao.Identificacao),
                new RelacaoGrupoConfiguracaoServidor(ConfiguracoesDoServidor.Pix, GrupoConfiguracao.Identificacao),
                new RelacaoGrupoConfiguracaoServidor(ConfiguracoesDoServidor.CertificadoDigital, GrupoConfiguracao.Identificacao),

                new RelacaoGrupoConfiguracaoServidor(ConfiguracoesDoServidor.ServicoEstoque, GrupoConfiguracao.Servicos),
                new RelacaoGrupoConfiguracaoServidor(ConfiguracoesDoServidor.ServicoInventario, GrupoConfiguracao.Servicos),
                new RelacaoGrupoConfiguracaoServidor(ConfiguracoesDoServidor.ServicoEnviarPedidoCompra, GrupoConfiguracao.Servicos),
                new RelacaoGrupoConfiguracaoServidor(ConfiguracoesDoServidor.ServicoEnviarGareti, GrupoConfiguracao.Servicos),
                new RelacaoGrupoConfiguracaoServidor(ConfiguracoesDoServidor.ServicoIntegradorText, GrupoConfiguracao.Servicos),
                new RelacaoGrupoConfiguracaoServidor(ConfiguracoesDoServidor.ServicoExportarVendas, GrupoConfiguracao.Servicos),

                new RelacaoGrupoConfiguracaoServidor(ConfiguracoesDoServidor.TabelasApontadasEco, GrupoConfiguracao.AssociacaoBico),
                new RelacaoGrupoConfiguracaoServidor(ConfiguracoesDoServidor.OperacaoTabelasApontadasEco, GrupoConfiguracao.AssociacaoBico),
            }.ToLookup(c => c.TipoConfiguracao);
    }
}
