/*
 * Maps a price model to the domain Preco, projecting the sale and cost parts through MorfarBase
 * with Venda and Custo as type arguments.
 */
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Precos;
using MelriRa.Infrastructure.Crosscutting;

namespace TalriBex.Framework.Projections.ProdutosEServicos
{
    public static partial class PrecoProjection
    {
        public static Preco Morfar(this Models.Cadastros.ProdutosEServicosEmpresa.Objects.Preco preco)
        {
            return FluentFactory<PrecoFactory>
                .Init()
                .SetarPrecoVenda(MorfarBase<Venda>(preco.PrecoVenda))
                .SetarPrecoCusto(MorfarBase<Custo>(preco.PrecoCusto))
                .Criar();
        }
    }
}
