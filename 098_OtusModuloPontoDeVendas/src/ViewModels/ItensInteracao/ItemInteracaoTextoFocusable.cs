/*
 * Focusable text interaction item. Limpar sets the value to an empty string and keeps the
 * description.
 */
namespace Otus.Modulo.PontoDeVendas.ViewModels.ItensInteracao
{ 
    public class ItemInteracaoTextoFocusable : ItemInteracaoBase<ItemInteracaoTextoFocusable, string>
    {
        public ItemInteracaoTextoFocusable()
        {
        }

        public ItemInteracaoTextoFocusable(string descricao, string valor)
            : base(descricao, valor)
        {
        }

        public override void Limpar() => Valor = string.Empty;
    }
}
