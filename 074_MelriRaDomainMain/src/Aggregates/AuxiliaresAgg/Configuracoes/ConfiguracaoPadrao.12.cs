/*
 * Builds the default general configuration group. A GrupoConfiguracao is created and handed to a
 * GrupoConfiguracaoFactory together with a new ConfiguracaoProvider. A fluent chain of Setar calls
 * then registers each setting under a Tipo that names its field kind (selection, numeric, memo,
 * free text, multi-line text or password). The iFood settings are built as a separate group by a
 * helper and attached through the chain. The method returns the group object it created, not
 * anything produced by the factory.
 */
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Tipos;
using MelriRa.Infrastructure.Crosscutting.Especificacao.Helpers;
using MelriRa.Infrastructure.Crosscutting.NetFramework.Dominio.Ddd.Enums;
using MelriRa.Infrastructure.Crosscutting.NetFramework.Suporte.Exceptions;
using MelriRa.Infrastructure.Crosscutting.Suporte.Enums;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes
{
    public static partial class ConfiguracaoPadrao
    {
        #region Geral

        /// <summary>
        /// Every call allocates a new group, factory and provider, so callers get an independent
        /// default group each time and no state is shared between calls.
        /// </summary>
        public static GrupoConfiguracao GeraGeral()
        {
            // Grupo.Geral tags this group, and this same instance is what the method hands back
            // once the chain has run.
            var grupoConfiguracao = new GrupoConfiguracao(Grupo.Geral);
            // The factory exists only to run the Setar chain below. Its own result is never kept,
            // so whatever the chain contributes reaches the caller only through the group instance
            // passed in here.
            var factory = new GrupoConfiguracaoFactory(grupoConfiguracao, new ConfiguracaoProvider());
            // Every link but one takes a Tipo. For example, SetarSenhaSngpcAnvisa is given
            // CampoTextoSenha while the paired e-mail setting gets CampoTextoLivre, and each
            // message template (ModeloMensagem…) gets CampoMemo. SetarConfiguracaoIfood instead
            // takes a whole group, which GeraGeralIfood builds before the chain continues. The
            // value returned by the last link is discarded.
            factory.SetarValidarEstoqueAoFaturar(Tipo.CampoSelecao)
                .SetarQuantidadeLinhasAvancarEntreViasDoTef(Tipo.CampoNumerico)
                .SetarTermoAutorizacaoFretamentoPadraoCte(Tipo.CampoMemo)
                .SetarNumeroRegistroEstadual(Tipo.CampoTextoLivre)
                .SetarContaPadraoCte(Tipo.CampoSelecao)
                .SetarEspeciePagamentoPadraoCte(Tipo.CampoSelecao)
                .SetarImprimirItensVendidosFechamentoTurno(Tipo.CampoSelecao)
                .SetarImprimirEtiquetaVolumeEmPapelContinuo(Tipo.CampoSelecao)
                .SetarUsarImpresso40ColunasControleEntrega(Tipo.CampoSelecao)
                .SetarConfiguracaoIfood(GeraGeralIfood())
                .SetarImprimirViaEstabelecimentoCarneVendaPrazo(Tipo.CampoSelecao)
                .SetarImprimirEtiquetaObjetoEmPapelContinuo(Tipo.CampoSelecao)
                .SetarCriarAgendamentoParaPrevisaoEntregaDavOs(Tipo.CampoSelecao)
                .SetarNumeroViasDelivery(Tipo.CampoNumerico)
                .SetarEnviarBoletoNFSeNoMesmoEmail(Tipo.CampoSelecao)
                .SetarEnviarBoletoNFeNFCeNoMesmoEmail(Tipo.CampoSelecao)
                .SetarValidadePadraoOrcamento(Tipo.CampoNumerico)
                .SetarDiasPrazoPadraoDavDavOs(Tipo.CampoNumerico)
                .SetarDeveQuebrarLinhaDiscriminacaoServico(Tipo.CampoSelecao)
                .SetarPontoDeSangria(Tipo.CampoSelecao)
                .SetarValorEstipuladoPontoDeSangria(Tipo.CampoNumerico)
                .SetarMensagemRodapePreVenda(Tipo.CampoTextoMultiLinhas)
                .SetarImprimirDadosPagamentoNaDiscriminacaoServico(Tipo.CampoSelecao)
                .SetarAdicionarDadosObjetoNaObservacaoDoServicoAoFaturar(Tipo.CampoSelecao)
                .SetarAgruparServicosAoFaturarDavOs(Tipo.CampoSelecao)
                .SetarUtilizarPainelPedidosPontoDeVenda(Tipo.CampoSelecao)
                .SetarUtilizarFonteMaiorImprimirPedidoNoAmbienteDeProducao(Tipo.CampoSelecao)
                .SetarUtilizarFundoPretoNosItensImprimirPedidoNoAmbienteDeProducao(Tipo.CampoSelecao)
                .SetarEmailSngpcAnvisa(Tipo.CampoTextoLivre)
                .SetarSenhaSngpcAnvisa(Tipo.CampoTextoSenha)
                .SetarSequenciaTotemAutoatendimento(Tipo.CampoNumerico)
                .SetarNumeroMinimoSenha(Tipo.CampoNumerico)
                .SetarNumeroViasComprovanteCarteiraDigital(Tipo.CampoNumerico)
                .SetarCarregarQuantidadeRegistrosPaineisBuscaMovimentacao(Tipo.CampoSelecao)
                .SetarQuantidadeRegistrosPaineisBuscaMovimentacao(Tipo.CampoNumerico)
                .SetarObjetoPadrao(Tipo.CampoSelecao)
                .SetarNumeroViasComprovantePbm(Tipo.CampoNumerico)
                .SetarObservacaoContratoLocacaoPadrao(Tipo.CampoTextoMultiLinhas)
                .SetarMostrarOpcaoImportarTodasPendentes(Tipo.CampoSelecao)
                .SetarImprimirCodigoItemImpressoAmbienteDeProducao(Tipo.CampoSelecao)
                .SetarImprimirDescricaoAmbienteImpressoAmbienteDeProducao(Tipo.CampoSelecao)
                .SetarPermitirPreVendaComClienteConsumidor(Tipo.CampoSelecao)
                .SetarImprimirSaldoDevedorAposVenda(Tipo.CampoSelecao)
                .SetarImprimirCashbackDisponivelAposVenda(Tipo.CampoSelecao)
                .SetarMensagemViaEstabelecimento(Tipo.CampoSelecao)
                .SetarLimitarUtilizacaoValorCashback(Tipo.CampoSelecao)
                .SetarPercentualLimiteValorUtilizacaoCashBack(Tipo.CampoNumerico)
                .SetarImprimirImagemProdutoOrcamento(Tipo.CampoSelecao)
                .SetarSolicitarImpressaoImagensItensMovimentacao(Tipo.CampoSelecao)
                .SetarSolicitarImpressaoImagensAnexasDavOs(Tipo.CampoSelecao)
                .SetarImprimirDadosDeTributacaoNoItem(Tipo.CampoSelecao)
                .SetarSuprimirTotalNotaDanfeSimplificadoEtiqueta(Tipo.CampoSelecao)
                .SetarSuprimirTotaisReformaTributariaDanfeNfe(Tipo.CampoSelecao)
                .SetarModeloMensagemDav(Tipo.CampoMemo)
                .SetarModeloMensagemDavOs(Tipo.CampoMemo)
                .SetarModeloMensagemComprovanteEntrega(Tipo.CampoMemo)
                .SetarModeloMensagemOrcamento(Tipo.CampoMemo)
                .SetarModeloMensagemNotaFiscalEletronica(Tipo.CampoMemo)
                .SetarModeloMensagemCupomFiscalEletronico(Tipo.CampoMemo)
                .SetarModeloMensagemNotaFiscalEletronicaCancelada(Tipo.CampoMemo)
                .SetarModeloMensagemCupomFiscalEletronicoCancelado(Tipo.CampoMemo)
                .SetarModeloMensagemConhecimentoTransporteEletronico(Tipo.CampoMemo)
                .SetarModeloMensagemManifestoEletronicoDocumentoFiscal(Tipo.CampoMemo)
                .SetarModeloMensagemNotaFiscalServicoEletronica(Tipo.CampoMemo)
                .SetarModeloMensagemNotaFiscalServicoEletronicaCancelada(Tipo.CampoMemo)
                .SetarFormulaDifal(Tipo.CampoTextoLivre)
                .SetarFormulaCreditoPresumido(Tipo.CampoTextoLivre)
                .SetarSequenciaPedirMenu(Tipo.CampoNumerico)
                .SetarListaEspeciePagamentoVisivel(Tipo.CampoSelecao)
                .SetarEnviarBoletoCTeNoMesmoEmail(Tipo.CampoSelecao)
                .SetarTiposLimiteValorCashback(Tipo.CampoSelecao);

            // The caller receives the group created at the start of the method, carrying whatever
            // the Setar calls recorded on it through the factory.
            return grupoConfiguracao;
        }

        /// <summary>
        /// Follows the same construct, factory, set and return pattern as GeraGeral, but produces a
        /// group tagged Grupo.IFood. In the code shown, its only caller is the
        /// SetarConfiguracaoIfood link in GeraGeral.
        /// </summary>
        private static GrupoConfiguracao GeraGeralIfood()
        {
            var grupoConfiguracao = new GrupoConfiguracao(Grupo.IFood);
            // A separate provider is created for this group rather than reusing the one from
            // GeraGeral, because the two factories are built independently.
            var factory = new GrupoConfiguracaoFactory(grupoConfiguracao, new ConfiguracaoProvider());
            // The iFood message template is the only setting in this group, typed as CampoMemo
            // like the other message templates.
            factory.SetarModeloMensagemIFood(Tipo.CampoMemo);

            // The group is returned to GeraGeral so that it can be nested in the general group.
            return grupoConfiguracao;
        }

        #endregion
    }
}
