/*
 * Plain text interaction item. Limpar sets the value to an empty string, not null.
 */
namespace Otus.Modulo.PontoDeVendas.ViewModels.ItensInteracao
{ 
    public class ItemInteracaoTexto : ItemInteracaoBase<ItemInteracaoTexto, string>
    {
        public ItemInteracaoTexto()
        {
        }

        public ItemInteracaoTexto(string descricao, string valor)
            : base(descricao, valor)
        {
        }

        public override void Limpar() => Valor = string.Empty;
    }
}
