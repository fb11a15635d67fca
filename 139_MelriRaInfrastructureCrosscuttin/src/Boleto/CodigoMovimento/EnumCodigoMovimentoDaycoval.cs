/*
 * Movement codes with explicit integers for casting from parsed numbers. The sequence has gaps,
 * for example 4, 7 and 11, so Enum.IsDefined is needed to tell a known code from an unknown one.
 */
namespace MelriRa.Infrastructure.Crosscutting.Boleto.Boleto.CodigoMovimento
{
    public enum EnumCodigoMovimentoDaycoval
    {
        EntradaConfirmadaNaCip = 01,

        EntradaConfirmada = 02,

        EntradaRejeitada = 03,

        CampoLivreAlterado = 05,

        LiquidacaoNormal = 06,

        LiquidacaoEmCartorio = 08,

        BaixaAutomatica = 09,

        BaixaPorTerSidoLoquidado = 10,

        ConfirmaAbatimento = 12,

        AbatimentoCancelado = 13,

        VencimentoAlterado = 14,

        BaixaRejeitada = 15,

        InstrucaoRejeitada = 16,

        ConfirmacaoRecebimentoOrdemProtesto = 19,

        ConfirmacaoRecebimentoOrdemSustacao = 20,

        SeuNumeroAlterado = 22,

        TituloEnviadoCartorio = 23,

        ConfirmacaoRecebimentoOrdemNaoProtestar = 24,

        DebitoTarifas = 28,

        TarifasEntradaDebitadaNaLiquidacao = 40,

        BaixadoPorTerSidoProtestado = 43,

        /// <summary>
        /// The values jump from 43 to 96, and the last four members run contiguously from 96 to 99.
        /// </summary>
        TarifaSobreInstrucoes = 96,

        TarifaSobreBaixas = 97,

        TarifaSobreEntradas = 98,
        
        TarifaSobreInstrucaoProtestoSustacao = 99
    }
}
