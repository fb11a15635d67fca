/*
 * Movement origin codes with explicit numbers that are out of declaration order (10, 5, 11, 4,
 * then 12 to 22), so stored values must be matched by number, not by position; 6 to 9 are
 * unassigned.
 */
namespace TalriBex.ServiceRalnora.Types
{
    public enum OrigemMovimentacao
    {
        NotaFiscalEletronicaSaida = 10,
        NotaFiscalEletronicaEntrada = 5,
        NotaFiscalDeVendaConsumidorFinal = 11,
        Compra = 4,
        CtrlFacilItem = 12,
        EcfNfceItem = 13,
        EntradaNfe = 14,
        NotaCompra = 15,
        NotaFiscalCompra = 16,
        NotaFiscalConsumidorEletronica = 17,
        SaidaNFCe = 18,
        SaidaNFe = 19,
        Venda = 20,
        WebPedido = 21,
        WebPedidoTecnico = 22
    }
}
