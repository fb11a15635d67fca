/*
 * Maps a TributacaoIPI, which holds four IPI settings (IpiEntrada, IpiSaida, IpiRemessaEntrada and
 * IpiRemessaSaida), to its DTO and back. Each of the four parts is converted by the IPI
 * projection's ProjectedAsDto, and Morfar flattens them again into one fluent TributacaoIPIFactory
 * chain together with Id, Ativo and Versao. A null entity becomes TributacaoIpiDtoNull, and that
 * marker becomes null on the way back.
 */
using MelriRa.Application.Main.Dto.Cadastros.TributacoesFederal.IsPI;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesFederal.IPI;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Helper;
using System.Collections.Generic;
using System.Linq;

namespace MelriRa.Application.Core.Projections.CadastrosProjection.TributacoesFederal.IsPI
{
    public static class TributacaoIPIProjection
    {
        public static TributacaoIpiDto ProjectedAsDto(this TributacaoIPI tributacaoIPI)
        {
            // The filled DTO is passed with the source entity to EntityProjection.ProjectedAsDto
            // and the result is cast back to TributacaoIpiDto; a null entity skips all of this and
            // yields TributacaoIpiDtoNull.
            return !HelperObject.IsNull(tributacaoIPI) ? (TributacaoIpiDto)EntityProjection.ProjectedAsDto(new TributacaoIpiDto
            {
                Descricao = HelperString.ToStringEmptyWhenNull(tributacaoIPI.Descricao),
                IPIEntrada = tributacaoIPI.IpiEntrada.ProjectedAsDto(),
                IPISaida = tributacaoIPI.IpiSaida.ProjectedAsDto(),
                IPIRemessaEntrada = tributacaoIPI.IpiRemessaEntrada.ProjectedAsDto(),
                IPIRemessaSaida = tributacaoIPI.IpiRemessaSaida.ProjectedAsDto(),
            }, tributacaoIPI) : new TributacaoIpiDtoNull();
        }

        /// <summary>
        /// An empty input gives an empty List&lt;TributacaoIpiDtoNull&gt;, accepted as
        /// IEnumerable&lt;TributacaoIpiDto&gt; through covariance; otherwise Select is lazy, so
        /// each item is projected only when the result is enumerated.
        /// </summary>
        public static IEnumerable<TributacaoIpiDto> ProjectedAsCollectionDto(this IEnumerable<TributacaoIPI> tributacoesMunicipal)
        {
            var tributacoes = tributacoesMunicipal.ToListEmptyWhenNull();

            return !tributacoes.Any() ? new List<TributacaoIpiDtoNull>() : tributacoes.Select(ProjectedAsDto);
        }

        /// <summary>
        /// Each of the four IPI DTOs, along with its CstIPI and CodigoEnquadramentoIPI, is read
        /// directly, so all must be non-null objects here or a NullReferenceException follows.
        /// </summary>
        public static TributacaoIPI Morfar(this TributacaoIpiDto tributacaoIpiDto)
        {
            return !HelperObject.Is<TributacaoIpiDtoNull>(tributacaoIpiDto) ? FluentFactory<TributacaoIPIFactory>.Init()
                .SetarId(tributacaoIpiDto.Id)
                .SetarAtivo(tributacaoIpiDto.Ativo)
                .SetarVersao(tributacaoIpiDto.Versao)
                .SetarDescricao(tributacaoIpiDto.Descricao)
                .SetarCodigoCSTIPIEntrada(tributacaoIpiDto.IPIEntrada.CstIPI.Codigo)
                .SetarCodigoEnquadramentoIPIEntrada(tributacaoIpiDto.IPIEntrada.CodigoEnquadramentoIPI.Codigo)
                .SetarPercentualBaseCalculoIPIEntrada(tributacaoIpiDto.IPIEntrada.PercentualBaseCalculo)
                .SetarPercentualIPIEntrada(tributacaoIpiDto.IPIEntrada.Percentual)
                .SetarValorUnidadeIPIEntrada(tributacaoIpiDto.IPIEntrada.ValorUnidade)
                .SetarCodigoCSTIPISaida(tributacaoIpiDto.IPISaida.CstIPI.Codigo)
                .SetarCodigoEnquadramentoIPISaida(tributacaoIpiDto.IPISaida.CodigoEnquadramentoIPI.Codigo)
                .SetarPercentualBaseCalculoIPISaida(tributacaoIpiDto.IPISaida.PercentualBaseCalculo)
                .SetarPercentualIPISaida(tributacaoIpiDto.IPISaida.Percentual)
                .SetarValorUnidadeIPISaida(tributacaoIpiDto.IPISaida.ValorUnidade)
                .SetarCodigoCSTIPIRemessaEntrada(tributacaoIpiDto.IPIRemessaEntrada.CstIPI.Codigo)
                .SetarCodigoEnquadramentoIPIRemessaEntrada(tributacaoIpiDto.IPIRemessaEntrada.CodigoEnquadramentoIPI.Codigo)
                .SetarPercentualBaseCalculoIPIRemessaEntrada(tributacaoIpiDto.IPIRemessaEntrada.PercentualBaseCalculo)
                .SetarPercentualIPIRemessaEntrada(tributacaoIpiDto.IPIRemessaEntrada.Percentual)
                .SetarValorUnidadeIPIRemessaEntrada(tributacaoIpiDto.IPIRemessaEntrada.ValorUnidade)
                .SetarCodigoCSTIPIRemessaSaida(tributacaoIpiDto.IPIRemessaSaida.CstIPI.Codigo)
                .SetarCodigoEnquadramentoIPIRemessaSaida(tributacaoIpiDto.IPIRemessaSaida.CodigoEnquadramentoIPI.Codigo)
                .SetarPercentualBaseCalculoIPIRemessaSaida(tributacaoIpiDto.IPIRemessaSaida.PercentualBaseCalculo)
                .SetarPercentualIPIRemessaSaida(tributacaoIpiDto.IPIRemessaSaida.Percentual)
                .SetarValorUnidadeIPIRemessaSaida(tributacaoIpiDto.IPIRemessaSaida.ValorUnidade)
                .Criar(): null;
        }
    }
}
