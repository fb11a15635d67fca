/*
 * Builds a domain Vendedor through ColaboradorFactory, returning null when the source is the
 * VendedorNull object or tipoVendedor is false.
 */
using TalriBex.Framework.Helpers;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Fisicas.Colaboradores;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Enum;

namespace TalriBex.Framework.Projections.Pessoas
{
    public static class VendedorProjection
    {
        public static Vendedor Morfar(this Models.Cadastros.Pessoas.Objects.Vendedor vendedor, bool tipoVendedor)
        {
            // The commission type is mapped by TipoDeComissaoProjection.Morfar. The
            // base-calculation enum is converted by its name through GetNameEnum and StringToEnum,
            // so this relies on the names of the two enums matching.
            return vendedor.Is<Models.Cadastros.Pessoas.Objects.VendedorNull>().IsFalse()
                ? tipoVendedor
                    ? FluentFactory<ColaboradorFactory>
                        .Init()
                        .SetarCodigoInterno(vendedor.CodigoInterno)
                        .SetarPercentualComissao(vendedor.PercentualComissao)
                        .SetarRegiaoAtuacao(vendedor.RegiaoAtuacao)
                        .SetarTipoDeComissao(vendedor.TipoComissao.Morfar())
                        .SetarBaseCalculoComissao(
                            vendedor.TipoBaseCalculoComissao.GetNameEnum().StringToEnum<BaseCalculoComissao>())
                        .Criar<Vendedor>()
                    : null
                : null;
        }
    }
}
