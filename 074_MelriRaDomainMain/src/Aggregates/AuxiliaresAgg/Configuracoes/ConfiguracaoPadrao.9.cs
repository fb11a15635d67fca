/*
 * Builds a default configuration Grupo: it creates a GrupoConfiguracaoFactory, passes every
 * setting through the factory's chain of Setar calls, and returns the result of Build. Most values
 * are read from static get-only properties of the partial ConfiguracaoPadrao class, and some of
 * those are declared below. Other values are written directly into the chain: the zero day counts,
 * the empty strings, the WhatsApp payment message, the contract sequence and the Serasa score
 * flag. The chain covers far more than e-mail, including credit lookup, cashback, reports, fiscal
 * files, interest and fines, and printing. Each property only returns a constant, so reading them
 * in any order gives the same values.
 */
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Tipos;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes
{
    public static partial class ConfiguracaoPadrao
    {
        /// <summary>
        /// To change a default that this method applies, edit either the property that the chain
        /// reads or the literal written in the chain itself.
        /// </summary>
        public static Grupo GerarEmail()
        {
            // The factory is a local variable that is never stored, so each call starts its own
            // chain instead of adding settings to a builder kept between calls.
            var grupo = new GrupoConfiguracaoFactory();

            // Each Setar call returns the builder, which is what lets the calls be chained. Build
            // ends the chain, and its value is what the method returns.
            return grupo
                .SetarSenhaEmail(ConfiguracaoPadrao.SenhaEmail)
                .SetarPortaEmail(ConfiguracaoPadrao.PortaEmail)
                .SetarServidorSmtp(ConfiguracaoPadrao.ServidorSMTP)
                .SetarUsaSsl(ConfiguracaoPadrao.UsarSsl)
                .SetarEnviarCopiaRemetente(ConfiguracaoPadrao.EnviarCopiaDeDocumentoParaRemetente)
                .SetarEnviarEmailAutomaticamente(ConfiguracaoPadrao.EnviarDocumentoPorEmailAutomaticamente)
                .SetarIgnorarCertificadoInvalido(ConfiguracaoPadrao.IgnorarCertificadoInvalidoDoDestinario)
                .SetarTipoAmbienteConsultaServicoCredito(ConfiguracaoPadrao.Homologacao)
                .SetarLoginConsultaServicoCredito("")
                .SetarSenhaConsultaServicoCredito("")
                .SetarIdentificadorClienteConsultaServicoCredito("")
                .SetarMensagemWhatsApp("Olá {TITULAR}! Recebemos seu pagamento.")
                .SetarSerasaScore(false)
                .SetarAnotacaoCompleta(ConfiguracaoPadrao.AnotacaoCompleta)
                .SetarTipoConsultaServicoCredito(ConfiguracaoPadrao.SpcBrasil)
                .SetarEnviarInformacoesFinanceiras(ConfiguracaoPadrao.EnviarInformacoesFinanceiras)
                .SetarConsiderarParcelasVencidasNosUltimosXDias(0)
                .SetarConsiderarParcelasQueVencemEmXDias(0)
                .SetarEnviarInformacoesVacinacoesAnimais(ConfiguracaoPadrao.EnviarInformacoesVacinacoesAnimais)
                .SetarConsiderarVacinacoesAgendadasENaoAplicadasEmXDias(0)
                .SetarEnviarInformacoesConsultasAnimais(ConfiguracaoPadrao.EnviarInformacoesConsultasAnimais)
                .SetarConsiderarConsultasAgendadasEmXDias(0)
                .SetarEnviarInformacoesCashback(ConfiguracaoPadrao.EnviarInformacoesCashback)
                .SetarAvisarCashbackCreditado(ConfiguracaoPadrao.AvisarCashbackCreditado)
                .SetarAvisarCashbackAVencerEmXDias(ConfiguracaoPadrao.AvisarCashbackAVencerEmXDias)
                .SetarDiasSemMovimentoCashback(ConfiguracaoPadrao.DiasSemMovimentoCashback)
                .SetarValorMinimoCashbackParaAviso(ConfiguracaoPadrao.ValorMinimoCashbackParaAviso)
                .SetarModeloMensagemCashbackCreditado(ConfiguracaoPadrao.ModeloMensagemCashbackCreditado)
                .SetarModeloMensagemCashbackAVencer(ConfiguracaoPadrao.ModeloMensagemCashbackAVencer)
                .SetarModeloMensagemCashbackSaldoParado(ConfiguracaoPadrao.ModeloMensagemCashbackSaldoParado)
                .SetarHorarioEnvioAutomaticoWhatsApp(ConfiguracaoPadrao.HorarioEnvioAutomaticoWhatsApp)
                .SetarRelatoriosGeracaoAutomatica(ConfiguracaoPadrao.RelatoriosGeracaoAutomatica)
                .SetarDiaGeracaoAutomatica(ConfiguracaoPadrao.DiaGeracaoAutomatica)
                .SetarEnviarRelatoriosParaPortalContador(ConfiguracaoPadrao.EnviarRelatoriosParaPortalContador)
                .SetarArquivosFiscaisGeracaoAutomatica(ConfiguracaoPadrao.ArquivosFiscaisGeracaoAutomatica)
                .SetarDiaGeracaoArquivosFiscais(ConfiguracaoPadrao.DiaGeracaoArquivoFiscal)
                .SetarEnviarArquivosFiscaisParaPortalContador(ConfiguracaoPadrao.EnviarArquivosFiscaisParaPortalContador)
                .SetarIntervaloRegeneracaoBalancaMinutos(ConfiguracaoPadrao.IntervaloRegeneracaoBalancaMinutos)
                .SetarIntervaloRegeneracaoTerminalConsultaMinutos(ConfiguracaoPadrao.IntervaloRegeneracaoTerminalConsultaMinutos)
                .SetarIntervaloRegeneracaoEtiquetasMinutos(ConfiguracaoPadrao.IntervaloRegeneracaoEtiquetasMinutos)
                .SetarModeloEmailRecibo(ConfiguracaoPadrao.ModeloEmailRecibo)
                .SetarModeloEmailBoleto(ConfiguracaoPadrao.ModeloEmailBoleto)
                .SetarPlanoContaEntradaPadrao("")
                .SetarCentroCustoEntradaPadrao("")
                .SetarPlanoContaSaidaPadrao("")
                .SetarCentroCustoSaidaPadrao("")
                .SetarPercentualJuro(ConfiguracaoPadrao.PercentualJuro)
                .SetarPercentualMulta(ConfiguracaoPadrao.PercentualMulta)
                .SetarDiasCarenciaJuroMulta(ConfiguracaoPadrao.DiasCarenciaJuroMulta)
                .SetarTipoCalculoJuro(ConfiguracaoPadrao.TipoCalculoJuro)
                .SetarModeloEmailCobrancaInadimplente(ConfiguracaoPadrao.ModeloEmailCobrancaInadimplente)
                .SetarModeloEmailCobrancaAdimplente(ConfiguracaoPadrao.ModeloEmailCobrancaAdimplente)
                .SetarPlanoContaOrigemTransferencia("")
                .SetarCentroCustoOrigemTransferencia("")
                .SetarPlanoContaDestinoTransferencia("")
                .SetarCentroCustoDestinoTransferencia("")
                .SetarImprimirRecibo40Colunas(ConfiguracaoPadrao.ImprimirRecibo40Colunas)
                .SetarImprimirUmReciboPorDocumentoQuitado(ConfiguracaoPadrao.ImprimirUmReciboPorDocumentoQuitado)
                .SetarImprimirCarne40Colunas(ConfiguracaoPadrao.ImprimirCarne40Colunas)
                .SetarImprimirSaldoDevedorRecibo(ConfiguracaoPadrao.ImprimirSaldoDevedorRecibo)
                .SetarAnexarBoletoEmailAdimplenteInadimplente(ConfiguracaoPadrao.AnexarBoletoEmailAdimplenteInadimplente)
                .SetarEvitarVencimentosEmFinaisDeSemanaAoGerarParcelamento(ConfiguracaoPadrao.EvitarVencimentoEmFinaisDeSemana)
                .SetarOpcaoSituacaoPadrao(ConfiguracaoPadrao.OpcaoSituacaoPadrao)
                .SetarUtilizarDataQuitacaoAoEstornar(ConfiguracaoPadrao.UtilizarDataQuitacaoAoEstornar)
                .SetarSequenciaContrato("01/2024")
                .SetarAdicionarObservacaoContratoNfse(ConfiguracaoPadrao.AdicionarObservacaoContratoNfse)
                .SetarModeloMensagemRecibo(ConfiguracaoPadrao.ModeloMensagemRecibo)
                .SetarModeloMensagemBoleto(ConfiguracaoPadrao.ModeloMensagemBoleto)
                .Build();
        }

        /// <summary>
        /// The default interest calculation type is the EnumTipoCalculoJuro_Iguais member. It is
        /// applied next to the PercentualJuro, PercentualMulta and DiasCarenciaJuroMulta defaults.
        /// </summary>
        public static TipoCalculoJuroEnum TipoCalculoJuro
        {
            get { return TipoCalculoJuroEnum.EnumTipoCalculoJuro_Iguais; }
        }

        /// <summary>
        /// Many settings here are int codes, 1 or 2, rather than bools, and the setters receive the
        /// int exactly as given. SetarSerasaScore is the exception, since the chain passes it the
        /// bool false. This class does not define what each code means.
        /// </summary>
        public static int EvitarVencimentoEmFinaisDeSemana
        {
            get { return 2; }
        }

        public static int OpcaoSituacaoPadrao
        {
            get { return 1; }
        }

        public static int UtilizarDataQuitacaoAoEstornar
        {
            get { return 1; }
        }

        /// <summary>
        /// AvisarCashbackCreditado and AvisarCashbackAVencerEmXDias both return 2, and each is
        /// passed to its own setter.
        /// </summary>
        public static int AvisarCashbackCreditado { get { return 2; } }
        public static int AvisarCashbackAVencerEmXDias { get { return 2; } }
        /// <summary>
        /// This count is the string "1", not an int, so SetarDiasSemMovimentoCashback must accept a
        /// string. Changing the property to an int would break that call.
        /// </summary>
        public static string DiasSemMovimentoCashback { get { return "1"; } }
        /// <summary>
        /// The m suffix makes 0.10 a decimal literal, so the minimum cashback value for a notice is
        /// held as exactly ten hundredths, with no binary floating-point rounding.
        /// </summary>
        public static decimal ValorMinimoCashbackParaAviso { get { return 0.10m; } }
        /// <summary>
        /// The templates keep placeholders such as {TITULAR} and {PRODUTOS_COMPRA} in braces as
        /// plain text. Nothing in this class fills them in, so they reach the setters unchanged.
        /// </summary>
        public static string ModeloMensagemCashbackCreditado
        {
            get { return "Olá {TITULAR}! Foi creditado na sua conta {VALOR_CASH_BACK_CREDITADO} referente a compra {PRODUTOS_COMPRA}."; }
        }
        public static string ModeloMensagemCashbackAVencer
        {
            get { return "Olá {TITULAR}! Você possui {VALOR_CASH_BACK_A_VENCER} para vencer em {DIAS_PARA_VENCER}."; }
        }
        /// <summary>
        /// This template reuses the {VALOR_CASH_BACK_A_VENCER} placeholder from the template above
        /// and adds {DATA_QUE_CASH_BACK_VENCE}.
        /// </summary>
        public static string ModeloMensagemCashbackSaldoParado
        {
            get { return "Olá {TITULAR}! Você possui {VALOR_CASH_BACK_A_VENCER} no seu Cash Back que vence {DATA_QUE_CASH_BACK_VENCE}."; }
        }

        /// <summary>
        /// Returns the code 2 for adding the contract note to the NFS-e. It is applied near the end
        /// of the chain, after the contract sequence literal.
        /// </summary>
        public static int AdicionarObservacaoContratoNfse { get { return 2; } }

        /// <summary>
        /// All three regeneration intervals are 30 minutes, but each is a separate property with
        /// its own setter, so changing one leaves the others as they are.
        /// </summary>
        public static int IntervaloRegeneracaoBalancaMinutos { get { return 30; } }
        public static int IntervaloRegeneracaoTerminalConsultaMinutos { get { return 30; } }
        public static int IntervaloRegeneracaoEtiquetasMinutos { get { return 30; } }
        /// <summary>
        /// Report generation and fiscal file generation use parallel properties that all return 1.
        /// DiaGeracaoAutomatica and DiaGeracaoArquivoFiscal are kept apart so the two days can
        /// differ.
        /// </summary>
        public static int RelatoriosGeracaoAutomatica { get { return 1; } }
        public static int DiaGeracaoAutomatica { get { return 1; } }
        public static int EnviarRelatoriosParaPortalContador { get { return 1; } }
        public static int ArquivosFiscaisGeracaoAutomatica { get { return 1; } }
        public static int DiaGeracaoArquivoFiscal { get { return 1; } }
        public static int EnviarArquivosFiscaisParaPortalContador { get { return 1; } }
        /// <summary>
        /// The printing defaults mix codes. ImprimirRecibo40Colunas and
        /// ImprimirUmReciboPorDocumentoQuitado return 1, while ImprimirCarne40Colunas,
        /// ImprimirSaldoDevedorRecibo and AnexarBoletoEmailAdimplenteInadimplente return 2.
        /// </summary>
        public static int ImprimirRecibo40Colunas { get { return 1; } }
        public static int ImprimirUmReciboPorDocumentoQuitado { get { return 1; } }
        public static int ImprimirCarne40Colunas { get { return 2; } }
        public static int ImprimirSaldoDevedorRecibo { get { return 2; } }
        public static int AnexarBoletoEmailAdimplenteInadimplente { get { return 2; } }

        /// <summary>
        /// Holds two times, "12:00" and "20:00", in one comma-separated string that goes unchanged
        /// to SetarHorarioEnvioAutomaticoWhatsApp. No splitting or time parsing happens here, so a
        /// badly formed entry would not be caught in this class.
        /// </summary>
        public static string HorarioEnvioAutomaticoWhatsApp { get { return "12:00,20:00"; } }
    }
}
