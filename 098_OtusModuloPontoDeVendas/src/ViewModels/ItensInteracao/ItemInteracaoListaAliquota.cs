/*
 * Interaction item wrapping a list of Aliquota entries. Limpar empties that list in place instead
 * of assigning a new one.
 */
using MelriRa.Infrastructure.Crosscutting.Mvvm;

namespace Otus.Modulo.PontoDeVendas.ViewModels.ItensInteracao
{ 
    public class ItemInteracaoListaAliquota : ItemInteracaoBase<ItemInteracaoListaAliquota, Lista<Aliquota>>
    {
        public ItemInteracaoListaAliquota()
        {
        }

        public ItemInteracaoListaAliquota(string descricao, Lista<Aliquota> valor)
            : base(descricao, valor)
        {
        }

        public override void Limpar() => Valor.Limpar();
    }
}
