/*
 * Builds a CentroCustoDigiWeb from a CentroCusto, linking it to its parent through the list of
 * sibling centres and to the company that is a Matriz.
 */
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Juridicas.Emitentes;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.CentrosCusto;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Service.DigiWeb.Classes;
using System.Collections.Generic;
using System.Linq;

namespace MelriRa.Application.Core.Projections.DashboardProjection
{
    public static class CentroCustoProjection
    {
        public static CentroCustoDigiWeb Morfar(this CentroCusto centroCusto, IEnumerable<CentroCusto> centrosCusto,
            IEnumerable<Emitente> empresas)
        {
            // Takes the first Emitente that is a Matriz whatever the cost centre, so every centre
            // mapped against the same list gets the same EmpresaId.
            var empresa = empresas.FirstOrDefault(empresa => empresa is Matriz);

            // ParentId is the Id of the first entry in centrosCusto whose CodigoUnico equals
            // CodigoUnicoAntecessor. For example, antecessor "01" finds the centre coded "01" and
            // sends its Id as text. A null or empty predecessor code gives a null ParentId.
            return CentroCustoDigiWeb.Criar()
                .ComCodigo(centroCusto.CodigoUnico)
                .ComDescricao(centroCusto.Descricao.CopiarTexto(100))
                .ComParentId(!string.IsNullOrEmpty(centroCusto.CodigoUnicoAntecessor)
                    ? centrosCusto.FirstOrDefault(x => x.CodigoUnico == centroCusto.CodigoUnicoAntecessor).Id.ToStringEmptyWhenDefault()
                    : null)
                .ComExternalCode(centroCusto.Id.ToStringEmptyWhenDefault())
                .ComAtivo(centroCusto.Ativo)
                .ComEmpresaId(empresa.DigiWebExternalCode);
        }
    }
}
