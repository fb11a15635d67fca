/*
 * Interaction item holding a FormaPagamento, with its own type name. Limpar does nothing, so the
 * value is kept on clear.
 */
namespace Otus.Modulo.PontoDeVendas.ViewModels.ItensInteracao
{ 
    public class ItemInteracaoFormaPagamentoNenhuma : ItemInteracaoBase<ItemInteracaoFormaPagamentoNenhuma, FormaPagamento>
    {
        public ItemInteracaoFormaPagamentoNenhuma()
        {
        }

        public ItemInteracaoFormaPagamentoNenhuma(string descricao, FormaPagamento valor)
            : base(descricao, valor)
        {
        }

        public override void Limpar() { }
    }
}
