/*
 * Kinds of a WhatsApp message. Each has an explicit value from 0 to 10, with no aliases.
 */
namespace MelriRa.Infrastructure.Crosscutting.Enum
{
    /// <summary>
    /// The kind of a WhatsApp message.
    /// </summary>
    public enum TipoMensagemWhatsApp
    {
        /// <summary>
        /// ParcelasFinanceiro is 0, the default of an unassigned field of this type.
        /// </summary>
        ParcelasFinanceiro = 0,
        VacinacaoAnimal = 1,
        ConsultaAnimal = 2,
        Cashback = 3,
        DavOs = 4,
        CompartilharRelatorio = 5,
        MovCaixaPreco = 6,
        CashbackSaldoParado = 7,
        Personalizada = 8,
        Mala = 9,
        ApiOficial = 10
    }
}
