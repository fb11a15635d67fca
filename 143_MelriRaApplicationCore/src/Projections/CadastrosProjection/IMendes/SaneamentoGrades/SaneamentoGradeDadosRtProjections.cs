/*
 * Extension methods that map two parallel shapes of the same tax-period data into one shared set
 * of SaneamentoGrade DTOs: the unqualified DadosRT, Periodo, cbs, ibs and impostoSeletivo types,
 * and their Domain aggregate counterparts under TributacoesFederal.SaneamentoGrades. Each DadosRT
 * overload passes its periodos to the matching ProjectedAsCollectionDto. That method maps each
 * Periodo through the Periodo overload, which calls the cbs, ibs and impostoSeletivo overloads for
 * the nested tax blocks. The two paths differ mainly in null handling and date conversion, and the
 * static type of each argument decides which overload runs.
 */
using MelriRa.Application.Main.Dto.Cadastros.ConsultasProdutoIMendes.SaneamentoGrades;
using HelperIEnumerable = MelriRa.Infrastructure.Crosscutting.Helper.HelperIEnumerable;
using HelperDate = MelriRa.Infrastructure.Crosscutting.Helper.HelperDate;
using HelperObject = MelriRa.Infrastructure.Crosscutting.Helper.HelperObject;
using HelperString = MelriRa.Infrastructure.Crosscutting.Helper.HelperString;
using System.Collections.Generic;
using System.Linq;


namespace MelriRa.Application.Core.Projections.CadastrosProjection.IMendes.SaneamentoGrades
{
    public static class SaneamentoGradeDadosRtProjections
    {
        /// <summary>
        /// Copies the deferred period projection into a new List, so the mapping runs once here
        /// rather than on each later read of Periodos. dadosRt must be non-null, since periodos is
        /// read from it directly.
        /// </summary>
        public static SaneamentoGradeDadosRtDto ProjectedAsDto(this DadosRT dadosRt)
        {
            return new SaneamentoGradeDadosRtDto
            {
                Periodos = new List<SaneamentoGradePeriodoDto>(ProjectedAsCollectionDto(dadosRt.periodos))
            };
        }
        
        /// <summary>
        /// Dates go through HelperDate.TryToDateTime instead of being copied. Both branches of each
        /// conditional build a new object, so Cbs, Ibs and ImpostoSeletivo always end up non-null.
        /// A missing block yields the matching *DtoNull instance.
        /// </summary>
        public static SaneamentoGradePeriodoDto ProjectedAsDto(this Periodo periodo)
        {
            return new SaneamentoGradePeriodoDto
            {
                 Anexo = HelperString.ToStringEmptyWhenNull(periodo.anexo),
                 DataVigenciaInicial =  HelperDate.TryToDateTime(periodo.vigenciaInicial),
                 DataVigenciaFinal =  HelperDate.TryToDateTime(periodo.vigenciaFinal),
                 PercentualIcmsUtilizado =  periodo.percentualIcmsUtilizado,
                 Cbs =  HelperObject.IsNull(periodo.cbs) ?  new SaneamentoGradeCbsDtoNull() : ProjectedAsDto(periodo.cbs),
                 Ibs =  HelperObject.IsNull(periodo.ibs) ?  new SaneamentoGradeIbsDtoNull() : ProjectedAsDto(periodo.ibs),
                 ImpostoSeletivo =  HelperObject.IsNull(periodo.impostoSeletivo) ?  new SaneamentoGradeImpostoSeletivoDtoNull() : ProjectedAsDto(periodo.impostoSeletivo)
            };
        }
        
        /// <summary>
        /// Accepts a null receiver, which gives null text fields and 0 numbers. A present cbs whose
        /// cst is null gives an empty string instead, so an absent block and an empty field project
        /// differently.
        /// </summary>
        public static SaneamentoGradeCbsDto ProjectedAsDto(this cbs cbs)
        {
            return new SaneamentoGradeCbsDto
            {
                CST = cbs is null ? null : HelperString.ToStringEmptyWhenNull(cbs.cst),
                CSTDescricao = cbs is null ? null : HelperString.ToStringEmptyWhenNull(cbs.cstDescricao),
                ClassificacaoTributaria = cbs is null ? null : HelperString.ToStringEmptyWhenNull(cbs.classificacaoTributaria),
                ClassificacaoTributariaDescricao = cbs is null ? null : HelperString.ToStringEmptyWhenNull(cbs.classificacaoTributariaDescricao),
                Aliquota = cbs?.aliquota ?? 0,
                Reducao = cbs?.reducao ?? 0,
                ReducaoBaseCalculo = cbs?.reducaoBaseCalculo ?? 0,
                AmparoLegal = cbs is null ? null : HelperString.ToStringEmptyWhenNull(cbs.amparoLegal),
            };
        }
        /// <summary>
        /// Follows the same null rules as the cbs overload, with the rate split into
        /// AliquotaEstadual and AliquotaMunicipal.
        /// </summary>
        public static SaneamentoGradeIbsDto ProjectedAsDto(this ibs ibs)
        {
            return new SaneamentoGradeIbsDto
            {
                CST = ibs is null ? null :HelperString.ToStringEmptyWhenNull(ibs.cst),
                CSTDescricao = ibs is null ? null :  HelperString.ToStringEmptyWhenNull(ibs.cstDescricao),
                ClassificacaoTributaria = ibs is null ? null : HelperString.ToStringEmptyWhenNull(ibs.classificacaoTributaria),
                ClassificacaoTributariaDescricao = ibs is null ? null : HelperString.ToStringEmptyWhenNull(ibs.classificacaoTributariaDescricao),
                AliquotaEstadual = ibs?.aliquotaEstadual ?? 0,
                AliquotaMunicipal = ibs?.aliquotaMunicipal ?? 0,
                Reducao = ibs?.reducao ?? 0,
                ReducaoBaseCalculo = ibs?.reducaoBaseCalculo ?? 0,
                AmparoLegal = ibs is null ? null : HelperString.ToStringEmptyWhenNull(ibs.amparoLegal)  ,
            };
        }
        /// <summary>
        /// Carries only Aliquota and Reducao, and a null receiver gives both as 0.
        /// </summary>
        public static SaneamentoGradeImpostoSeletivoDto ProjectedAsDto(this impostoSeletivo impostoSeletivo)
        {
            return new SaneamentoGradeImpostoSeletivoDto
            {
                Aliquota = impostoSeletivo?.aliquota ?? 0,
                Reducao = impostoSeletivo?.reducao ?? 0,
            };
        }
        
          public static IEnumerable<SaneamentoGradePeriodoDto> ProjectedAsCollectionDto(this IEnumerable<Periodo> periodos)
        {
            // A null source becomes an empty list, so missing periods yield no DTOs rather than an
            // exception. Materializing the source first also lets Any run without consuming a
            // one-shot enumerable.
            var periodosRt = HelperIEnumerable.ToListEmptyWhenNull(periodos);

            // An empty input returns the shared empty sequence instead of a Select over nothing,
            // and callers see the same result either way.
            if (!periodosRt.Any())
                return Enumerable.Empty<SaneamentoGradePeriodoDto>();

            // Select is deferred, so each enumeration of the result reprojects every Periodo,
            // which is why the DadosRT overloads copy it into a List. The method group binds to
            // the Periodo overload by element type.
            var projectionPeriodosDto = periodosRt.Select(ProjectedAsDto);
            return projectionPeriodosDto;
        }
        
        /// <summary>
        /// Works like the first DadosRT overload but for the Domain type, and resolves to the
        /// Domain collection overload below.
        /// </summary>
        public static SaneamentoGradeDadosRtDto ProjectedAsDto(this Domain.Main.Aggregates.CadastrosAgg.TributacoesFederal.SaneamentoGrades.DadosRT dadosRt)
        {
            return new SaneamentoGradeDadosRtDto
            {
                Periodos = new List<SaneamentoGradePeriodoDto>(ProjectedAsCollectionDto(dadosRt.periodos))
            };
        }
        
          /// <summary>
          /// Mirrors the collection overload above for Domain Periodo elements, with the same
          /// null-to-empty handling and the same deferred Select.
          /// </summary>
          public static IEnumerable<SaneamentoGradePeriodoDto> ProjectedAsCollectionDto(this IEnumerable<Domain.Main.Aggregates.CadastrosAgg.TributacoesFederal.SaneamentoGrades.Periodo> periodos)
        {
            var periodosRt = HelperIEnumerable.ToListEmptyWhenNull(periodos);

            if (!periodosRt.Any())
                return Enumerable.Empty<SaneamentoGradePeriodoDto>();

            var projectionPeriodosDto = periodosRt.Select(ProjectedAsDto);
            return projectionPeriodosDto;
        }
        
        /// <summary>
        /// Dates are assigned as they are, with no TryToDateTime conversion. Only ImpostoSeletivo
        /// gets a *DtoNull fallback. cbs and ibs go straight to the Domain Cbs and Ibs overloads,
        /// which read fields without a null check, so a Periodo without either block throws
        /// NullReferenceException.
        /// </summary>
        public static SaneamentoGradePeriodoDto ProjectedAsDto(this Domain.Main.Aggregates.CadastrosAgg.TributacoesFederal.SaneamentoGrades.Periodo periodo)
        {
            return new SaneamentoGradePeriodoDto
            {
                 Anexo = HelperString.ToStringEmptyWhenNull(periodo.anexo),
                 DataVigenciaInicial = periodo.vigenciaInicial,
                 DataVigenciaFinal =  periodo.vigenciaFinal,
                 PercentualIcmsUtilizado =  periodo.percentualIcmsUtilizado,
                 Cbs = ProjectedAsDto(periodo.cbs),
                 Ibs =  ProjectedAsDto(periodo.ibs),
                 ImpostoSeletivo = HelperObject.IsNull(periodo.impostoSeletivo) ?  new SaneamentoGradeImpostoSeletivoDtoNull() : ProjectedAsDto(periodo.impostoSeletivo),
            };
        }
        
        /// <summary>
        /// Copies numeric fields one to one and turns null strings into empty ones. The receiver
        /// must be non-null, because the first field read dereferences it.
        /// </summary>
        public static SaneamentoGradeCbsDto ProjectedAsDto(this Domain.Main.Aggregates.CadastrosAgg.TributacoesFederal.SaneamentoGrades.Cbs cbs)
        {
            return new SaneamentoGradeCbsDto
            {
                CST = HelperString.ToStringEmptyWhenNull(cbs.cst),
                CSTDescricao = HelperString.ToStringEmptyWhenNull(cbs.cstDescricao),
                ClassificacaoTributaria = HelperString.ToStringEmptyWhenNull(cbs.classificacaoTributaria),
                ClassificacaoTributariaDescricao = HelperString.ToStringEmptyWhenNull(cbs.classificacaoTributariaDescricao),
                Aliquota = cbs.aliquota,
                Reducao = cbs.reducao,
                ReducaoBaseCalculo = cbs.reducaoBaseCalculo,
                AmparoLegal = HelperString.ToStringEmptyWhenNull(cbs.amparoLegal),
            };
        }
        /// <summary>
        /// Works like the Domain Cbs overload but with separate state and municipal rates, and a
        /// null ibs throws on the first field read.
        /// </summary>
        public static SaneamentoGradeIbsDto ProjectedAsDto(this Domain.Main.Aggregates.CadastrosAgg.TributacoesFederal.SaneamentoGrades.Ibs ibs)
        {
            return new SaneamentoGradeIbsDto
            {
                CST = HelperString.ToStringEmptyWhenNull(ibs.cst),
                CSTDescricao = HelperString.ToStringEmptyWhenNull(ibs.cstDescricao),
                ClassificacaoTributaria = HelperString.ToStringEmptyWhenNull(ibs.classificacaoTributaria),
                ClassificacaoTributariaDescricao = HelperString.ToStringEmptyWhenNull(ibs.classificacaoTributariaDescricao),
                AliquotaEstadual = ibs.aliquotaEstadual,
                AliquotaMunicipal = ibs.aliquotaMunicipal,
                Reducao = ibs.reducao,
                ReducaoBaseCalculo = ibs.reducaoBaseCalculo,
                AmparoLegal = HelperString.ToStringEmptyWhenNull(ibs.amparoLegal),
            };
        }
        
        /// <summary>
        /// Carries only the rate and the reduction. Within this class it is reached only after the
        /// Domain Periodo overload has checked impostoSeletivo with HelperObject.IsNull.
        /// </summary>
        public static SaneamentoGradeImpostoSeletivoDto ProjectedAsDto(this Domain.Main.Aggregates.CadastrosAgg.TributacoesFederal.SaneamentoGrades.ImpostoSeletivo impostoSeletivo)
        {
            return new SaneamentoGradeImpostoSeletivoDto
            {
                Aliquota = impostoSeletivo.aliquota,
                Reducao = impostoSeletivo.reducao,
            };
        }
    }
}
