/*
 * Numbers each kind of ticket from 0 to 20, one name per number, with no gaps and no aliases.
 */
namespace MelriRa.Infrastructure.Crosscutting.Enum
{
    /// <summary>
    /// The kind of a ticket.
    /// </summary>
    public enum TipoTicket
    {
        /// <summary>
        /// Desconto is 0, so an unset TipoTicket field defaults to Desconto.
        /// </summary>
        Desconto = 0,
        Gerador = 1,
        Manual = 2,
        Produtos = 3,
        NfeNfceSatManual = 4,
        Brinde = 5,
        TicketGerador = 6,
        ConsultaReceitaFederal = 7,
        NfeNfceSat = 8,
        CONSUMO = 9,
        Normal = 10,
        Referenciado = 11,
        VinculadoPromocao = 12,
        NaoFiscal = 13,
        PromocionalFixo = 14,
        VendaConsumidor = 15,
        TICKET_INVALIDO = 16,
        PromocaoScanntech = 17,
        DescontoVenda = 18,
        PercentualVistaApresentado = 19,
        PeriodoEspecificoItem = 20
    }
}
