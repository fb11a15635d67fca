/*
 * Converts an EspeciePagamento into an EspecieDigiWeb with its description passed to CopiarTexto
 * with limit 100 and its code unchanged.
 */
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.ValueObject.FinanceirosVO.Especies.Pagamentos;

namespace MelriRa.Application.Core.Projections.DashboardProjection
{
    public static class EspecieProjection
    {
        public static EspecieDigiWeb Morfar(this EspeciePagamento especie)
        {
            return EspecieDigiWeb.Criar()
                .Comdescricao(especie.Descricao.CopiarTexto(100))
                .Comcodigo(especie.Codigo);
        }
    }
}
