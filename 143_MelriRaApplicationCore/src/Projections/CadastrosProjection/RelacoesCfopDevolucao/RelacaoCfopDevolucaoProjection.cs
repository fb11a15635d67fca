/*
 * Maps a RelacaoCfopDevolucao between its aggregate and DTO forms, where each side holds an origin
 * and a destination fiscal operation. ProjectedAsDto projects both operations through
 * OperacaoFiscalProjection and lets EntityProjection fill the base fields. Morfar rebuilds the
 * aggregate through RelacaoCfopDevolucaoFactory, parsing the company reference from the PessoaDto
 * the caller supplies. A null aggregate and a RelacaoCfopDevolucaoDtoNull each map to the other
 * side's null form.
 */
using MelriRa.Application.Main.Dto.Cadastros.RelacoesCfopDevolucao;
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.RelacoesCfopDevolucao;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Helper;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;

namespace MelriRa.Application.Core.Projections.CadastrosProjection.RelacoesCfopDevolucao
{
    public static class RelacaoCfopDevolucaoProjection
    {
        [ExcludeFromCodeCoverage]
        public static RelacaoCfopDevolucaoDto ProjectedAsDto(this Domain.Main.Aggregates.CadastrosAgg.RelacoesCfopDevolucao.RelacaoCfopDevolucao relacaoCfopDevolucao)
        {
            if (HelperObject.IsNull(relacaoCfopDevolucao))
                return new RelacaoCfopDevolucaoDtoNull();

            // The DTO is created with both operations already set and is then passed to
            // EntityProjection together with the aggregate. The cast gives the two ternary
            // branches a common type.
            return HelperObject.IsNull(relacaoCfopDevolucao)
                    ? (RelacaoCfopDevolucaoDto)new RelacaoCfopDevolucaoDtoNull()
                    : EntityProjection.ProjectedAsDto(
                        new RelacaoCfopDevolucaoDto
                        {
                            OperacaoFiscalOrigem = OperacaoFiscalProjection.ProjectedAsDto(relacaoCfopDevolucao.OperacaoFiscalOrigem),
                            OperacaoFiscalDestino = OperacaoFiscalProjection.ProjectedAsDto(relacaoCfopDevolucao.OperacaoFiscalDestino)
                        }, relacaoCfopDevolucao);
        }

        [ExcludeFromCodeCoverage]
        public static Domain.Main.Aggregates.CadastrosAgg.RelacoesCfopDevolucao.RelacaoCfopDevolucao Morfar(this RelacaoCfopDevolucaoDto relacaoCfopDevolucaoDto, Application.Main.Dto.Cadastros.Pessoas.PessoaDto empresaReferencia)
        {
            if (!relacaoCfopDevolucaoDto.Is<RelacaoCfopDevolucaoDtoNull>())
            {
                // empresaReferencia must not be null, because its Id is read directly before
                // TryParseReferencia runs.
                return
                    FluentFactory<RelacaoCfopDevolucaoFactory>
                        .Init()
                            .SetarEmpresaReferencia(empresaReferencia.Id.TryParseReferencia())
                            .SetarOperacaoFiscalOrigem(relacaoCfopDevolucaoDto.OperacaoFiscalOrigem.Morfar())
                            .SetarOperacaoFiscalDestino(relacaoCfopDevolucaoDto.OperacaoFiscalDestino.Morfar())
                            .SetarAtivo(relacaoCfopDevolucaoDto.Ativo)
                            .SetarVersao(relacaoCfopDevolucaoDto.Versao)
                            .SetarId(relacaoCfopDevolucaoDto.Id)
                        .Criar();
            }
            return null;
        }

        [ExcludeFromCodeCoverage]
        public static IEnumerable<RelacaoCfopDevolucaoDto> ProjectedAsCollectionDto(this IEnumerable<Domain.Main.Aggregates.CadastrosAgg.RelacoesCfopDevolucao.RelacaoCfopDevolucao> relacoesCfopDevolucao)
        {
            var relacoesCfopDevolucaoLista = relacoesCfopDevolucao.ToListEmptyWhenNull();
            // The projection is deferred until the result is enumerated. A null or empty input
            // yields an empty List typed as the null-object subtype.
            return
                relacoesCfopDevolucaoLista.Any() ? relacoesCfopDevolucaoLista.Select(ProjectedAsDto)
                                                 : new List<RelacaoCfopDevolucaoDtoNull>();
        }
    }
}
