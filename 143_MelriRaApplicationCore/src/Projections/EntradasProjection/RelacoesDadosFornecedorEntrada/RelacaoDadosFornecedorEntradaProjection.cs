/*
 * Converts between the supplier-entry relation entity and its DTO, and maps whole collections.
 * ProjectedAsDto first builds the DTO from the nested CFOP and fiscal-operation projections. It
 * then fills the supplier and entry tax-situation fields, using whichever of the CSOSN or CSTICMS
 * conversions matches each value. Morfar goes the other way through a fluent factory, taking only
 * codes from the nested situation and CFOP DTOs. Null handling is symmetric: a null entity becomes
 * the null-object DTO, and that null-object DTO becomes a null entity.
 */
namespace MelriRa.Application.Core.Projections.EntradasProjection.RelacoesDadosFornecedorEntrada
{
    using System.Collections.Generic;
    using System.Linq;
    using Application.Core.Projections.CadastrosProjection;
    using Domain.Main.Aggregates.MovimentacoesAgg.RelacoesDadosFornecedorEntrada;
    using Infrastructure.Crosscutting.Dto.Cadastros.TributacoesEstadual;
    using Infrastructure.Crosscutting.Helper;
    using Infrastructure.Crosscutting.ValueObject.CadastrosVO.SituacoesTributaria.CsSTICMS;
    using Main.Dto.Entradas.RelacoesDadosFornecedorEntrada;

    public static class RelacaoDadosFornecedorEntradaProjection
    {
        #region Metodos

        public static RelacaoDadosFornecedorEntradaDto ProjectedAsDto(this RelacaoDadosFornecedorEntrada relacaoDadosFornecedorEntrada)
        {
            // A null entity returns the null-object subclass instead of null, so callers can read
            // the result without checking for null first.
            if (relacaoDadosFornecedorEntrada.IsNull())
                return new RelacaoDadosFornecedorEntradaDtoNull();

            // The new DTO and the entity are passed to another ProjectedAsDto overload, and its
            // result is cast back to the concrete DTO type so the tax-situation properties can be
            // set below.
            var relacaoDadosFornecedorEntradaDto = (RelacaoDadosFornecedorEntradaDto)
                                                    new RelacaoDadosFornecedorEntradaDto
                                                    {
                                                        CfopFornecedor = relacaoDadosFornecedorEntrada.CfopFornecedor.ProjectedAsDto(),
                                                        OperacaoFiscalEntrada = relacaoDadosFornecedorEntrada.OperacaoFiscalEntrada.ProjectedAsDto()
                                                    }.ProjectedAsDto(relacaoDadosFornecedorEntrada);

            relacaoDadosFornecedorEntrada.SituacaoTributariaFornecedor.ToDo<CSOSN>(csosn => { relacaoDadosFornecedorEntradaDto.SituacaoTributariaFornecedor = (SituacaoTributariaDto)relacaoDadosFornecedorEntrada.SituacaoTributariaFornecedor.ToCSOSN().ProjectedAsDto(); });
            relacaoDadosFornecedorEntrada.SituacaoTributariaFornecedor.ToDo<CSTICMS>(cstIcms => { relacaoDadosFornecedorEntradaDto.SituacaoTributariaFornecedor = (SituacaoTributariaDto)relacaoDadosFornecedorEntrada.SituacaoTributariaFornecedor.ToCSTICMS().ProjectedAsDto(); });

            relacaoDadosFornecedorEntrada.SituacaoTributariaEntrada.ToDo<CSOSN>(csosn => { relacaoDadosFornecedorEntradaDto.SituacaoTributariaEntrada = (SituacaoTributariaDto)relacaoDadosFornecedorEntrada.SituacaoTributariaEntrada.ToCSOSN().ProjectedAsDto(); });
            relacaoDadosFornecedorEntrada.SituacaoTributariaEntrada.ToDo<CSTICMS>(cstIcms => { relacaoDadosFornecedorEntradaDto.SituacaoTributariaEntrada = (SituacaoTributariaDto)relacaoDadosFornecedorEntrada.SituacaoTributariaEntrada.ToCSTICMS().ProjectedAsDto(); });

            return relacaoDadosFornecedorEntradaDto;
        }

        /// <summary>
        /// Only the null-object DTO maps to null; any other DTO goes through the factory. For the
        /// two situations and the CFOP only Codigo is passed on, so other fields of those nested
        /// DTOs never reach the entity. The fiscal operation, by contrast, is converted in full
        /// through its own Morfar.
        /// </summary>
        public static RelacaoDadosFornecedorEntrada Morfar(this RelacaoDadosFornecedorEntradaDto relacaoDadosFornecedorEntradaDto)
        {
            return relacaoDadosFornecedorEntradaDto.Is<RelacaoDadosFornecedorEntradaDtoNull>().No()
                ? FluentFactory<RelacaoDadosFornecedorEntradaFactory>
                    .Init()
                    .SetarCodigoSituacaoTributariaFornecedor(relacaoDadosFornecedorEntradaDto.SituacaoTributariaFornecedor.Codigo)
                    .SetarCfopFornecedor(relacaoDadosFornecedorEntradaDto.CfopFornecedor.Codigo)
                    .SetarCodigoSituacaoTributariaEntrada(relacaoDadosFornecedorEntradaDto.SituacaoTributariaEntrada.Codigo)
                    .SetarOperacaoFiscalEntrada(relacaoDadosFornecedorEntradaDto.OperacaoFiscalEntrada.Morfar())
                    .SetarAtivo(relacaoDadosFornecedorEntradaDto.Ativo)
                    .SetarVersao(relacaoDadosFornecedorEntradaDto.Versao)
                    .SetarId(relacaoDadosFornecedorEntradaDto.Id)
                    .Criar()
                : null;
        }

        public static IEnumerable<RelacaoDadosFornecedorEntradaDto> ProjectedAsCollectionDto(this IEnumerable<RelacaoDadosFornecedorEntrada> relacoesDadosFornecedorEntrada)
        {
            // A null input becomes an empty list here, so the null and empty cases share the same
            // branch.
            var relacoesDadosFornecedorEntradaDto = relacoesDadosFornecedorEntrada.ToListEmptyWhenNull();
            // An empty input yields an empty list typed on the null-object subclass, which fits
            // IEnumerable of the base DTO through covariance. Select is deferred: each item is
            // projected only when the result is enumerated.
            return relacoesDadosFornecedorEntradaDto.Any()
                ? relacoesDadosFornecedorEntradaDto.Select(ProjectedAsDto)
                : new List<RelacaoDadosFornecedorEntradaDtoNull>();
        }

        #endregion
    }
}
