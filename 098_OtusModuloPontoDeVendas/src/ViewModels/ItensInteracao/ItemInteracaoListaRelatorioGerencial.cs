/*
 * Interaction item wrapping a list of RelatorioGerencial entries. Limpar empties that same list in
 * place, so Valor keeps its instance.
 */
using MelriRa.Infrastructure.Crosscutting.Mvvm;

namespace Otus.Modulo.PontoDeVendas.ViewModels.ItensInteracao
{ 
    public class ItemInteracaoListaRelatorioGerencial : ItemInteracaoBase<ItemInteracaoListaRelatorioGerencial, Lista<RelatorioGerencial>>
    {
        public ItemInteracaoListaRelatorioGerencial()
        {
        }

        public ItemInteracaoListaRelatorioGerencial(string descricao, Lista<RelatorioGerencial> valor)
            : base(descricao, valor)
        {
        }

        public override void Limpar() => Valor.Limpar();
    }
}
