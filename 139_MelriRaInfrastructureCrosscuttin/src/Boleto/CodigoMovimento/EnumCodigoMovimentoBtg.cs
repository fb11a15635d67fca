/*
 * Movement codes with explicit integer values, so a numeric code parsed from a return line can be
 * cast straight to a member. The cast never throws: an integer with no member, such as 1, 10, 16,
 * 18, 21, 22, 31 or 32, becomes an unnamed enum value. Code that must reject unknown codes has to
 * check Enum.IsDefined, and a switch over these members needs a default branch.
 */
namespace MelriRa.Infrastructure.Crosscutting.Boleto.Boleto.CodigoMovimento
{
    /// <summary>
    /// Enumerador com os códigos de movimentação para o banco BTG (Rem3)
    /// </summary>
    public enum EnumCodigoMovimentoBtg
    {
        /// <summary>
        /// The leading zero is only formatting, since C# has no octal integer literals: 02 is the
        /// integer 2, and 09 is 9, not an error.
        /// </summary>
        EntradaConfirmada = 02,

        EntradaRejeitada = 03,

        TransferenciaCarteiraEntrada = 04,

        TransferenciaCarteiraBaixa = 05,

        Liquidacao = 06,

        ConfirmacaoDoRecebimentoDaInstrucaoDeDesconto = 07,

        ConfirmacaoDoRecebimentoDoCancelamentoDoDesconto = 08,

        Baixa = 09,

        /// <summary>
        /// The value 10 is skipped, so this member is 11 and the next one is 12.
        /// </summary>
        TitulosCarteiraEmSer = 11,

        ConfirmacaoRecebimentoInstrucaoAbatimento = 12,

        ConfirmacaoRecebimentoInstrucaoCancelamentoAbatimento = 13,

        ConfirmacaoRecebimentoInstrucaoAlteracaoVencimento = 14,

        FrancoDePagamento = 15,

        /// <summary>
        /// The value 16 is skipped, and after this member 18 is skipped too, so the next one is 19.
        /// </summary>
        LiquidacaoAposBaixaOuLiquidacaoTituloNaoRegistrado = 17,

        ConfirmacaoRecebimentoInstrucaoProtesto = 19,

        ConfirmacaoRecebimentoInstrucaoSustacaoProtesto = 20,

        RemessaCartorio = 23,

        RetiradaCartorioManutencaoCarteira = 24,

        ProtestadoBaixado = 25,

        InstrucaoRejeitada = 26,

        ConfirmacaoPedidoAlteracaoOutrosDados = 27,

        DebitoTarifasCustas = 28,

        OcorrenciaDoPagador = 29,

        AlteracaoDadosRejeitada = 30,

        /// <summary>
        /// Values 31 and 32 have no member. From 33 the codes run contiguously up to 60.
        /// </summary>
        ConfirmacaoDaAlteracaoDosDadosDoRateioDeCredito = 33,

        ConfirmacaoDoCancelamentoDosDadosDoRateioDeCredito = 34,

        ConfirmacaoDoDesagendamentoDoDebitoAutomatico = 35,

        ConfirmacaoDeEnvioDeEmailSms = 36,
        
        EnvioDeEmailSmsRejeitado = 37,

        ConfirmacaoDeAlteracaoDoPrazoLimiteDeRecebimento = 38,
        
        ConfirmacaoDeDispensaDePrazoLimiteDeRecebimento = 39,
        
        ConfirmacaoDaAlteracaoDoNúmeroDoTituloDadoPeloBeneficiario = 40,
        
        ConfirmacaoDaAlteracaoDoNúmeroControleDoParticipante = 41,
        
        ConfirmacaoDaAlteracaoDosDadosDoPagador = 42,
        
        ConfirmacaoDaAlteracaoDosDadosDoPagadorAvalista = 43,

        TituloPagoComChequeDevolvido = 44,
        
        TituloPagoComChequeCompensado = 45,

        InstrucaoParaCancelarProtestoConfirmada = 46,

        InstrucaoParaProtestoParaFinsFalimentaresConfirmada = 47,
        
        ConfirmacaoDeInstrucaoDeTransferenciaDeCarteiraModalidadeDeCobranca = 48,
        
        AlteracaoDeContratoDeCobranca = 49,

        TituloPagoComChequePendenteDeLiquidacao = 50,

        TituloDdaReconhecidoPeloSacado = 51,
        
        TituloDdaNaoReconhecidoPeloSacado = 52,

        TituloDdaRecusadoPelaCip = 53,

        ConfirmacaoDaInstrucaoDeBaixaDeTituloNegativadoSemProtesto = 54,
        
        ConfirmacaoDePedidoDeDispensaDeMulta = 55,

        ConfirmacaoDoPedidoDeCobrancaDeMulta = 56,
        
        ConfirmacaoDoPedidoDeAlteracaoDeCobrancaDeJuros = 57,

        ConfirmacaoDoPedidoDeAlteracaoDoValorDataDeDesconto = 58,
        
        ConfirmacaoDoPedidoDeAlteracaoDoBeneficiarioDoTitulo = 59,

        ConfirmacaoDoPedidoDeDispensaDeJurosDeMora = 60
    }
}
