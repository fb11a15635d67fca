/*
 * Maps a validity-interval model to the domain IntervaloValidade through the fluent factory,
 * copying the validity time and its month value; the Null variant yields null.
 */
using TalriBex.Framework.Helpers;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Produtos.IntervalosValidade;
using MelriRa.Infrastructure.Crosscutting;

namespace TalriBex.Framework.Projections.ProdutosEServicos
{
    public static class IntervaloValidadeProjection
    {
        public static IntervaloValidade Morfar(this Models.Cadastros.ProdutosEServicosEmpresa.Objects.IntervaloValidade intervaloValidade)
        {
            if (!intervaloValidade.Is<Models.Cadastros.ProdutosEServicosEmpresa.Objects.IntervaloValidadeNull>())
            {
                return FluentFactory<IntervaloValidadeFactory>
                    .Init()
                    .SetarTempoValidade(intervaloValidade.TempoValidade)
                    .SetarMes(intervaloValidade.MesValidade)
                    .Criar();
            }

            return null;
        }
    }
}
