/*
 * Sequence counters numbered 1 to 13 without gaps; the last two names, NFe and NFCe, alias 2 and 3
 * rather than adding counters, so a new counter takes 14.
 */
namespace TalriBex.Framework.Models.Enums.Movimentacoes
{
    public enum TipoSequenciaMovimentacao
    {
        SequenciaDav = 1,
        SequenciaNFe = 2,
        SequenciaNFCe = 3,
        SequenciaPedidoCompra = 4,
        SequenciaPreVenda = 5,
        SequenciaLoteNFe = 6,
        SequenciaLoteManifestacaoDestinatario = 7,
        SequenciaLoteCCe = 8,
        SequenciaLoteCancelamentoNFe = 9,
        SequenciaLoteCancelamentoNFCe = 10,
        SequenciaUltimoNsuNfe = 11,
        SequenciaLoteNFCe = 12,
        ControleEntrega = 13,
        NFe = SequenciaNFe,
        NFCe = SequenciaNFCe,
    }
}
