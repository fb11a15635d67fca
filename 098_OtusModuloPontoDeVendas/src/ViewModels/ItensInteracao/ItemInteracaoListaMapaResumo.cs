/*
 * Interaction item wrapping a list of ItemMapaResumo entries. Clearing empties that list in place
 * rather than replacing Valor.
 */
using MelriRa.Infrastructure.Crosscutting.Mvvm;

namespace Otus.Modulo.PontoDeVendas.ViewModels.ItensInteracao
{ 
    public class ItemInteracaoListaMapaResumo : ItemInteracaoBase<ItemInteracaoListaMapaResumo, Lista<ItemMapaResumo>>
    {
        public ItemInteracaoListaMapaResumo()
        {
        }

        public ItemInteracaoListaMapaResumo(string descricao, Lista<ItemMapaResumo> valor)
            : base(descricao, valor)
        {
        }

        public override void Limpar() => Valor.Limpar();
    }
}
