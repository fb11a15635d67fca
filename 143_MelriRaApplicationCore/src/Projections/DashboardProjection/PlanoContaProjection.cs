/*
 * Maps a PlanoConta to its DigiWeb payload. It resolves the parent account by code within the
 * supplied list and tags the payload with the Matriz emitente's DigiWeb code.
 */
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Juridicas.Emitentes;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PlanosConta;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Service.DigiWeb.Classes;
using System.Collections.Generic;
using System.Linq;

namespace MelriRa.Application.Core.Projections.DashboardProjection
{
    public static class PlanoContaProjection
    {
        public static PlanoContaDigiWeb Morfar(this PlanoConta planoConta, IEnumerable<PlanoConta> planosConta, IEnumerable<Emitente> empresas)
        {
            Emitente matriz = empresas.FirstOrDefault(empresa => empresa is Matriz);

            return PlanoContaDigiWeb.Criar()
                .ComCodigo(planoConta.CodigoUnico)
                .ComDescricao(planoConta.Descricao.CopiarTexto(100))
                .ComParentId(!string.IsNullOrEmpty(planoConta.CodigoUnicoAntecessor) ? planosConta.FirstOrDefault(x => x.CodigoUnico == planoConta.CodigoUnicoAntecessor).Id.ToStringEmptyWhenDefault() : null)
                .ComExternalCode(planoConta.Id.ToStringEmptyWhenDefault())
                .ComAtivo(planoConta.Ativo)
                .ComEmpresaId(matriz.DigiWebExternalCode);
        }
    }
}
