/*
 * Maps a numeric origin code to a new OrigemPesquisaMovimentacao subtype. Codes 1 to 14, except
 * 13, each map to a fixed type. Any other code falls back to an all-exits or all-entries option
 * chosen by the saida flag.
 */
using System.Runtime.CompilerServices;
using MelriRa.Infrastructure.Crosscutting.Model.OrigensPesquisaMovimentacao;

namespace MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.OpcoesOrigemPesquisaMovimentacao
{
    public class OrigemPesquisaMovimentacaoFactory
    {
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        public virtual OrigemPesquisaMovimentacao Criar(int codigo, bool saida)
        {
            // saida matters only in the default branch. For example, code 13 with saida true gives
            // TodasSaida, while code 3 ignores saida.
            switch (codigo)
            {
                case 01: return new Dav();
                case 14: return new Orcamento();
                case 02: return new DavOs();
                case 03: return new NotaFiscalEletronicaSaida();
                case 04: return new PreVenda();
                case 05: return new NotaManual();
                case 06: return new CupomFiscal();
                case 07: return new CupomFiscalEletronico();
                case 08: return new NotaFiscalConsumidorEletronica();
                case 09: return new PedidoCompra();
                case 10: return new Compra();
                case 11: return new NotaFiscalEletronicaEntrada();
                case 12: return new NotaFiscalServico();
                // The cast gives both branches of the conditional a common type, so either subtype
                // can be returned.
                default: return saida ? new TodasSaida() as OrigemPesquisaMovimentacao : new TodasEntrada();
            }
        }
    }
}
