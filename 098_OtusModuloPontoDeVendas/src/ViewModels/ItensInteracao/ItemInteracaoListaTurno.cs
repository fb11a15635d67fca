/*
 * Interaction item whose value is a list of ItemTurno entries.
 */
using MelriRa.Infrastructure.Crosscutting.Mvvm;

namespace Otus.Modulo.PontoDeVendas.ViewModels.ItensInteracao
{
    public class ItemInteracaoListaTurno : ItemInteracaoBase<ItemInteracaoListaTurno, Lista<ItemTurno>>
    {
        public ItemInteracaoListaTurno()
        {
        }

        public ItemInteracaoListaTurno(string descricao, Lista<ItemTurno> valor) : base(descricao, valor)
        {
        }
        public override void Limpar()
        {
            // Called directly on Valor, so the list must already be assigned when the item is
            // cleared.
            Valor.Limpar();
        }
    }
}
