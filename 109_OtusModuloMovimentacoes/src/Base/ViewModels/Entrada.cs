/*
 * Referenced movement kind "Entrada", listed by MovimentacaoEntradaListaView.
 */
namespace Otus.Modulo.Movimentacoes.Base.ViewModels
{
    public class Entrada : ItemTipoMovimentacaoReferenciada
    {
        public Entrada() : base("Entrada", "MovimentacaoEntradaListaView")
        {
        }
    }
}
