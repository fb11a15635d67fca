/*
 * Movement codes with explicit integer values for direct casting from parsed numbers. Integers
 * with no member, such as 1, 7, 8, 10, 11, 15, 16, 18, 21, 22 or 29, become unnamed values instead
 * of failing the cast.
 */
namespace MelriRa.Infrastructure.Crosscutting.Boleto.Boleto.CodigoMovimento
{
    public enum EnumCodigoMovimentoCaixaSicob
    {
        EntradaConfirmada = 02,

        EntradaRejeitada = 03,
        
        TransferenciaCarteiraEntrada = 04,
        
        TransferenciaCarteiraBaixa = 05,
        
        Liquidacao = 06,
        
        Baixa = 09,

        ConfirmacaoRecebimentoInstrucaoAbatimento = 12,

        ConfirmacaoRecebimentoInstrucaoCancelamentoAbatimento = 13,

        ConfirmacaoRecebimentoInstrucaoAlteracaoVencimento = 14,

        LiquidacaoAposBaixaLiquidacaoTituloNaoRegistrado = 17,
        
        ConfirmacaoRecebimentoInstrucaoProtesto = 19,

        ConfirmacaoRecebimentoInstrucaoSustacaoProtesto = 20,

        RemessaCartorio = 23,

        RetiradaCartorio = 24,

        ProtestadoBaixado = 25,

        InstrucaoRejeitada = 26,

        ConfirmacaoPedidoAlteracaoOutrosDados = 27,

        DebitoTarifas = 28,

        AlteracaoDadosRejeitada = 30,

        ConfirmacaoEnvioEmailSms = 36,

        EnvioEmailSmsRejeitado = 37,

        /// <summary>
        /// The values jump from 37 to 43, so a code from 38 to 42 maps to no member, and after 45
        /// the values jump to 51.
        /// </summary>
        EstornoProtestoSustacao = 43,

        EstornoBaixaLiquidacao = 44,

        AlteracaoDados = 45,

        TituloDdaReconhecidoPeloSacado = 51,

        TituloDdaNaoReconhecidoPeloSacado = 52,

        TituloDdaRecusadoPelaCip = 53
    }
}
