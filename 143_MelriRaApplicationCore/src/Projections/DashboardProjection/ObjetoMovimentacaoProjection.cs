/*
 * Builds the outgoing record for one object attached to a movement. It carries defect and
 * diagnosis text, the object's id and the company's external code. The record always sets Ativo to
 * true and takes its external code from the parent movement.
 */
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Juridicas.Emitentes;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Saidas;
using MelriRa.Infrastructure.Crosscutting.Helper;
using System.Collections.Generic;
using System.Linq;

namespace MelriRa.Application.Core.Projections.DashboardProjection
{
    public static class ObjetoMovimentacaoProjection
    {
        public static ObjetoMovimentacaoDigiWeb Morfar(this ObjetoMovimentacao objeto, Movimentacao movimentacao, IEnumerable<Emitente> empresas)
        {
            // The company is found from the parent movement's EmpresaReferencia, not from the
            // object.
            var empresa = empresas.FirstOrDefault(x => x.Id.Equals(movimentacao.EmpresaReferencia));

            // Null defect or diagnosis text becomes an empty string before CopiarTexto(1000).
            // Every object of the same movement gets the same ExternalCode, the movement's Id.
            return ObjetoMovimentacaoDigiWeb.Criar().Comdefeito(objeto.Defeito.ToStringEmptyWhenNull().CopiarTexto(1000))
                                                    .Comdiagnostico(objeto.Diagnostico.ToStringEmptyWhenNull().CopiarTexto(1000))
                                                    .Comobjeto_id(objeto.Objeto.Id.ToStringEmptyWhenDefault())
                                                    .ComEmpresaId(empresa.DigiWebExternalCode)
                                                    .ComAtivo(true)
                                                    .ComExternalCode(movimentacao.Id.ToStringEmptyWhenDefault());
        }
    }
}
