/*
 * Describes a document referenced by a movimentação, by access key or through linked Nfp and
 * referenced-document records, and decides whether a reference is acceptable. The check reads only
 * the instance's TipoMovimentacaoReferenciada; the key it tests is the chaveAcesso argument, not
 * ChaveDeAcesso.
 */
using static TalriBex.ServiceG5.Types.TipoMovimentacaoReferenciada;

namespace TalriBex.ServiceG5.Objects.Movimentacoes
{
    public class MovimentacaoReferenciada
    {
        public int Id { get; set; }
        public Types.TipoMovimentacaoReferenciada TipoMovimentacaoReferenciada { get; set; }
        public string ChaveDeAcesso { get; set; }
        public MovimentacaoNfp MovimentacaoNfp { get; set; }
        public int MovimentacaoNfpId { get; set; }
        public MovimentacaoDocumentoRef MovimentacaoDocumentoReferenciado { get; set; }
        public int MovDocumentoReferenciadoId { get; set; }
        public int MovimentacaoId { get; set; }

        public bool ValidarMovimentacaoReferenciada(int idMovimentacao, 
            string origemMovimentacao, string chaveAcesso)
        {
            // A zero id fails before the type is looked at.
            if (idMovimentacao == 0)
            {
                return false;
            }
            // Cupom fiscal and Nfp references pass without a key; Outros passes for every origin
            // but NotaFiscalCompra, a null origin included.
            if (TipoMovimentacaoReferenciada == CupomFiscalReferenciado
                || TipoMovimentacaoReferenciada == NfpReferenciada
                || (TipoMovimentacaoReferenciada == Outros && 
                    origemMovimentacao != "NotaFiscalCompra"))
            {
                return true;
            }

            // Other cases need one of four origin strings, matched case-sensitively, and a
            // non-empty chaveAcesso: Outros from NotaFiscalCompra with key "" gives false, with
            // any key true.
            return (origemMovimentacao == "NotaFiscalEletronicaEntrada" || 
                    origemMovimentacao == "NotaFiscalEletronicaSaida" ||
                    origemMovimentacao == "NotaFiscalConsumidorEletronica" || 
                    origemMovimentacao == "NotaFiscalCompra") 
                    && !string.IsNullOrEmpty(chaveAcesso);
        }
    }

}
