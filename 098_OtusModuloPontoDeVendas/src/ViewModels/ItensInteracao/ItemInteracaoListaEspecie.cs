/*
 * Interaction item wrapping a list of Especie entries. Limpar calls the list's own Limpar, so
 * Valor keeps the same instance.
 */
using MelriRa.Infrastructure.Crosscutting.Mvvm;

namespace Otus.Modulo.PontoDeVendas.ViewModels.ItensInteracao
{ 
    public class ItemInteracaoListaEspecie : ItemInteracaoBase<ItemInteracaoListaEspecie, Lista<Especie>>
    {
        public ItemInteracaoListaEspecie()
        {
        }

        public ItemInteracaoListaEspecie(string descricao, Lista<Especie> valor)
            : base(descricao, valor)
        {
        }

        public override void Limpar() => Valor.Limpar();
    }
}
