/*
 * Settlement codes with explicit values, so a code parsed from a file can be cast straight to a
 * member.
 */
namespace MelriRa.Infrastructure.Crosscutting.Boleto.Boleto.CodigoLiquidacao
{
    public enum EnumCodigoLiquidacaoItau
    {
        CaixaEletronicoBancoItau = 01,

        PagamentoCartorioAutomatizado = 02,

        /// <summary>
        /// No member has the value 3. A cast from 3 yields an unnamed value, which Enum.IsDefined
        /// reports as false.
        /// </summary>
        BancosCorrespondentes = 04,

        ItauBankFone = 05,

        ItauBankLine = 06,
        
        ObRecebimentoOffline = 7,
        
        ObPeloCodigoBarras = 8,
        
        ObPelaLinhaDigitavel = 9,

        ObPeloAutoAtendimento = 10,

        ObRecebimentoCasaLoterica = 11,

        ComChequeOutroBanco = 12,

        Sispag = 13,
        
        DebitoContaCorrente = 14,
        
        CapturadoOffline = 15,

        PagamentoCartorioProtestoComCheque = 16,

        PagamentoAgendadoViaBankLine = 17
    }
}
