/*
 * Interaction item over a list of MesaConta entries.
 */
using MelriRa.Infrastructure.Crosscutting.Mvvm;

namespace Otus.Modulo.PontoDeVendas.ViewModels.ItensInteracao
{
    public class ItemInteracaoListaMesaConta : ItemInteracaoBase<ItemInteracaoListaMesaConta, Lista<MesaConta>>
    {
        public ItemInteracaoListaMesaConta()
        {
        }

        public ItemInteracaoListaMesaConta(string descricao, Lista<MesaConta> valor) : base(descricao, valor)
        {
        }

        public override void Limpar()
        {
            // The null-conditional call means clearing an item created without a list does nothing
            // instead of throwing.
            Valor?.Limpar();
        }
    }
}
