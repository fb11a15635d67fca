/*
 * Turns an integer code into a prolonged-use flag object with three states.
 */
using MelriRa.Infrastructure.Crosscutting.Model.TiposUsoProlongado;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Produtos.TiposUsoProlongado
{
    public class UsoProlongadoFactory
    {
        public virtual UsoProlongado Criar(int codigo)
        {
            switch (codigo)
            {
                case 1: return new Sim();
                case 2: return new Nao();
                // Any code other than 1 or 2 gives the Nulo object instead of a null reference.
                default: return new Nulo();
            }
        }
    }
}
