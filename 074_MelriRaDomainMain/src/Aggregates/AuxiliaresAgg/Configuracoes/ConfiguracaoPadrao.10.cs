/*
 * Wraps configuration setters of GrupoConfiguracaoFactory in one untyped shape. Each adapter takes
 * the factory and a type value as object, casts both, calls the matching Setar method and returns
 * that method's result as object. Because every adapter shares the (object, object) to object
 * signature, a caller can hold them interchangeably, for example as Func<object, object, object>
 * values, and pick one at run time without knowing the setter's real parameter or return type. The
 * adapters keep no state of their own: every effect lands on the factory instance passed in.
 */
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes;
using System.Runtime.CompilerServices;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes
{
    public static partial class ConfiguracaoPadrao
    {
        /// <summary>
        /// Casting factory throws InvalidCastException when the object is of another type. A null
        /// factory gets through a reference-type cast and then fails with NullReferenceException at
        /// the call. Casting tipo throws InvalidCastException on a mismatched object. A null tipo
        /// depends on what Tipos.Tipo is: unboxing null to a value type throws, while a reference
        /// type lets null reach the setter.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object InvocarSetarModeloMensagemCobrancaInadimplente(object factory, object tipo) => ((GrupoConfiguracaoFactory)factory).SetarModeloMensagemCobrancaInadimplente((Tipos.Tipo)tipo);
        /// <summary>
        /// The setter's result is handed back as is, except that a value-type result is boxed into
        /// object. A caller must cast it back to the setter's actual return type before using it as
        /// that type.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object InvocarSetarModeloMensagemCobrancaAdimplente(object factory, object tipo) => ((GrupoConfiguracaoFactory)factory).SetarModeloMensagemCobrancaAdimplente((Tipos.Tipo)tipo);
        /// <summary>
        /// In this file each adapter is named Invocar followed by the name of the single setter it
        /// calls, so searching for either name finds the other.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object InvocarSetarObservacaoContratoPadrao(object factory, object tipo) => ((GrupoConfiguracaoFactory)factory).SetarObservacaoContratoPadrao((Tipos.Tipo)tipo);
        /// <summary>
        /// NoInlining stops the JIT from folding this one-line body into its caller. The adapter
        /// therefore stays a separate frame in stack traces and profiles, and a failing cast is
        /// reported under this method's name and not under the caller's.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object InvocarSetarQuitarParcelaAVistaAutomaticamente(object factory, object tipo) => ((GrupoConfiguracaoFactory)factory).SetarQuitarParcelaAVistaAutomaticamente((Tipos.Tipo)tipo);
        /// <summary>
        /// The factory arrives as the first argument because the adapters are static and not
        /// instance members. One adapter therefore serves any GrupoConfiguracaoFactory instance,
        /// and calls with two different factories affect each factory separately.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object InvocarSetarGerarMovimentacaoFinanceiraCreditoLoja(object factory, object tipo) => ((GrupoConfiguracaoFactory)factory).SetarGerarMovimentacaoFinanceiraCreditoLoja((Tipos.Tipo)tipo);
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object InvocarSetarEfetuarLancamentoEmMovimentacoesDaContaAoQuitarBoletoAntecipado(object factory, object tipo) => ((GrupoConfiguracaoFactory)factory).SetarEfetuarLancamentoEmMovimentacoesDaContaAoQuitarBoletoAntecipado((Tipos.Tipo)tipo);
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object InvocarSetarSolicitarOndeFaturarContrato(object factory, object tipo) => ((GrupoConfiguracaoFactory)factory).SetarSolicitarOndeFaturarContrato((Tipos.Tipo)tipo);
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object InvocarSetarEnviarEmailAutomaticoFaturamentoAutomaticoContrato(object factory, object tipo) => ((GrupoConfiguracaoFactory)factory).SetarEnviarEmailAutomaticoFaturamentoAutomaticoContrato((Tipos.Tipo)tipo);
        /// <summary>
        /// Every invocation calls the setter exactly once. Calling the same adapter twice on one
        /// factory runs the setter twice, and what a repeat does to the factory is decided by
        /// GrupoConfiguracaoFactory, not here.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object InvocarSetarSequenciaControleEntrega(object factory, object tipo) => ((GrupoConfiguracaoFactory)factory).SetarSequenciaControleEntrega((Tipos.Tipo)tipo);
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object InvocarSetarSequenciaMovimentacaoDav(object factory, object tipo) => ((GrupoConfiguracaoFactory)factory).SetarSequenciaMovimentacaoDav((Tipos.Tipo)tipo);
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object InvocarSetarSequenciaMovimentacaoNFeSaida(object factory, object tipo) => ((GrupoConfiguracaoFactory)factory).SetarSequenciaMovimentacaoNFeSaida((Tipos.Tipo)tipo);
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object InvocarSetarSequenciaMovimentacaoNotaManual(object factory, object tipo) => ((GrupoConfiguracaoFactory)factory).SetarSequenciaMovimentacaoNotaManual((Tipos.Tipo)tipo);
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object InvocarSetarSequenciaMovimentacaoNFCe(object factory, object tipo) => ((GrupoConfiguracaoFactory)factory).SetarSequenciaMovimentacaoNFCe((Tipos.Tipo)tipo);
        /// <summary>
        /// The adapters add no locking. Concurrent calls that target one factory instance run its
        /// setters concurrently, under whatever guarantees the factory itself gives.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object InvocarSetarSequenciaMovimentacaoNFCeContingencia(object factory, object tipo) => ((GrupoConfiguracaoFactory)factory).SetarSequenciaMovimentacaoNFCeContingencia((Tipos.Tipo)tipo);
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object InvocarSetarSequenciaMovimentacaoCTe(object factory, object tipo) => ((GrupoConfiguracaoFactory)factory).SetarSequenciaMovimentacaoCTe((Tipos.Tipo)tipo);
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object InvocarSetarSequenciaMovimentacaoMDFe(object factory, object tipo) => ((GrupoConfiguracaoFactory)factory).SetarSequenciaMovimentacaoMDFe((Tipos.Tipo)tipo);
        /// <summary>
        /// Apart from the cast, tipo is neither checked nor mapped. Any object the cast to
        /// Tipos.Tipo accepts reaches the setter unchanged.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object InvocarSetarModeloEmailDav(object factory, object tipo) => ((GrupoConfiguracaoFactory)factory).SetarModeloEmailDav((Tipos.Tipo)tipo);
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object InvocarSetarModeloEmailDavOs(object factory, object tipo) => ((GrupoConfiguracaoFactory)factory).SetarModeloEmailDavOs((Tipos.Tipo)tipo);
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object InvocarSetarModeloEmailComprovanteEntrega(object factory, object tipo) => ((GrupoConfiguracaoFactory)factory).SetarModeloEmailComprovanteEntrega((Tipos.Tipo)tipo);

        /// <summary>
        /// The receiver cast is evaluated before the argument cast. When both objects have the
        /// wrong type, the InvalidCastException comes from the factory cast, and in every
        /// failing-cast case the setter never runs.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object InvocarSetarModeloEmailOrcamento(object factory, object tipo) => ((GrupoConfiguracaoFactory)factory).SetarModeloEmailOrcamento((Tipos.Tipo)tipo);

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object InvocarSetarModeloEmailNotaFiscalEletronica(object factory, object tipo) => ((GrupoConfiguracaoFactory)factory).SetarModeloEmailNotaFiscalEletronica((Tipos.Tipo)tipo);
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object InvocarSetarModeloEmailCupomFiscalEletronico(object factory, object tipo) => ((GrupoConfiguracaoFactory)factory).SetarModeloEmailCupomFiscalEletronico((Tipos.Tipo)tipo);
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object InvocarSetarModeloEmailCartaCorrecao(object factory, object tipo) => ((GrupoConfiguracaoFactory)factory).SetarModeloEmailCartaCorrecao((Tipos.Tipo)tipo);
        /// <summary>
        /// No exception is caught here. Anything the setter throws reaches the adapter's caller
        /// unchanged, with the adapter still visible as a frame thanks to NoInlining.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object InvocarSetarModeloEmailNotaFiscalEletronicaCancelada(object factory, object tipo) => ((GrupoConfiguracaoFactory)factory).SetarModeloEmailNotaFiscalEletronicaCancelada((Tipos.Tipo)tipo);
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object InvocarSetarModeloEmailCupomFiscalEletronicoCancelado(object factory, object tipo) => ((GrupoConfiguracaoFactory)factory).SetarModeloEmailCupomFiscalEletronicoCancelado((Tipos.Tipo)tipo);
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object InvocarSetarModeloEmailConhecimentoTransporteEletronico(object factory, object tipo) => ((GrupoConfiguracaoFactory)factory).SetarModeloEmailConhecimentoTransporteEletronico((Tipos.Tipo)tipo);
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object InvocarSetarModeloEmailConhecimentoTransporteEletronicoCancelado(object factory, object tipo) => ((GrupoConfiguracaoFactory)factory).SetarModeloEmailConhecimentoTransporteEletronicoCancelado((Tipos.Tipo)tipo);
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object InvocarSetarModeloEmailManifestoEletronicoDocumentoFiscal(object factory, object tipo) => ((GrupoConfiguracaoFactory)factory).SetarModeloEmailManifestoEletronicoDocumentoFiscal((Tipos.Tipo)tipo);

        /// <summary>
        /// For example, InvocarSetarCfopPadraoSaidaAjusteMercadoria(f, t), with f a
        /// GrupoConfiguracaoFactory and t a Tipos.Tipo, does the same as
        /// f.SetarCfopPadraoSaidaAjusteMercadoria(t), except that the result is typed as object.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object InvocarSetarCfopPadraoSaidaAjusteMercadoria(object factory, object tipo) => ((GrupoConfiguracaoFactory)factory).SetarCfopPadraoSaidaAjusteMercadoria((Tipos.Tipo)tipo);
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object InvocarSetarImprimirDetalheDaVendaNfce(object factory, object tipo) => ((GrupoConfiguracaoFactory)factory).SetarImprimirDetalheDaVendaNfce((Tipos.Tipo)tipo);
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object InvocarSetarImprimirDanfeNfceEmFolhaA4(object factory, object tipo) => ((GrupoConfiguracaoFactory)factory).SetarImprimirDanfeNfceEmFolhaA4((Tipos.Tipo)tipo);
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object InvocarSetarImprimirViaUnicaDanfeNfceContingencia(object factory, object tipo) => ((GrupoConfiguracaoFactory)factory).SetarImprimirViaUnicaDanfeNfceContingencia((Tipos.Tipo)tipo);
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object InvocarSetarImprimirPedidoNoAmbienteDeProducao(object factory, object tipo) => ((GrupoConfiguracaoFactory)factory).SetarImprimirPedidoNoAmbienteDeProducao((Tipos.Tipo)tipo);
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object InvocarSetarImprimirDanfeNfceResumido(object factory, object tipo) => ((GrupoConfiguracaoFactory)factory).SetarImprimirDanfeNfceResumido((Tipos.Tipo)tipo);
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object InvocarSetarImprimirItemResumidoDanfeNfce(object factory, object tipo) => ((GrupoConfiguracaoFactory)factory).SetarImprimirItemResumidoDanfeNfce((Tipos.Tipo)tipo);
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object InvocarSetarImprimirItemResumidoDanfeNfe(object factory, object tipo) => ((GrupoConfiguracaoFactory)factory).SetarImprimirItemResumidoDanfeNfe((Tipos.Tipo)tipo);
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object InvocarSetarExibirAssinaturaDataRecebimentoTodasPaginas(object factory, object tipo) => ((GrupoConfiguracaoFactory)factory).SetarExibirAssinaturaDataRecebimentoTodasPaginas((Tipos.Tipo)tipo);
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object InvocarSetarImprimirDadosDoEncerranteItemDanfeNfce(object factory, object tipo) => ((GrupoConfiguracaoFactory)factory).SetarImprimirDadosDoEncerranteItemDanfeNfce((Tipos.Tipo)tipo);
        /// <summary>
        /// Passing a string as factory here throws InvalidCastException before
        /// SetarPermitirEstoqueNegativo runs, so the factory is left exactly as it was.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object InvocarSetarPermitirEstoqueNegativo(object factory, object tipo) => ((GrupoConfiguracaoFactory)factory).SetarPermitirEstoqueNegativo((Tipos.Tipo)tipo);
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object InvocarSetarPermitirEstoqueNegativoDocumentoAuxiliarVenda(object factory, object tipo) => ((GrupoConfiguracaoFactory)factory).SetarPermitirEstoqueNegativoDocumentoAuxiliarVenda((Tipos.Tipo)tipo);
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object InvocarSetarAlertarQuantidadeMinimaMaximaAtingida(object factory, object tipo) => ((GrupoConfiguracaoFactory)factory).SetarAlertarQuantidadeMinimaMaximaAtingida((Tipos.Tipo)tipo);
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object InvocarSetarAlertarClienteInadimplente(object factory, object tipo) => ((GrupoConfiguracaoFactory)factory).SetarAlertarClienteInadimplente((Tipos.Tipo)tipo);
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object InvocarSetarAlertarItemDuplicado(object factory, object tipo) => ((GrupoConfiguracaoFactory)factory).SetarAlertarItemDuplicado((Tipos.Tipo)tipo);
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object InvocarSetarEmitirNotaFiscalEletronicaComDataHoraSaidaEmBranco(object factory, object tipo) => ((GrupoConfiguracaoFactory)factory).SetarEmitirNotaFiscalEletronicaComDataHoraSaidaEmBranco((Tipos.Tipo)tipo);
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object InvocarSetarUsarImpresso40ColunasDelivery(object factory, object tipo) => ((GrupoConfiguracaoFactory)factory).SetarUsarImpresso40ColunasDelivery((Tipos.Tipo)tipo);
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object InvocarSetarSolicitarReplicacaoUltimoDelivey(object factory, object tipo) => ((GrupoConfiguracaoFactory)factory).SetarSolicitarReplicacaoUltimoDelivey((Tipos.Tipo)tipo);
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object InvocarSetarUsarImpresso40ColunasComprovanteEntrega(object factory, object tipo) => ((GrupoConfiguracaoFactory)factory).SetarUsarImpresso40ColunasComprovanteEntrega((Tipos.Tipo)tipo);
        /// <summary>
        /// The signature carries nothing to the setter but tipo. Any value the setter applies has
        /// to come from tipo or from the factory itself, because the adapter supplies none.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object InvocarSetarTempoCancelamentoReserva(object factory, object tipo) => ((GrupoConfiguracaoFactory)factory).SetarTempoCancelamentoReserva((Tipos.Tipo)tipo);
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object InvocarSetarTempoIntervaloReserva(object factory, object tipo) => ((GrupoConfiguracaoFactory)factory).SetarTempoIntervaloReserva((Tipos.Tipo)tipo);
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object InvocarSetarTempoNaoConsumo(object factory, object tipo) => ((GrupoConfiguracaoFactory)factory).SetarTempoNaoConsumo((Tipos.Tipo)tipo);
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object InvocarSetarOrientacaoDanfeSaida(object factory, object tipo) => ((GrupoConfiguracaoFactory)factory).SetarOrientacaoDanfeSaida((Tipos.Tipo)tipo);
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object InvocarSetarSolicitarVendedorAoLancarMovimentacaoSaida(object factory, object tipo) => ((GrupoConfiguracaoFactory)factory).SetarSolicitarVendedorAoLancarMovimentacaoSaida((Tipos.Tipo)tipo);
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object InvocarSetarSolicitarClienteAcimaValorEstipuladoDocumentoFiscal(object factory, object tipo) => ((GrupoConfiguracaoFactory)factory).SetarSolicitarClienteAcimaValorEstipuladoDocumentoFiscal((Tipos.Tipo)tipo);
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object InvocarSetarSolicitarUtilizarCashbackValorEstipuladoDocumentoFiscal(object factory, object tipo) => ((GrupoConfiguracaoFactory)factory).SetarSolicitarUtilizarCashbackValorEstipuladoDocumentoFiscal((Tipos.Tipo)tipo);
        /// <summary>
        /// An adapter can be bound as Func&lt;object, object, object&gt; d =
        /// InvocarSetarValorEstipuladoSolicitarClienteDocumentoFiscal; and later called as
        /// d(factory, tipo). The delegate then goes through the same casts and the same single
        /// setter call as a direct call.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object InvocarSetarValorEstipuladoSolicitarClienteDocumentoFiscal(object factory, object tipo) => ((GrupoConfiguracaoFactory)factory).SetarValorEstipuladoSolicitarClienteDocumentoFiscal((Tipos.Tipo)tipo);
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object InvocarSetarValorEstipuladoSolicitarCashbackDocumentoFiscal(object factory, object tipo) => ((GrupoConfiguracaoFactory)factory).SetarValorEstipuladoSolicitarCashbackDocumentoFiscal((Tipos.Tipo)tipo);
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object InvocarSetarSolicitarUtilizarCashbackValorEstipuladoNfe(object factory, object tipo) => ((GrupoConfiguracaoFactory)factory).SetarSolicitarUtilizarCashbackValorEstipuladoNfe((Tipos.Tipo)tipo);
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object InvocarSetarValorEstipuladoSolicitarCashbackNfe(object factory, object tipo) => ((GrupoConfiguracaoFactory)factory).SetarValorEstipuladoSolicitarCashbackNfe((Tipos.Tipo)tipo);
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object InvocarSetarAlertarUsuarioAcimaQuantidadeEstipulada(object factory, object tipo) => ((GrupoConfiguracaoFactory)factory).SetarAlertarUsuarioAcimaQuantidadeEstipulada((Tipos.Tipo)tipo);
        /// <summary>
        /// The signature erases both parameter types, so the compiler cannot catch a factory and
        /// tipo passed in the wrong order. Unless the two objects happen to satisfy both casts,
        /// such a swap shows up only at run time, as InvalidCastException from the factory cast.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object InvocarSetarQuantidadeEstipuladaAlertar(object factory, object tipo) => ((GrupoConfiguracaoFactory)factory).SetarQuantidadeEstipuladaAlertar((Tipos.Tipo)tipo);
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object InvocarSetarSolicitarGarcomAoAbrirMesaConta(object factory, object tipo) => ((GrupoConfiguracaoFactory)factory).SetarSolicitarGarcomAoAbrirMesaConta((Tipos.Tipo)tipo);
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object InvocarSetarSolicitarNumeroMesaAoAbrirConta(object factory, object tipo) => ((GrupoConfiguracaoFactory)factory).SetarSolicitarNumeroMesaAoAbrirConta((Tipos.Tipo)tipo);
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object InvocarSetarSolicitarPessoaAoAbrirMesaConta(object factory, object tipo) => ((GrupoConfiguracaoFactory)factory).SetarSolicitarPessoaAoAbrirMesaConta((Tipos.Tipo)tipo);
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object InvocarSetarAgruparItensConferenciaMesaContaCliente(object factory, object tipo) => ((GrupoConfiguracaoFactory)factory).SetarAgruparItensConferenciaMesaContaCliente((Tipos.Tipo)tipo);
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object InvocarSetarAgruparItensImportacaoPontoDeVendas(object factory, object tipo) => ((GrupoConfiguracaoFactory)factory).SetarAgruparItensImportacaoPontoDeVendas((Tipos.Tipo)tipo);
        /// <summary>
        /// To fit wherever the others are used, a new adapter must copy this exact shape: internal
        /// static, NoInlining, parameters (object factory, object tipo), returning object, and
        /// casting to GrupoConfiguracaoFactory and Tipos.Tipo.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object InvocarSetarInformacaoCodigoBarras(object factory, object tipo) => ((GrupoConfiguracaoFactory)factory).SetarInformacaoCodigoBarras((Tipos.Tipo)tipo);
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object InvocarSetarDigitosCodigoInformacaoCodigoBarras(object factory, object tipo) => ((GrupoConfiguracaoFactory)factory).SetarDigitosCodigoInformacaoCodigoBarras((Tipos.Tipo)tipo);
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object InvocarSetarSolicitarClienteAberturaDocumentoFiscal(object factory, object tipo) => ((GrupoConfiguracaoFactory)factory).SetarSolicitarClienteAberturaDocumentoFiscal((Tipos.Tipo)tipo);
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object InvocarSetarSolicitarVendedorAberturaDocumentoFiscal(object factory, object tipo) => ((GrupoConfiguracaoFactory)factory).SetarSolicitarVendedorAberturaDocumentoFiscal((Tipos.Tipo)tipo);
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object InvocarSetarImagemPontoDeVenda(object factory, object tipo) => ((GrupoConfiguracaoFactory)factory).SetarImagemPontoDeVenda((Tipos.Tipo)tipo);
        /// <summary>
        /// Every adapter is internal, so only code in the same assembly, or in one that assembly
        /// names through InternalsVisibleTo, can call or bind to them directly.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object InvocarSetarImprimirDuplicataUnica(object factory, object tipo) => ((GrupoConfiguracaoFactory)factory).SetarImprimirDuplicataUnica((Tipos.Tipo)tipo);
    }
}
