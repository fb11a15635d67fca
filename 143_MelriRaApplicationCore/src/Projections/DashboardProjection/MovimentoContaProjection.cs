/*
 * Turns one account movement into the outgoing dashboard record through a fluent builder chain.
 * The caller passes lookup lists of cost centers, account plans and companies, and the method only
 * reads them. It matches the movement's codes and company reference against those lists to fill
 * the target ids. Text fields pass through CopiarTexto with a per-field number (100, 255, 150).
 * The amount is cut to two decimals, and the movement's own Id becomes the external code.
 */
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Juridicas.Emitentes;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.CentrosCusto;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.MovimentosConta;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PlanosConta;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Service.DigiWeb.Classes;
using System;
using System.Collections.Generic;
using System.Linq;

namespace MelriRa.Application.Core.Projections.DashboardProjection
{
    public static class MovimentoContaProjection
    {
        public static MovimentoContaDigiWeb Morfar(this MovimentoConta movimento, IEnumerable<CentroCusto> centrosCusto, IEnumerable<PlanoConta> planosConta, IEnumerable<Emitente> empresas)
        {
            // The first company whose Id equals the movement's EmpresaReferencia is used. Its
            // external code becomes EmpresaId at the end of the chain.
            var empresa = empresas.FirstOrDefault(x => x.Id.Equals(movimento.EmpresaReferencia));

            // An unset competence date (default DateTime) is sent as null. The Z in the format
            // string is written out as a literal character. For plan and center, the item whose
            // CodigoUnico equals the movement's code is used. If none matches, the first item in
            // the list is used, and an empty list gives null. For example, with plans coded A and
            // B and a movement coded C, A's Id is sent. Person and payment kind are read only when
            // To gives an IMovimentoContaPessoaEspecie view, so other movements send a null
            // person.
            return MovimentoContaDigiWeb.Criar()
                                        .ComOrigem(movimento.Origem.CopiarTexto(100))
                                        .ComHistorico(movimento.Historico.CopiarTexto(255))
                                        .ComDescricao(movimento.Descricao.CopiarTexto(255))
                                        .ComDocumento(movimento.Documento.CopiarTexto(150))
                                        .ComValor(movimento.CreditoDebito.Valor.TruncarDuasCasasDecimais())
                                        .ComDataHoraCompetencia(movimento.DataHoraCompetencia != default(DateTime) ? movimento.DataHoraCompetencia.ToString("yyyy-MM-ddTHH:mm:ssZ") : null)
                                        .ComContaId(movimento.ContaReferencia.ToStringEmptyWhenDefault())
                                        .ComPlanoContaId(planosConta.FirstOrDefault(planoConta => planoConta.CodigoUnico.Equals(movimento.PlanoContaCodigo))?.Id.ToStringEmptyWhenDefault() ?? planosConta.FirstOrDefault()?.Id.ToStringEmptyWhenDefault())
                                        .ComCentroCustoId(centrosCusto.FirstOrDefault(centroCusto => centroCusto.CodigoUnico.Equals(movimento.CentroCustoCodigo))?.Id.ToStringEmptyWhenDefault() ?? centrosCusto.FirstOrDefault()?.Id.ToStringEmptyWhenDefault())
                                        .ComPessoaId(movimento.To<IMovimentoContaPessoaEspecie>()?.PessoaReferencia.ToStringEmptyWhenDefault())
                                        .ComEspecieId(EspeciePagamentoHelper.ObterPorDescricao(movimento.To<IMovimentoContaPessoaEspecie>()?.Especie)?.Codigo.ToString())
                                        .ComAtivo(movimento.Ativo)
                                        .ComExternalCode(movimento.Id.ToStringEmptyWhenDefault())
                                        .ComEmpresaId(empresa.DigiWebExternalCode);
        }
    }
}
