/*
 * Interaction item holding a FormaPagamento, with its own type name. Its Limpar is empty, so
 * clearing leaves the value as it was.
 */
namespace Otus.Modulo.PontoDeVendas.ViewModels.ItensInteracao
{ 
    public class ItemInteracaoFormaPagamentoPersonalizada : ItemInteracaoBase<ItemInteracaoFormaPagamentoPersonalizada, FormaPagamento>
    {
        public ItemInteracaoFormaPagamentoPersonalizada()
        {
        }

        public ItemInteracaoFormaPagamentoPersonalizada(string descricao, FormaPagamento valor)
            : base(descricao, valor)
        {
        }

        public override void Limpar() { }
    }
}
