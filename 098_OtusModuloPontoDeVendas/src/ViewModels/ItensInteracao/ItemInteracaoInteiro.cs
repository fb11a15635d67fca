/*
 * Integer interaction item. Limpar sets the value back to zero and keeps the description.
 */
namespace Otus.Modulo.PontoDeVendas.ViewModels.ItensInteracao
{ 
    public class ItemInteracaoInteiro : ItemInteracaoBase<ItemInteracaoInteiro, int>
    {
        public ItemInteracaoInteiro()
        {
        }


        public ItemInteracaoInteiro(string descricao, int valor)
            : base(descricao, valor)
        {
        }

        public override void Limpar() => Valor = 0;
    }
}
