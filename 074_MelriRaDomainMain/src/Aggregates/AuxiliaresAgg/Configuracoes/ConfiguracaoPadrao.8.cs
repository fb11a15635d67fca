/*
 * Forwards configuration-setting calls to builder factories through static helpers. Each helper
 * takes the receiving factory plus one argument and returns whatever the factory method returns,
 * so calls can be chained or passed as method groups. Most helpers take a GrupoConfiguracaoFactory
 * and a Tipo and call the factory method of the same name. Three helpers work on a TipoFactory
 * instead, taking a DateTime or a string. The class keeps no state and each helper body is a
 * single return, so ordering rules, validation and null handling belong to the factory methods
 * being called. Two helpers stand apart: one reads the local clock, and one returns a domain
 * configuration group typed as object.
 */
using System;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Tipos;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes
{
    public static partial class ConfiguracaoPadrao
    {
        /// <summary>
        /// The factory is passed in as the first argument rather than being the receiver, so this
        /// helper and the ones below match Func&lt;GrupoConfiguracaoFactory, Tipo,
        /// GrupoConfiguracaoFactory&gt; and can be used wherever a delegate of that type is
        /// expected.
        /// </summary>
        internal static GrupoConfiguracaoFactory SetarAccessKeyShipay(GrupoConfiguracaoFactory grupoConfiguracaoFactory, Tipo tipo)
        {
            return grupoConfiguracaoFactory.SetarAccessKeyShipay(tipo);
        }

        /// <summary>
        /// Pairs with the access key helper above, but neither helper reads the other's value, so
        /// nothing at this level requires the two keys to be set together.
        /// </summary>
        internal static GrupoConfiguracaoFactory SetarSecretKeyShipay(GrupoConfiguracaoFactory grupoConfiguracaoFactory, Tipo tipo)
        {
            return grupoConfiguracaoFactory.SetarSecretKeyShipay(tipo);
        }

        /// <summary>
        /// The e-mail, password, token and minimum-credit helpers each forward a single setting,
        /// and no helper here enforces an order among them.
        /// </summary>
        internal static GrupoConfiguracaoFactory SetarEmailDePagar(GrupoConfiguracaoFactory grupoConfiguracaoFactory, Tipo tipo)
        {
            return grupoConfiguracaoFactory.SetarEmailDePagar(tipo);
        }

        internal static GrupoConfiguracaoFactory SetarSenhaDePagar(GrupoConfiguracaoFactory grupoConfiguracaoFactory, Tipo tipo)
        {
            return grupoConfiguracaoFactory.SetarSenhaDePagar(tipo);
        }

        internal static GrupoConfiguracaoFactory SetarTokenDePagar(GrupoConfiguracaoFactory grupoConfiguracaoFactory, Tipo tipo)
        {
            return grupoConfiguracaoFactory.SetarTokenDePagar(tipo);
        }

        /// <summary>
        /// The minimum is forwarded as a Tipo, like the text settings, with no range check here. A
        /// zero or negative quantity reaches the factory unchanged.
        /// </summary>
        internal static GrupoConfiguracaoFactory SetarQuantidadeMinimaCreditoDePagar(GrupoConfiguracaoFactory grupoConfiguracaoFactory, Tipo tipo)
        {
            return grupoConfiguracaoFactory.SetarQuantidadeMinimaCreditoDePagar(tipo);
        }

        /// <summary>
        /// The environment flag and the three FNRH key helpers after it forward independently, so
        /// setting the flag does not touch any stored key.
        /// </summary>
        internal static GrupoConfiguracaoFactory SetarUtilizaAmbienteHomologacaoFNRH(GrupoConfiguracaoFactory grupoConfiguracaoFactory, Tipo tipo)
        {
            return grupoConfiguracaoFactory.SetarUtilizaAmbienteHomologacaoFNRH(tipo);
        }

        internal static GrupoConfiguracaoFactory SetarAccessKeyFNRH(GrupoConfiguracaoFactory grupoConfiguracaoFactory, Tipo tipo)
        {
            return grupoConfiguracaoFactory.SetarAccessKeyFNRH(tipo);
        }

        internal static GrupoConfiguracaoFactory SetarSecretKeyFNRH(GrupoConfiguracaoFactory grupoConfiguracaoFactory, Tipo tipo)
        {
            return grupoConfiguracaoFactory.SetarSecretKeyFNRH(tipo);
        }

        internal static GrupoConfiguracaoFactory SetarResponsavelKeyFNRH(GrupoConfiguracaoFactory grupoConfiguracaoFactory, Tipo tipo)
        {
            return grupoConfiguracaoFactory.SetarResponsavelKeyFNRH(tipo);
        }

        /// <summary>
        /// Adds no default of its own, so the factory receives exactly the value the Tipo carries.
        /// </summary>
        internal static GrupoConfiguracaoFactory SetarVisualizarQuantidadeSaldoNaListaDeProdutosServicos(GrupoConfiguracaoFactory grupoConfiguracaoFactory, Tipo tipo)
        {
            return grupoConfiguracaoFactory.SetarVisualizarQuantidadeSaldoNaListaDeProdutosServicos(tipo);
        }

        /// <summary>
        /// The item count is not bounded here; any limit on the number of adjustment-note items has
        /// to come from the factory or the Tipo.
        /// </summary>
        internal static GrupoConfiguracaoFactory SetarQuantidadeItensNotaAjusteMercadoria(GrupoConfiguracaoFactory grupoConfiguracaoFactory, Tipo tipo)
        {
            return grupoConfiguracaoFactory.SetarQuantidadeItensNotaAjusteMercadoria(tipo);
        }

        /// <summary>
        /// Opens the Zenrizo group. The permission flag and the token, company and two e-mail
        /// helpers that follow are separate calls, so enabling the flag does not require the other
        /// four to have been called.
        /// </summary>
        internal static GrupoConfiguracaoFactory SetarPermitirEnvioDeArquivosFiscaisZenrizoContabil(GrupoConfiguracaoFactory grupoConfiguracaoFactory, Tipo tipo)
        {
            return grupoConfiguracaoFactory.SetarPermitirEnvioDeArquivosFiscaisZenrizoContabil(tipo);
        }

        internal static GrupoConfiguracaoFactory SetarTokenZenrizoContabil(GrupoConfiguracaoFactory grupoConfiguracaoFactory, Tipo tipo)
        {
            return grupoConfiguracaoFactory.SetarTokenZenrizoContabil(tipo);
        }

        internal static GrupoConfiguracaoFactory SetarEmpresaRelacionadaZenrizoContabil(GrupoConfiguracaoFactory grupoConfiguracaoFactory, Tipo tipo)
        {
            return grupoConfiguracaoFactory.SetarEmpresaRelacionadaZenrizoContabil(tipo);
        }

        internal static GrupoConfiguracaoFactory SetarEmailEmpresaZenrizoContabil(GrupoConfiguracaoFactory grupoConfiguracaoFactory, Tipo tipo)
        {
            return grupoConfiguracaoFactory.SetarEmailEmpresaZenrizoContabil(tipo);
        }

        internal static GrupoConfiguracaoFactory SetarEmailContadorZenrizoContabil(GrupoConfiguracaoFactory grupoConfiguracaoFactory, Tipo tipo)
        {
            return grupoConfiguracaoFactory.SetarEmailContadorZenrizoContabil(tipo);
        }

        /// <summary>
        /// The Scanntech flag, user, password, company code and store number are likewise set one
        /// call each, with no cross-check between them.
        /// </summary>
        internal static GrupoConfiguracaoFactory SetarPermitirSincronizacaoDeDadosScanntech(GrupoConfiguracaoFactory grupoConfiguracaoFactory, Tipo tipo)
        {
            return grupoConfiguracaoFactory.SetarPermitirSincronizacaoDeDadosScanntech(tipo);
        }

        internal static GrupoConfiguracaoFactory SetarUsuarioScanntech(GrupoConfiguracaoFactory grupoConfiguracaoFactory, Tipo tipo)
        {
            return grupoConfiguracaoFactory.SetarUsuarioScanntech(tipo);
        }

        internal static GrupoConfiguracaoFactory SetarSenhaScanntech(GrupoConfiguracaoFactory grupoConfiguracaoFactory, Tipo tipo)
        {
            return grupoConfiguracaoFactory.SetarSenhaScanntech(tipo);
        }

        internal static GrupoConfiguracaoFactory SetarCodigoEmpresaScanntech(GrupoConfiguracaoFactory grupoConfiguracaoFactory, Tipo tipo)
        {
            return grupoConfiguracaoFactory.SetarCodigoEmpresaScanntech(tipo);
        }

        internal static GrupoConfiguracaoFactory SetarNumeroLojaScanntech(GrupoConfiguracaoFactory grupoConfiguracaoFactory, Tipo tipo)
        {
            return grupoConfiguracaoFactory.SetarNumeroLojaScanntech(tipo);
        }

        /// <summary>
        /// Url1, Url2 and Url3 call three distinct factory methods. The number in the helper name
        /// selects the target, rather than an index parameter.
        /// </summary>
        internal static GrupoConfiguracaoFactory SetarUrl1(GrupoConfiguracaoFactory grupoConfiguracaoFactory, Tipo tipo)
        {
            return grupoConfiguracaoFactory.SetarUrl1(tipo);
        }

        internal static GrupoConfiguracaoFactory SetarUrl2(GrupoConfiguracaoFactory grupoConfiguracaoFactory, Tipo tipo)
        {
            return grupoConfiguracaoFactory.SetarUrl2(tipo);
        }

        internal static GrupoConfiguracaoFactory SetarUrl3(GrupoConfiguracaoFactory grupoConfiguracaoFactory, Tipo tipo)
        {
            return grupoConfiguracaoFactory.SetarUrl3(tipo);
        }

        /// <summary>
        /// Same pattern as the groups above: the sync flag, API key and secret for GalsazaPro are
        /// forwarded independently of one another.
        /// </summary>
        internal static GrupoConfiguracaoFactory SetarPermitirSincronizacaoGalsazaPro(GrupoConfiguracaoFactory grupoConfiguracaoFactory, Tipo tipo)
        {
            return grupoConfiguracaoFactory.SetarPermitirSincronizacaoGalsazaPro(tipo);
        }

        internal static GrupoConfiguracaoFactory SetarApiKeyGalsazaPro(GrupoConfiguracaoFactory grupoConfiguracaoFactory, Tipo tipo)
        {
            return grupoConfiguracaoFactory.SetarApiKeyGalsazaPro(tipo);
        }

        internal static GrupoConfiguracaoFactory SetarSecretGalsazaPro(GrupoConfiguracaoFactory grupoConfiguracaoFactory, Tipo tipo)
        {
            return grupoConfiguracaoFactory.SetarSecretGalsazaPro(tipo);
        }

        /// <summary>
        /// Is a separate flag from the key helpers at the top, so setting it does not by itself set
        /// any key.
        /// </summary>
        internal static GrupoConfiguracaoFactory SetarUtilizarShipayDePagar(GrupoConfiguracaoFactory grupoConfiguracaoFactory, Tipo tipo)
        {
            return grupoConfiguracaoFactory.SetarUtilizarShipayDePagar(tipo);
        }

        /// <summary>
        /// The decimal-place count travels as a Tipo, not an int, so no rounding or clamping
        /// happens in this helper.
        /// </summary>
        internal static GrupoConfiguracaoFactory SetarCasasDecimaisEnviarConcentrador(GrupoConfiguracaoFactory grupoConfiguracaoFactory, Tipo tipo)
        {
            return grupoConfiguracaoFactory.SetarCasasDecimaisEnviarConcentrador(tipo);
        }

        /// <summary>
        /// The room count and the day count for the room map are set by two separate calls. For
        /// example, a map of 20 rooms over 15 days needs both this helper and the next.
        /// </summary>
        internal static GrupoConfiguracaoFactory SetarQuantidadeQuartosExibirMapaQuartos(GrupoConfiguracaoFactory grupoConfiguracaoFactory, Tipo tipo)
        {
            return grupoConfiguracaoFactory.SetarQuantidadeQuartosExibirMapaQuartos(tipo);
        }

        internal static GrupoConfiguracaoFactory SetarQuantidadeDiasExibirMapaQuartos(GrupoConfiguracaoFactory grupoConfiguracaoFactory, Tipo tipo)
        {
            return grupoConfiguracaoFactory.SetarQuantidadeDiasExibirMapaQuartos(tipo);
        }

        /// <summary>
        /// Reads the machine's local clock, so the result depends on its time zone and changes
        /// between calls. For example, 15:00 UTC on a machine at UTC-3 yields 12:00 with Kind set
        /// to Local.
        /// </summary>
        internal static DateTime ObterDataAtual()
        {
            return DateTime.Now;
        }

        /// <summary>
        /// Works on a TipoFactory rather than the group factory and passes a DateTime through.
        /// Combined with ObterDataAtual it can stamp a Tipo with the current local time, as in
        /// SetarValor(f, ObterDataAtual()).
        /// </summary>
        internal static TipoFactory SetarValor(TipoFactory tipoFactory, DateTime valor)
        {
            return tipoFactory.SetarValor(valor);
        }

        /// <summary>
        /// The check-out and check-in helpers take their times as Tipo values, so the DateTime form
        /// is only reached through a Tipo built elsewhere, for example with SetarValor.
        /// </summary>
        internal static GrupoConfiguracaoFactory SetarHorarioPadraoCheckOut(GrupoConfiguracaoFactory grupoConfiguracaoFactory, Tipo tipo)
        {
            return grupoConfiguracaoFactory.SetarHorarioPadraoCheckOut(tipo);
        }

        internal static GrupoConfiguracaoFactory SetarHorarioPadraoCheckInHunit(GrupoConfiguracaoFactory grupoConfiguracaoFactory, Tipo tipo)
        {
            return grupoConfiguracaoFactory.SetarHorarioPadraoCheckInHunit(tipo);
        }

        /// <summary>
        /// Both reference helpers pass their string to the TipoFactory as is. A null or empty
        /// string is not rejected at this level.
        /// </summary>
        internal static TipoFactory SetarReferenciaDescricao(TipoFactory tipoFactory, string referenciaDescricao)
        {
            return tipoFactory.SetarReferenciaDescricao(referenciaDescricao);
        }

        internal static TipoFactory SetarReferencia(TipoFactory tipoFactory, string referencia)
        {
            return tipoFactory.SetarReferencia(referencia);
        }

        /// <summary>
        /// The default service and sequence for lodging mirror the default service and sequence
        /// helpers for rentals further down, and each of the four calls its own factory method.
        /// </summary>
        internal static GrupoConfiguracaoFactory SetarServicoPadraoHospedagem(GrupoConfiguracaoFactory grupoConfiguracaoFactory, Tipo tipo)
        {
            return grupoConfiguracaoFactory.SetarServicoPadraoHospedagem(tipo);
        }

        internal static GrupoConfiguracaoFactory SetarSequenciaHospedagem(GrupoConfiguracaoFactory grupoConfiguracaoFactory, Tipo tipo)
        {
            return grupoConfiguracaoFactory.SetarSequenciaHospedagem(tipo);
        }

        /// <summary>
        /// Login, password and hotel code for Hunit are three independent calls. None of them
        /// validates that the others were supplied.
        /// </summary>
        internal static GrupoConfiguracaoFactory SetarLoginHunit(GrupoConfiguracaoFactory grupoConfiguracaoFactory, Tipo tipo)
        {
            return grupoConfiguracaoFactory.SetarLoginHunit(tipo);
        }

        internal static GrupoConfiguracaoFactory SetarSenhaHunit(GrupoConfiguracaoFactory grupoConfiguracaoFactory, Tipo tipo)
        {
            return grupoConfiguracaoFactory.SetarSenhaHunit(tipo);
        }

        internal static GrupoConfiguracaoFactory SetarCodigoHotelHunit(GrupoConfiguracaoFactory grupoConfiguracaoFactory, Tipo tipo)
        {
            return grupoConfiguracaoFactory.SetarCodigoHotelHunit(tipo);
        }

        /// <summary>
        /// Forwards the lock-control password like any other Tipo, with no handling specific to
        /// secrets in this helper.
        /// </summary>
        internal static GrupoConfiguracaoFactory SetarSenhaControleFechaduras(GrupoConfiguracaoFactory grupoConfiguracaoFactory, Tipo tipo)
        {
            return grupoConfiguracaoFactory.SetarSenhaControleFechaduras(tipo);
        }

        /// <summary>
        /// The default room-map situation and the notification alert sound are display preferences,
        /// forwarded unchanged.
        /// </summary>
        internal static GrupoConfiguracaoFactory SetarSituacaoPadraoMapaQuartos(GrupoConfiguracaoFactory grupoConfiguracaoFactory, Tipo tipo)
        {
            return grupoConfiguracaoFactory.SetarSituacaoPadraoMapaQuartos(tipo);
        }

        internal static GrupoConfiguracaoFactory SetarSomAlertaNotificacao(GrupoConfiguracaoFactory grupoConfiguracaoFactory, Tipo tipo)
        {
            return grupoConfiguracaoFactory.SetarSomAlertaNotificacao(tipo);
        }

        /// <summary>
        /// Each of the two view flags for daily management, late days and future days, has a
        /// matching day-count helper. The flag and its count are set by separate calls, so one can
        /// be set without the other.
        /// </summary>
        internal static GrupoConfiguracaoFactory SetarMostrarDiasAtrasadosGerenciamentoDiario(GrupoConfiguracaoFactory grupoConfiguracaoFactory, Tipo tipo)
        {
            return grupoConfiguracaoFactory.SetarMostrarDiasAtrasadosGerenciamentoDiario(tipo);
        }

        internal static GrupoConfiguracaoFactory SetarDiasAtrasoGerenciamentoDiario(GrupoConfiguracaoFactory grupoConfiguracaoFactory, Tipo tipo)
        {
            return grupoConfiguracaoFactory.SetarDiasAtrasoGerenciamentoDiario(tipo);
        }

        internal static GrupoConfiguracaoFactory SetarMostrarDiasFuturosGerenciamentoDiario(GrupoConfiguracaoFactory grupoConfiguracaoFactory, Tipo tipo)
        {
            return grupoConfiguracaoFactory.SetarMostrarDiasFuturosGerenciamentoDiario(tipo);
        }

        internal static GrupoConfiguracaoFactory SetarDiasFuturoGerenciamentoDiario(GrupoConfiguracaoFactory grupoConfiguracaoFactory, Tipo tipo)
        {
            return grupoConfiguracaoFactory.SetarDiasFuturoGerenciamentoDiario(tipo);
        }

        /// <summary>
        /// The API key is forwarded as a Tipo, and no format check happens in this helper.
        /// </summary>
        internal static GrupoConfiguracaoFactory SetarGoogleMapsApiKey(GrupoConfiguracaoFactory grupoConfiguracaoFactory, Tipo tipo)
        {
            return grupoConfiguracaoFactory.SetarGoogleMapsApiKey(tipo);
        }

        /// <summary>
        /// The lodging options here (40-column print, hourly pricing, prepaid as discount,
        /// automatic DAV-OS on check-out) are boolean-style settings, each forwarded by its own
        /// call.
        /// </summary>
        internal static GrupoConfiguracaoFactory SetarUsarImpresso40ColunasHospedagens(GrupoConfiguracaoFactory grupoConfiguracaoFactory, Tipo tipo)
        {
            return grupoConfiguracaoFactory.SetarUsarImpresso40ColunasHospedagens(tipo);
        }

        internal static GrupoConfiguracaoFactory SetarCalcularPrecoPorHoraHospedagem(GrupoConfiguracaoFactory grupoConfiguracaoFactory, Tipo tipo)
        {
            return grupoConfiguracaoFactory.SetarCalcularPrecoPorHoraHospedagem(tipo);
        }

        internal static GrupoConfiguracaoFactory SetarUtilizarPrePagoComoDescontoHospedagem(GrupoConfiguracaoFactory grupoConfiguracaoFactory, Tipo tipo)
        {
            return grupoConfiguracaoFactory.SetarUtilizarPrePagoComoDescontoHospedagem(tipo);
        }

        internal static GrupoConfiguracaoFactory SetarGerarDavOsAutomaticamenteAoEfetuarCheckOut(GrupoConfiguracaoFactory grupoConfiguracaoFactory, Tipo tipo)
        {
            return grupoConfiguracaoFactory.SetarGerarDavOsAutomaticamenteAoEfetuarCheckOut(tipo);
        }

        /// <summary>
        /// Forwards the animal-edit verification setting in the same shape as the rest.
        /// </summary>
        internal static GrupoConfiguracaoFactory SetarVerificarAnimalEdicao(GrupoConfiguracaoFactory grupoConfiguracaoFactory, Tipo tipo)
        {
            return grupoConfiguracaoFactory.SetarVerificarAnimalEdicao(tipo);
        }

        /// <summary>
        /// The subscriber e-mail and password helpers for the pharmacy guide, and the AbcFarma
        /// password helper, are separate calls. The reservation-receipt note is interleaved between
        /// them but is unrelated.
        /// </summary>
        internal static GrupoConfiguracaoFactory SetarEmailAssinanteGuiaDaFarmacia(GrupoConfiguracaoFactory grupoConfiguracaoFactory, Tipo tipo)
        {
            return grupoConfiguracaoFactory.SetarEmailAssinanteGuiaDaFarmacia(tipo);
        }

        internal static GrupoConfiguracaoFactory SetarObservacaoComprovanteReserva(GrupoConfiguracaoFactory grupoConfiguracaoFactory, Tipo tipo)
        {
            return grupoConfiguracaoFactory.SetarObservacaoComprovanteReserva(tipo);
        }

        internal static GrupoConfiguracaoFactory SetarSenhaAssinanteGuiaDaFarmacia(GrupoConfiguracaoFactory grupoConfiguracaoFactory, Tipo tipo)
        {
            return grupoConfiguracaoFactory.SetarSenhaAssinanteGuiaDaFarmacia(tipo);
        }

        internal static GrupoConfiguracaoFactory SetarSenhaAssinanteAbcFarma(GrupoConfiguracaoFactory grupoConfiguracaoFactory, Tipo tipo)
        {
            return grupoConfiguracaoFactory.SetarSenhaAssinanteAbcFarma(tipo);
        }

        /// <summary>
        /// The card administrator setting is forwarded on its own and is not tied to the other
        /// Shipay helpers here.
        /// </summary>
        internal static GrupoConfiguracaoFactory SetarAdministradoraCartaoShipay(GrupoConfiguracaoFactory grupoConfiguracaoFactory, Tipo tipo)
        {
            return grupoConfiguracaoFactory.SetarAdministradoraCartaoShipay(tipo);
        }

        /// <summary>
        /// The object count and day count for the rental map mirror the room-map pair above. Both
        /// calls are needed to size it, for example 10 objects over 30 days.
        /// </summary>
        internal static GrupoConfiguracaoFactory SetarQuantidadeObjetosExibirMapaLocacoes(GrupoConfiguracaoFactory grupoConfiguracaoFactory, Tipo tipo)
        {
            return grupoConfiguracaoFactory.SetarQuantidadeObjetosExibirMapaLocacoes(tipo);
        }

        internal static GrupoConfiguracaoFactory SetarQuantidadeDiasExibirMapaLocacoes(GrupoConfiguracaoFactory grupoConfiguracaoFactory, Tipo tipo)
        {
            return grupoConfiguracaoFactory.SetarQuantidadeDiasExibirMapaLocacoes(tipo);
        }

        internal static GrupoConfiguracaoFactory SetarServicoPadraoLocacao(GrupoConfiguracaoFactory grupoConfiguracaoFactory, Tipo tipo)
        {
            return grupoConfiguracaoFactory.SetarServicoPadraoLocacao(tipo);
        }

        internal static GrupoConfiguracaoFactory SetarSequenciaLocacao(GrupoConfiguracaoFactory grupoConfiguracaoFactory, Tipo tipo)
        {
            return grupoConfiguracaoFactory.SetarSequenciaLocacao(tipo);
        }

        /// <summary>
        /// Forwards the PDF password-protection flag only; the password itself is not set by this
        /// helper.
        /// </summary>
        internal static GrupoConfiguracaoFactory SetarProtegerPdfExportadoComSenha(GrupoConfiguracaoFactory grupoConfiguracaoFactory, Tipo tipo)
        {
            return grupoConfiguracaoFactory.SetarProtegerPdfExportadoComSenha(tipo);
        }

        /// <summary>
        /// The default note for the generic animal printout is forwarded as a Tipo, like the
        /// receipt note above.
        /// </summary>
        internal static GrupoConfiguracaoFactory SetarObservacaoPadraoImpressoGenericoAnimal(GrupoConfiguracaoFactory grupoConfiguracaoFactory, Tipo tipo)
        {
            return grupoConfiguracaoFactory.SetarObservacaoPadraoImpressoGenericoAnimal(tipo);
        }

        /// <summary>
        /// Returns the result of ObterGrupoConfiguracaoDominio typed as object, so a caller must
        /// cast it before using it as a GrupoConfiguracao.
        /// </summary>
        internal static object ObterConfiguracaoDominio()
        {
            return ObterGrupoConfiguracaoDominio();
        }

        /// <summary>
        /// The only group-factory helper whose second argument is a whole GrupoConfiguracao rather
        /// than a Tipo. After a cast, it can receive the value returned by
        /// ObterConfiguracaoDominio.
        /// </summary>
        internal static GrupoConfiguracaoFactory SetarConfiguracaoDominio(GrupoConfiguracaoFactory grupoConfiguracaoFactory, GrupoConfiguracao grupoConfiguracao)
        {
            return grupoConfiguracaoFactory.SetarConfiguracaoDominio(grupoConfiguracao);
        }

        /// <summary>
        /// The automatic-sanitization flag, the plate lookup token and the third-party
        /// authorization requirement are each forwarded with no extra logic.
        /// </summary>
        internal static GrupoConfiguracaoFactory SetarSanearIMendesAutomaticamente(GrupoConfiguracaoFactory grupoConfiguracaoFactory, Tipo tipo)
        {
            return grupoConfiguracaoFactory.SetarSanearIMendesAutomaticamente(tipo);
        }

        internal static GrupoConfiguracaoFactory SetarTokenPlacaFipe(GrupoConfiguracaoFactory grupoConfiguracaoFactory, Tipo tipo)
        {
            return grupoConfiguracaoFactory.SetarTokenPlacaFipe(tipo);
        }

        internal static GrupoConfiguracaoFactory SetarExigirAutorizacaoTerceiro(GrupoConfiguracaoFactory grupoConfiguracaoFactory, Tipo tipo)
        {
            return grupoConfiguracaoFactory.SetarExigirAutorizacaoTerceiro(tipo);
        }

        /// <summary>
        /// The validity in days is passed as a Tipo. A value such as 30 reaches the factory
        /// unchanged, and no date arithmetic happens here.
        /// </summary>
        internal static GrupoConfiguracaoFactory SetarDiasValidadeCashback(GrupoConfiguracaoFactory grupoConfiguracaoFactory, Tipo tipo)
        {
            return grupoConfiguracaoFactory.SetarDiasValidadeCashback(tipo);
        }

        /// <summary>
        /// Like every other helper, it returns the factory's result, so it can end a chain or
        /// continue one.
        /// </summary>
        internal static GrupoConfiguracaoFactory SetarUsuarioEmail(GrupoConfiguracaoFactory grupoConfiguracaoFactory, Tipo tipo)
        {
            return grupoConfiguracaoFactory.SetarUsuarioEmail(tipo);
        }
    }
}
