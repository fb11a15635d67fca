/*
 * Projects state taxation rules to DTOs and rebuilds them from DTOs. It delegates the per-state
 * entries to UFTributacaoProjection and the ECF part to TributacaoEcfProjection. Null entities and
 * empty collections become the matching null-object DTO types, and Morfar turns those back into
 * null. Rebuilding needs the company whose main national address supplies the issuing state's IBGE
 * code.
 */
using System.Collections.Generic;
using System.Linq;
using MelriRa.Application.Main.Dto.Cadastros.TributacoesEstadual;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesEstadual;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesFederal;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Application.Core.Projections.CadastrosProjection.TributacoesEstadual
{
    public static class TributacaoEstadualProjection
    {
        public static TributacaoEstadualDto ProjectedAsDto(this TributacaoEstadual tributacaoEstadual)
        {
            if (HelperObject.IsNull(tributacaoEstadual))
                return new TributacaoEstadualDtoNull();

            // The new DTO and the entity go to EntityProjection, and the result is cast back. That
            // call must return a TributacaoEstadualDto, or the cast throws InvalidCastException.
            // Descricao is set to an empty string when null, and non-printable characters are
            // stripped.
            var dto = (TributacaoEstadualDto)EntityProjection.ProjectedAsDto(new TributacaoEstadualDto()
            {
                Descricao = HelperString.RemoverCaracteresNaoImprimiveis(HelperString.ToStringEmptyWhenNull(tributacaoEstadual.Descricao)),
                UfTributacoes = HelperIEnumerable.ToListEmptyWhenNull(tributacaoEstadual.UfsTributacao.ProjectedAsCollectionDto()),
                UFEmitente = tributacaoEstadual.Uf.ProjectedAsDto(),
                TributacaoEcf = tributacaoEstadual.TributacaoEcf.ProjectedAsDto(),
            }, tributacaoEstadual);

            return dto;
        }

        public static IEnumerable<TributacaoEstadualDto> ProjectedAsCollectionDto(this IEnumerable<TributacaoEstadual> tributacaoEstadual)
        {
            var tributacoes = HelperIEnumerable.ToListEmptyWhenNull(tributacaoEstadual);

            // A null or empty input yields an empty List<TributacaoEstadualDtoNull>. Through
            // IEnumerable covariance, callers can tell this case apart by the runtime type of the
            // sequence.
            if (tributacoes.Any())
                return tributacoes.Select(x => x.ProjectedAsDto());

            return new List<TributacaoEstadualDtoNull>();
        }

        public static TributacaoEstadual Morfar(this TributacaoEstadualDto tributacaoEstadualDto, Pessoa empresa)
        {
            if (HelperObject.Is<TributacaoEstadualDtoNull>(tributacaoEstadualDto))
                return null;

            var tributacaoEstadual = TributacaoEstadualFactory
                .Init()
                .SetarId(tributacaoEstadualDto.Id)
                .SetarAtivo(tributacaoEstadualDto.Ativo)
                .SetarVersao(tributacaoEstadualDto.Versao)
                .SetarDescricao(tributacaoEstadualDto.Descricao)
                .AdicionarUfTributacoes(tributacaoEstadualDto.UfTributacoes.MorfarCollection(empresa.Carteira.EnderecoPrincipalNacional.Municipio.Uf.CodigoIbge))
                .SetarTributacaoEcf(tributacaoEstadualDto.TributacaoEcf.Morfar())
                .Criar();

            return tributacaoEstadual;
        }
    }
}
