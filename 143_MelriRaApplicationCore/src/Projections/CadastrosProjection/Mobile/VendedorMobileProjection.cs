/*
 * Builds a seller's mobile DTO holding only the commission percentage. A null seller, or a
 * To<Colaborador>() result of null, leaves the percentage at 0.
 */
using MelriRa.Application.Main.Dto.Cadastros.Mobile;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Fisicas.Colaboradores;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Application.Core.Projections.CadastrosProjection.Mobile
{
    public static class VendedorMobileProjection
    {
        public static VendedorMobileDto ProjectedAsVendedorMobile(this Vendedor vendedor)
        {
            if (vendedor.IsNull()) return new VendedorMobileDto();

            return new VendedorMobileDto
            {
                PercentualComissao = vendedor.To<Colaborador>()?.PercentualComissao ?? 0,
            };
        }
    }
}
