/*
 * Immutable pair of a movement kind's caption and the name of its list view, both set once in the
 * constructor.
 */
namespace Otus.Modulo.Movimentacoes.Base.ViewModels
{
    public class ItemTipoMovimentacaoReferenciada
    {

        public ItemTipoMovimentacaoReferenciada(string descricao, string listaView)
        {
            Descricao = descricao;
            ListaView = listaView;
        }

        public string Descricao { get; }

        public string ListaView { get; }
    }
}
