/*
 * String interaction item for an email field. Limpar sets the value to an empty string, not null.
 */
namespace Otus.Modulo.PontoDeVendas.ViewModels.ItensInteracao
{ 
    public class ItemInteracaoEmail : ItemInteracaoBase<ItemInteracaoEmail, string>
    {
        public ItemInteracaoEmail()
        {
        }

        public ItemInteracaoEmail(string descricao, string valor)
            : base(descricao, valor)
        {
        }

        public override void Limpar() => Valor = string.Empty;
    }
}
