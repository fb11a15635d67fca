/*
 * Interaction item wrapping a list of TotalizadorNaoFiscal entries. Limpar calls the list's own
 * Limpar, so Valor is emptied rather than replaced.
 */
using MelriRa.Infrastructure.Crosscutting.Mvvm;

namespace Otus.Modulo.PontoDeVendas.ViewModels.ItensInteracao
{ 
    public class ItemInteracaoListaTotalizadorNaoFiscal : ItemInteracaoBase<ItemInteracaoListaTotalizadorNaoFiscal, Lista<TotalizadorNaoFiscal>>
    {
        public ItemInteracaoListaTotalizadorNaoFiscal()
        {
        }

        public ItemInteracaoListaTotalizadorNaoFiscal(string descricao, Lista<TotalizadorNaoFiscal> valor)
            : base(descricao, valor)
        {
        }

        public override void Limpar() => Valor.Limpar();
    }
}
