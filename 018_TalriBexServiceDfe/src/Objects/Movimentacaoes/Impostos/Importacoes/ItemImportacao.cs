/*
 * Copies an NF-e import-tax group into read-only decimals. The calculation base, customs expenses,
 * import tax and IOF are taken once in the constructor and are never recomputed or validated.
 */
using MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Classes
    .NotaFiscal.GruposNFe.P01;
namespace TalriBex.ServiceDfe.Objects.Movimentacaoes.Impostos.Importacoes
{
    public class ItemImportacao : IItemImportacao
    {
        public ItemImportacao(II ii)
        {
            ValorBaseCalculo = ii.vBC;
            ValorDespesaAduaneira = ii.vDespAdu;
            Valor = ii.vII;
            ValorIof = ii.vIOF;
        }

        public decimal ValorBaseCalculo { get; }
        public decimal ValorDespesaAduaneira { get; }
        public decimal Valor { get; }
        public decimal ValorIof { get; }
    }
}
