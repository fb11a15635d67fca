using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Precos;
using MelriRa.Infrastructure.Crosscutting;

namespace TalriBex.Framework.Projections.ProdutosEServicos
{
    public static partial class PrecoProjection
    {
        /// <summary>
        /// A sale or cost price of the target (T) with the converted value.
        /// </summary>
        private static IPrecoBase MorfarBase<T>(Models.Cadastros.ProdutosEServicosEmpresa.Objects.PrecoBase precoBase) where T : PrecoBase
            => FluentFactory<PrecoBaseFactory>.Init()
                .SetarValor(precoBase.Valor)
                .Criar<T>();
    }
}
