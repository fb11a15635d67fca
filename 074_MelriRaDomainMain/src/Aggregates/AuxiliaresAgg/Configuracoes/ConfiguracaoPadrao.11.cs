/*
 * Turns calls on GrupoConfiguracaoFactory, plus two entity reads, into static helpers whose
 * parameters are typed as object, so a caller holding only object references can still reach them.
 * Each Chamar… wrapper casts its first argument to GrupoConfiguracaoFactory and its second to
 * Tipo, calls exactly one Setar… method, and returns that method's result typed as object.
 * ObterDescricaoSequencia and ObterId each read one property, from a SequenciaMovimentacao and an
 * EntityBase. The helpers keep no state of their own; any state lives in the factory instance
 * passed in. Every helper carries MethodImplOptions.NoInlining, so the JIT keeps each one as a
 * real call.
 */
using System.Runtime.CompilerServices;
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Tipos;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.SequenciaisMovimentacoes;
using MongoDB.Bson;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes
{
    public static partial class ConfiguracaoPadrao
    {
        /// <summary>
        /// Every Chamar… method below has this shape: cast factory to GrupoConfiguracaoFactory,
        /// cast tipo to Tipo, then make one instance call. The factory cast is evaluated first.
        /// Passing a string as factory therefore throws InvalidCastException before tipo is looked
        /// at. Passing null as factory gets through the cast and then throws NullReferenceException
        /// at the call. None of these helpers catches an exception, so every failure reaches the
        /// caller unchanged.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object ChamarSetarImprimirDadosFatorConversaoSaida(object factory, object tipo)
        {
            // The factory method's result is handed back unchanged but typed as object. If that
            // method returns a value type, the value is boxed here, and callers must cast it back
            // to the real return type before using it.
            return ((GrupoConfiguracaoFactory)factory).SetarImprimirDadosFatorConversaoSaida((Tipo)tipo);
        }
        /// <summary>
        /// Nothing here inspects the Tipo argument, so any checking of its value is left to the
        /// factory method being reached.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object ChamarSetarImprimirCanhotoDestacavelDav(object factory, object tipo)
        {
            return ((GrupoConfiguracaoFactory)factory).SetarImprimirCanhotoDestacavelDav((Tipo)tipo);
        }
        /// <summary>
        /// Differs from ChamarSetarImprimirCanhotoDestacavelDav only in the factory method it
        /// reaches. Calling one of the two does not invoke the other.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object ChamarSetarImprimirCanhotoDestacavelDavOs(object factory, object tipo)
        {
            return ((GrupoConfiguracaoFactory)factory).SetarImprimirCanhotoDestacavelDavOs((Tipo)tipo);
        }
        /// <summary>
        /// Because of NoInlining, a stack trace thrown from inside SetarTabelaPrecoPadrao still
        /// shows this wrapper as its own frame above the factory method.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object ChamarSetarTabelaPrecoPadrao(object factory, object tipo)
        {
            return ((GrupoConfiguracaoFactory)factory).SetarTabelaPrecoPadrao((Tipo)tipo);
        }
        /// <summary>
        /// Linha1 and the Linha2 wrapper below are separate calls, and each forwards only to its
        /// own factory method. Setting both lines takes two calls.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object ChamarSetarMensagemPromocionalTextoLivreLinha1(object factory, object tipo)
        {
            return ((GrupoConfiguracaoFactory)factory).SetarMensagemPromocionalTextoLivreLinha1((Tipo)tipo);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object ChamarSetarMensagemPromocionalTextoLivreLinha2(object factory, object tipo)
        {
            return ((GrupoConfiguracaoFactory)factory).SetarMensagemPromocionalTextoLivreLinha2((Tipo)tipo);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object ChamarSetarObservacaoPadrao(object factory, object tipo)
        {
            return ((GrupoConfiguracaoFactory)factory).SetarObservacaoPadrao((Tipo)tipo);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object ChamarSetarObservacaoPadraoNFSe(object factory, object tipo)
        {
            return ((GrupoConfiguracaoFactory)factory).SetarObservacaoPadraoNFSe((Tipo)tipo);
        }
        /// <summary>
        /// The same Tipo instance can be passed to several wrappers in turn. The casts here leave
        /// it untouched; only the factory method reached can act on it.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object ChamarSetarNumeroMaximoSenha(object factory, object tipo)
        {
            return ((GrupoConfiguracaoFactory)factory).SetarNumeroMaximoSenha((Tipo)tipo);
        }
        /// <summary>
        /// ChamarSetarNumeroMesas and ChamarSetarNumeroMaximoMesasContasCliente reach two different
        /// factory methods, and nothing in these wrappers relates one value to the other.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object ChamarSetarNumeroMesas(object factory, object tipo)
        {
            return ((GrupoConfiguracaoFactory)factory).SetarNumeroMesas((Tipo)tipo);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object ChamarSetarNumeroMaximoMesasContasCliente(object factory, object tipo)
        {
            return ((GrupoConfiguracaoFactory)factory).SetarNumeroMaximoMesasContasCliente((Tipo)tipo);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object ChamarSetarEnviarEmailPdv(object factory, object tipo)
        {
            return ((GrupoConfiguracaoFactory)factory).SetarEnviarEmailPdv((Tipo)tipo);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object ChamarSetarVerificarInternetNFCe(object factory, object tipo)
        {
            return ((GrupoConfiguracaoFactory)factory).SetarVerificarInternetNFCe((Tipo)tipo);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object ChamarSetarNumeroViasSuprimentoSangria(object factory, object tipo)
        {
            return ((GrupoConfiguracaoFactory)factory).SetarNumeroViasSuprimentoSangria((Tipo)tipo);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object ChamarSetarNumeroViasRecibo(object factory, object tipo)
        {
            return ((GrupoConfiguracaoFactory)factory).SetarNumeroViasRecibo((Tipo)tipo);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object ChamarSetarImprimirCarneVendaPrazo(object factory, object tipo)
        {
            return ((GrupoConfiguracaoFactory)factory).SetarImprimirCarneVendaPrazo((Tipo)tipo);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object ChamarSetarOrdemServicoCampoDestaque(object factory, object tipo)
        {
            return ((GrupoConfiguracaoFactory)factory).SetarOrdemServicoCampoDestaque((Tipo)tipo);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object ChamarSetarEmiteDocumentoFiscalConjugado(object factory, object tipo)
        {
            return ((GrupoConfiguracaoFactory)factory).SetarEmiteDocumentoFiscalConjugado((Tipo)tipo);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object ChamarSetarTransmitirNotaFiscalServico(object factory, object tipo)
        {
            return ((GrupoConfiguracaoFactory)factory).SetarTransmitirNotaFiscalServico((Tipo)tipo);
        }
        /// <summary>
        /// This wrapper and ChamarSetarSequenciaRpsNFSe below both go through the same factory
        /// type. Whatever links the two sequences lives inside that factory, not in these wrappers.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object ChamarSetarSequenciaMovimentacaoLoteNFSe(object factory, object tipo)
        {
            return ((GrupoConfiguracaoFactory)factory).SetarSequenciaMovimentacaoLoteNFSe((Tipo)tipo);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object ChamarSetarSequenciaRpsNFSe(object factory, object tipo)
        {
            return ((GrupoConfiguracaoFactory)factory).SetarSequenciaRpsNFSe((Tipo)tipo);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object ChamarSetarAdicionarObservacaoProdutoServicoNaObservacaoDoItemSaida(object factory, object tipo)
        {
            return ((GrupoConfiguracaoFactory)factory).SetarAdicionarObservacaoProdutoServicoNaObservacaoDoItemSaida((Tipo)tipo);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object ChamarSetarSolicitarVendedorOuTecnicoAoLancarItem(object factory, object tipo)
        {
            return ((GrupoConfiguracaoFactory)factory).SetarSolicitarVendedorOuTecnicoAoLancarItem((Tipo)tipo);
        }
        /// <summary>
        /// Reads Descricao from a SequenciaMovimentacao and returns it as object. Any other runtime
        /// type gives InvalidCastException, and null gives NullReferenceException when the property
        /// is read. Unlike the Chamar… helpers, it takes no factory and calls no Setar… method.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object ObterDescricaoSequencia(object sequencia)
        {
            return ((SequenciaMovimentacao)sequencia).Descricao;
        }
        /// <summary>
        /// Returns Id with its own ObjectId type rather than object, so callers need no cast.
        /// Because ObjectId is a struct, the returned value is a copy that the caller can keep
        /// apart from the entity. Any object whose runtime type derives from EntityBase is
        /// accepted; any other type throws InvalidCastException.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static ObjectId ObterId(object entidade)
        {
            return ((EntityBase)entidade).Id;
        }
        /// <summary>
        /// Forwards to SetarSequenciaMovimentacaoNFSe, which is a different factory method from
        /// SetarSequenciaMovimentacaoLoteNFSe despite the similar name. Picking the wrong wrapper
        /// still compiles and runs, because both take the same object parameters.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object ChamarSetarSequenciaMovimentacaoNFSe(object factory, object tipo)
        {
            return ((GrupoConfiguracaoFactory)factory).SetarSequenciaMovimentacaoNFSe((Tipo)tipo);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object ChamarSetarModeloEmailNotaFiscalServicoEletronica(object factory, object tipo)
        {
            return ((GrupoConfiguracaoFactory)factory).SetarModeloEmailNotaFiscalServicoEletronica((Tipo)tipo);
        }
        /// <summary>
        /// The Cancelada variant is its own wrapper and is never reached through
        /// ChamarSetarModeloEmailNotaFiscalServicoEletronica.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object ChamarSetarModeloEmailNotaFiscalServicoEletronicaCancelada(object factory, object tipo)
        {
            return ((GrupoConfiguracaoFactory)factory).SetarModeloEmailNotaFiscalServicoEletronicaCancelada((Tipo)tipo);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object ChamarSetarEnviarBoletoNFeNFCe(object factory, object tipo)
        {
            return ((GrupoConfiguracaoFactory)factory).SetarEnviarBoletoNFeNFCe((Tipo)tipo);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object ChamarSetarEnviarBoletoNFSe(object factory, object tipo)
        {
            return ((GrupoConfiguracaoFactory)factory).SetarEnviarBoletoNFSe((Tipo)tipo);
        }
        /// <summary>
        /// The MensagemRodape and MensagemCanhoto wrappers run as five separate calls, split across
        /// Dav, DavOs and Orcamento. Each forwards to exactly one factory method.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object ChamarSetarMensagemRodapeDav(object factory, object tipo)
        {
            return ((GrupoConfiguracaoFactory)factory).SetarMensagemRodapeDav((Tipo)tipo);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object ChamarSetarMensagemRodapeDavOs(object factory, object tipo)
        {
            return ((GrupoConfiguracaoFactory)factory).SetarMensagemRodapeDavOs((Tipo)tipo);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object ChamarSetarMensagemCanhotoDavOs(object factory, object tipo)
        {
            return ((GrupoConfiguracaoFactory)factory).SetarMensagemCanhotoDavOs((Tipo)tipo);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object ChamarSetarMensagemCanhotoDav(object factory, object tipo)
        {
            return ((GrupoConfiguracaoFactory)factory).SetarMensagemCanhotoDav((Tipo)tipo);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object ChamarSetarMensagemRodapeOrcamento(object factory, object tipo)
        {
            return ((GrupoConfiguracaoFactory)factory).SetarMensagemRodapeOrcamento((Tipo)tipo);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object ChamarSetarMontarComposicaoAutomaticamente(object factory, object tipo)
        {
            return ((GrupoConfiguracaoFactory)factory).SetarMontarComposicaoAutomaticamente((Tipo)tipo);
        }
        /// <summary>
        /// The CTe CFOP and natureza wrappers come in interna and interestadual pairs, four methods
        /// in all. Each forwards to a distinct factory method with the same argument shape.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object ChamarSetarCfopPadraoCteOperacaoInterna(object factory, object tipo)
        {
            return ((GrupoConfiguracaoFactory)factory).SetarCfopPadraoCteOperacaoInterna((Tipo)tipo);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object ChamarSetarNaturezaOperacaoPadraoCteOperacaoInterna(object factory, object tipo)
        {
            return ((GrupoConfiguracaoFactory)factory).SetarNaturezaOperacaoPadraoCteOperacaoInterna((Tipo)tipo);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object ChamarSetarCfopPadraoCteOperacaoInterestadual(object factory, object tipo)
        {
            return ((GrupoConfiguracaoFactory)factory).SetarCfopPadraoCteOperacaoInterestadual((Tipo)tipo);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object ChamarSetarNaturezaOperacaoPadraoCteOperacaoInterestadual(object factory, object tipo)
        {
            return ((GrupoConfiguracaoFactory)factory).SetarNaturezaOperacaoPadraoCteOperacaoInterestadual((Tipo)tipo);
        }
        /// <summary>
        /// Kept separate from the CTe and mobile natureza wrappers; each of those reaches its own
        /// factory method, and none calls this one.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object ChamarSetarNaturezaOperacaoPadrao(object factory, object tipo)
        {
            return ((GrupoConfiguracaoFactory)factory).SetarNaturezaOperacaoPadrao((Tipo)tipo);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object ChamarSetarModalidadeFretePadraoSaida(object factory, object tipo)
        {
            return ((GrupoConfiguracaoFactory)factory).SetarModalidadeFretePadraoSaida((Tipo)tipo);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object ChamarSetarTransportadoraPadrao(object factory, object tipo)
        {
            return ((GrupoConfiguracaoFactory)factory).SetarTransportadoraPadrao((Tipo)tipo);
        }
        /// <summary>
        /// NumeroViasPreVenda and NumeroViasRegistroVenda are forwarded the same way. These
        /// wrappers do not check the value the factory produces, so any range rule for a number of
        /// copies lives in the factory.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object ChamarSetarNumeroViasPreVenda(object factory, object tipo)
        {
            return ((GrupoConfiguracaoFactory)factory).SetarNumeroViasPreVenda((Tipo)tipo);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object ChamarSetarNumeroViasRegistroVenda(object factory, object tipo)
        {
            return ((GrupoConfiguracaoFactory)factory).SetarNumeroViasRegistroVenda((Tipo)tipo);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object ChamarSetarContaPadrao(object factory, object tipo)
        {
            return ((GrupoConfiguracaoFactory)factory).SetarContaPadrao((Tipo)tipo);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object ChamarSetarEspeciePagamentoPadrao(object factory, object tipo)
        {
            return ((GrupoConfiguracaoFactory)factory).SetarEspeciePagamentoPadrao((Tipo)tipo);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object ChamarSetarAdicionarTotaisPisCofinsObservacaoNFe(object factory, object tipo)
        {
            return ((GrupoConfiguracaoFactory)factory).SetarAdicionarTotaisPisCofinsObservacaoNFe((Tipo)tipo);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object ChamarSetarIniciarDavComClienteConsumidor(object factory, object tipo)
        {
            return ((GrupoConfiguracaoFactory)factory).SetarIniciarDavComClienteConsumidor((Tipo)tipo);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object ChamarSetarIniciarDavOsComClienteConsumidor(object factory, object tipo)
        {
            return ((GrupoConfiguracaoFactory)factory).SetarIniciarDavOsComClienteConsumidor((Tipo)tipo);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object ChamarSetarIniciarOrcamentoComClienteConsumidor(object factory, object tipo)
        {
            return ((GrupoConfiguracaoFactory)factory).SetarIniciarOrcamentoComClienteConsumidor((Tipo)tipo);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object ChamarSetarUtilizarPainelMenuRapidoComoPadrao(object factory, object tipo)
        {
            return ((GrupoConfiguracaoFactory)factory).SetarUtilizarPainelMenuRapidoComoPadrao((Tipo)tipo);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object ChamarSetarSolicitarImpressao(object factory, object tipo)
        {
            return ((GrupoConfiguracaoFactory)factory).SetarSolicitarImpressao((Tipo)tipo);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object ChamarSetarSolicitarImpressaoTicketTroca(object factory, object tipo)
        {
            return ((GrupoConfiguracaoFactory)factory).SetarSolicitarImpressaoTicketTroca((Tipo)tipo);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object ChamarSetarImprimirValorCreditoTicketTroca(object factory, object tipo)
        {
            return ((GrupoConfiguracaoFactory)factory).SetarImprimirValorCreditoTicketTroca((Tipo)tipo);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object ChamarSetarImprimirNotaPromissoria40Colunas(object factory, object tipo)
        {
            return ((GrupoConfiguracaoFactory)factory).SetarImprimirNotaPromissoria40Colunas((Tipo)tipo);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object ChamarSetarImprimirItemResumidoEm40Colunas(object factory, object tipo)
        {
            return ((GrupoConfiguracaoFactory)factory).SetarImprimirItemResumidoEm40Colunas((Tipo)tipo);
        }
        /// <summary>
        /// Returns whatever SetarSequenciaDeliveryRestaurante yields, typed as object. A caller
        /// that needs the concrete type has to cast it, and a wrong target type fails only at that
        /// later cast, not here.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object ChamarSetarSequenciaDeliveryRestaurante(object factory, object tipo)
        {
            return ((GrupoConfiguracaoFactory)factory).SetarSequenciaDeliveryRestaurante((Tipo)tipo);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object ChamarSetarMensagemRodapeTicketTroca(object factory, object tipo)
        {
            return ((GrupoConfiguracaoFactory)factory).SetarMensagemRodapeTicketTroca((Tipo)tipo);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object ChamarSetarExibirImagemProduto(object factory, object tipo)
        {
            return ((GrupoConfiguracaoFactory)factory).SetarExibirImagemProduto((Tipo)tipo);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object ChamarSetarDescontarValorIcmsDesonerado(object factory, object tipo)
        {
            return ((GrupoConfiguracaoFactory)factory).SetarDescontarValorIcmsDesonerado((Tipo)tipo);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object ChamarSetarAlertarUsuarioTrocoAcimaEstipulado(object factory, object tipo)
        {
            return ((GrupoConfiguracaoFactory)factory).SetarAlertarUsuarioTrocoAcimaEstipulado((Tipo)tipo);
        }
        /// <summary>
        /// ChamarSetarAlertarUsuarioTrocoAcimaEstipulado and this wrapper are independent calls,
        /// and neither invokes the other. Any dependency between the two settings has to be handled
        /// by the caller or by the factory.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object ChamarSetarTrocoEstipuladoAlertar(object factory, object tipo)
        {
            return ((GrupoConfiguracaoFactory)factory).SetarTrocoEstipuladoAlertar((Tipo)tipo);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object ChamarSetarUtilizarPainelPedidos(object factory, object tipo)
        {
            return ((GrupoConfiguracaoFactory)factory).SetarUtilizarPainelPedidos((Tipo)tipo);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object ChamarSetarMensagemRodapeConferenciaMesaConta(object factory, object tipo)
        {
            return ((GrupoConfiguracaoFactory)factory).SetarMensagemRodapeConferenciaMesaConta((Tipo)tipo);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object ChamarSetarAbrirPreVendaAutomaticamenteAoInformarCodigoBarras(object factory, object tipo)
        {
            return ((GrupoConfiguracaoFactory)factory).SetarAbrirPreVendaAutomaticamenteAoInformarCodigoBarras((Tipo)tipo);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object ChamarSetarAbrirNotaManualAutomaticamenteAoInformarCodigoBarras(object factory, object tipo)
        {
            return ((GrupoConfiguracaoFactory)factory).SetarAbrirNotaManualAutomaticamenteAoInformarCodigoBarras((Tipo)tipo);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object ChamarSetarExigirConferenciaPagamentoNotaManual(object factory, object tipo)
        {
            return ((GrupoConfiguracaoFactory)factory).SetarExigirConferenciaPagamentoNotaManual((Tipo)tipo);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object ChamarSetarNaturezaOperacaoPadraoMobile(object factory, object tipo)
        {
            return ((GrupoConfiguracaoFactory)factory).SetarNaturezaOperacaoPadraoMobile((Tipo)tipo);
        }
        /// <summary>
        /// The DentroEstado and ForaEstado wrappers mirror each other: same casts, same return as
        /// object, different factory method.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object ChamarSetarCfopPadraoNfeMobileDentroEstado(object factory, object tipo)
        {
            return ((GrupoConfiguracaoFactory)factory).SetarCfopPadraoNfeMobileDentroEstado((Tipo)tipo);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object ChamarSetarCfopPadraoNfeMobileForaEstado(object factory, object tipo)
        {
            return ((GrupoConfiguracaoFactory)factory).SetarCfopPadraoNfeMobileForaEstado((Tipo)tipo);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object ChamarSetarMunicipioCarregamentoPadraomdfe(object factory, object tipo)
        {
            return ((GrupoConfiguracaoFactory)factory).SetarMunicipioCarregamentoPadraomdfe((Tipo)tipo);
        }
        /// <summary>
        /// Both parameters are object, so the compiler cannot catch a mismatched factory or tipo
        /// argument. A wrong type surfaces only at run time, as InvalidCastException from the cast.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object ChamarSetarCalcularAutomaticamentePesoPrecoMdfe(object factory, object tipo)
        {
            return ((GrupoConfiguracaoFactory)factory).SetarCalcularAutomaticamentePesoPrecoMdfe((Tipo)tipo);
        }
    }
}
