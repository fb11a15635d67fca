/*
 * Interaction item holding a FormaPagamento. Limpar does nothing, so the chosen payment form
 * survives a clear.
 */
namespace Otus.Modulo.PontoDeVendas.ViewModels.ItensInteracao
{ 
    public class ItemInteracaoFormaPagamento : ItemInteracaoBase<ItemInteracaoFormaPagamento, FormaPagamento>
    {
        public ItemInteracaoFormaPagamento()
        {
        }

        public ItemInteracaoFormaPagamento(string descricao, FormaPagamento valor)
            : base(descricao, valor)
        {
        }

        public override void Limpar() { }
    }
}
