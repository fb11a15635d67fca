/*
 * Maps RelacaoEspecieConta between aggregate and DTO. Each relation carries a
 * CodigoEspeciePagamento together with a Conta, a PlanoConta, a CentroCusto and an
 * AdministradoraCartao person. ProjectedAsDto projects each of these through its own projection
 * and lets EntityProjection fill the base fields. Morfar rebuilds each one with its own Morfar and
 * hands them to RelacaoEspecieContaFactory. A null aggregate becomes RelacaoEspecieContaDtoNull,
 * and that type maps back to null.
 */
using MelriRa.Application.Core.Projections.CadastrosProjection.Pessoas;
using MelriRa.Application.Core.Projections.FinanceirosProjection;
using MelriRa.Application.Core.Projections.FinanceirosProjection.Contas;
using MelriRa.Application.Main.Dto.Cadastros.RelacoesEspecieConta;
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.RelacoesEspecieConta;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Helper;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;

namespace MelriRa.Application.Core.Projections.CadastrosProjection.RelacoesEspecieConta
{
    public static class RelacaoEspecieContaProjection
    {
        [ExcludeFromCodeCoverage]
        public static RelacaoEspecieContaDto ProjectedAsDto(this Domain.Main.Aggregates.CadastrosAgg.RelacoesEspecieConta.RelacaoEspecieConta relacaoEspecieConta)
        {
            if (HelperObject.IsNull(relacaoEspecieConta))
                return new RelacaoEspecieContaDtoNull();

            // AdministradoraCartao is taken from the aggregate's GetPessoa() and projected by
            // PessoaProjection. All nested DTOs are built before EntityProjection adds the base
            // fields to the same instance.
            return HelperObject.IsNull(relacaoEspecieConta)
                    ? (RelacaoEspecieContaDto)new RelacaoEspecieContaDtoNull()
                    : EntityProjection.ProjectedAsDto(
                        new RelacaoEspecieContaDto
                        {
                            CodigoEspeciePagamento = relacaoEspecieConta.CodigoEspeciePagamento,
                            Conta = ContaProjection.ProjectedAsDto(relacaoEspecieConta.Conta),
                            PlanoConta = PlanoContaProjection.ProjectedAsDto(relacaoEspecieConta.PlanoConta),
                            CentroCusto = CentroCustoProjection.ProjectedAsDto(relacaoEspecieConta.CentroCusto),
                            AdministradoraCartao = PessoaProjection.ProjectedAsDto(relacaoEspecieConta.GetPessoa())
                        }, relacaoEspecieConta);
        }

        [ExcludeFromCodeCoverage]
        public static Domain.Main.Aggregates.CadastrosAgg.RelacoesEspecieConta.RelacaoEspecieConta Morfar(this RelacaoEspecieContaDto relacaoEspecieContaDto, Application.Main.Dto.Cadastros.Pessoas.PessoaDto empresaReferencia)
        {
            if (!relacaoEspecieContaDto.Is<RelacaoEspecieContaDtoNull>())
            {
                // empresaReferencia must be non-null, because its Id is read directly. Only
                // AdministradoraCartao uses ?., so a null administrator reaches SetarPessoa as
                // null without Morfar(false) being called. Conta, CentroCusto and PlanoConta
                // always have Morfar invoked on them.
                return
                    FluentFactory<RelacaoEspecieContaFactory>
                        .Init()
                            .SetarEmpresaReferencia(empresaReferencia.Id.TryParseReferencia())
                            .SetarCodigoEspeciePagamento(relacaoEspecieContaDto.CodigoEspeciePagamento)
                            .SetarDescricaoEspeciePagamento(relacaoEspecieContaDto.DescricaoEspeciePagamento)
                            .SetarConta(relacaoEspecieContaDto.Conta.Morfar())
                            .SetarCentroCusto(relacaoEspecieContaDto.CentroCusto.Morfar())
                            .SetarPlanoConta(relacaoEspecieContaDto.PlanoConta.Morfar())
                            .SetarPessoa(relacaoEspecieContaDto.AdministradoraCartao?.Morfar(false))
                            .SetarAtivo(relacaoEspecieContaDto.Ativo)
                            .SetarVersao(relacaoEspecieContaDto.Versao)
                            .SetarId(relacaoEspecieContaDto.Id)
                        .Criar();
            }
            return null;
        }

        [ExcludeFromCodeCoverage]
        public static IEnumerable<RelacaoEspecieContaDto> ProjectedAsCollectionDto(this IEnumerable<Domain.Main.Aggregates.CadastrosAgg.RelacoesEspecieConta.RelacaoEspecieConta> relacoesEspecieConta)
        {
            var relacoesEspecieContaLista = relacoesEspecieConta.ToListEmptyWhenNull();
            // Select is deferred. A null or empty input yields an empty List typed as
            // RelacaoEspecieContaDtoNull.
            return
                relacoesEspecieContaLista.Any() ? relacoesEspecieContaLista.Select(ProjectedAsDto)
                                                : new List<RelacaoEspecieContaDtoNull>();
        }
    }
}
