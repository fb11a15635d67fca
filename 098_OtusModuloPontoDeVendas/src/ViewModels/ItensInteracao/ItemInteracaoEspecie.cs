/*
 * Interaction item holding an Especie. Limpar is empty, so clearing the form leaves the current
 * Especie selected.
 */
namespace Otus.Modulo.PontoDeVendas.ViewModels.ItensInteracao
{ 
    public class ItemInteracaoEspecie : ItemInteracaoBase<ItemInteracaoEspecie, Especie>
    {
        public ItemInteracaoEspecie()
        {
        }

        public ItemInteracaoEspecie(string descricao, Especie valor)
            : base(descricao, valor)
        {
        }

        public override void Limpar() { }
    }
}
