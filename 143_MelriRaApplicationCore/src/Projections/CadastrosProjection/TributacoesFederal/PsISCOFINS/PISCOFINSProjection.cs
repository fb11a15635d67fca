using MelriRa.Application.Main.Dto.Cadastros.TributacoesFederal.PsISCOFINS;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesFederal.IPI;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesFederal.PISCOFINS;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesFederal.PISCOFINS.Saidas;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Application.Core.Projections.CadastrosProjection.TributacoesFederal.PsISCOFINS
{
    public static class PISCOFINSProjection
    {
        public static PISCOFINSDto ProjectedAsDto(this IPISCOFINS pisCofins)
        {
            // A null input yields a PISCOFINSDtoNull instead of a null reference. Both Morfar
            // methods recognise that type and turn it back into null.
            if (pisCofins.IsNull())
                return new PISCOFINSDtoNull();

            var pisCofinsDto = new PISCOFINSDto()
            {
                CstPISCOFINS = pisCofins.CstPISCOFINS.ProjectedAsDto(),
                ObservacaoInteresseFisco = pisCofins.ObservacaoInteresseFisco.ToStringEmptyWhenNull()
            };

            // NaturezaReceita is set here for this concrete type. It is set again by the
            // IPISCOFINSSubstituicaoTributariaNaturezaReceita block further down.
            pisCofins.ToDo<PISCOFINSNaoTributadoComNaturezaReceitaSaida>(tributaria =>
            {
                pisCofinsDto.NaturezaReceita = tributaria.NaturezaReceita.ProjectedAsDto();
            });

            pisCofins.ToDo<IPISCOFINSPorUnidade>(tributaria =>
            {
                pisCofinsDto.ValorUnidade = tributaria.ValorUnidade;
                pisCofinsDto.Valor = tributaria.Valor;
            });

            pisCofins.ToDo<IAbaterValorPisCofins>(tributaria =>
            {
                pisCofinsDto.AbaterValorPisCofinsDoTotalLiquido = tributaria.AbaterValorPisCofinsDoTotalLiquido;
                pisCofinsDto.TipoRetencaoPisCofins = tributaria.TipoRetencaoPisCofins;
            });

            pisCofins.ToDo<IAbaterValoresBaseCalculoPisCofins>(tributaria =>
            {
                pisCofinsDto.AbaterIcmsBaseCalculoPisCofins = tributaria.AbaterIcmsBaseCalculoPisCofins;
                // When the domain flag is null, the DTO gets true, so an unset freight flag reads
                // as abating. The ICMS flag on the line above is copied as it is, with no default.
                pisCofinsDto.AbaterFreteBaseCalculoPisCofins = tributaria.AbaterFreteBaseCalculoPisCofins ?? true;
            });

            pisCofins.ToDo<IPISCOFINSSubstituicaoTributaria>(tributaria =>
            {
                pisCofinsDto.PercentualBaseCalculo = tributaria.PercentualBaseCalculo;
                pisCofinsDto.Percentual = tributaria.Percentual;
                pisCofinsDto.Valor = tributaria.Valor;
                pisCofinsDto.ValorBaseCalculo = tributaria.ValorBaseCalculo;
            });

            pisCofins.ToDo<IPISCOFINSSubstituicaoTributariaNaturezaReceita>(tributaria =>
            {
                pisCofinsDto.NaturezaReceita = tributaria.NaturezaReceita.ProjectedAsDto();
                pisCofinsDto.PercentualBaseCalculo = tributaria.PercentualBaseCalculo;
                pisCofinsDto.Percentual = tributaria.Percentual;
                pisCofinsDto.Valor = tributaria.Valor;
                pisCofinsDto.ValorBaseCalculo = tributaria.ValorBaseCalculo;
            });

            // This block is the last one. If its lambda runs together with an earlier one, its
            // percentages, Valor and ValorBaseCalculo replace what the earlier one set. For
            // example, the per-unit block's Valor would be overwritten here.
            pisCofins.ToDo<IPISCOFINSTributado>(tributaria =>
            {
                pisCofinsDto.PercentualBaseCalculo = tributaria.PercentualBaseCalculo;
                pisCofinsDto.Percentual = tributaria.Percentual;
                pisCofinsDto.Valor = tributaria.Valor;
                pisCofinsDto.ValorBaseCalculo = tributaria.ValorBaseCalculo;
            });

            return pisCofinsDto;
        }

        /// <summary>
        /// CstPISCOFINS.Codigo and NaturezaReceita.Codigo are read directly, so both nested DTOs
        /// must be non-null. The DTO's Valor and ValorBaseCalculo are not passed to
        /// PISCOFINSFactory, so any value in them is not carried into the result.
        /// </summary>
        public static IPISCOFINS MorfarCalculadoSistema(this PISCOFINSDto pisCofinsDto)
        {
            // Only the null-object type maps to null; every other DTO is sent to the factory.
            if (pisCofinsDto.Is<PISCOFINSDtoNull>())
                return null;

            return FluentFactory<PISCOFINSFactory>.Init()
                                                     .SetarCodigoCSTPISCOFINS(pisCofinsDto.CstPISCOFINS.Codigo)
                                                     .SetarPercentual(pisCofinsDto.Percentual)
                                                     .SetarPercentualBaseCalculo(pisCofinsDto.PercentualBaseCalculo)
                                                     .SetarValorUnidade(pisCofinsDto.ValorUnidade)
                                                     .SetarCodigoNaturezaReceita(pisCofinsDto.NaturezaReceita.Codigo)
                                                     .SetarAbaterValorPisCofinsDoTotalLiquido(pisCofinsDto.AbaterValorPisCofinsDoTotalLiquido)
                                                     .SetarAbaterIcmsBaseCalculoPisCofins(pisCofinsDto.AbaterIcmsBaseCalculoPisCofins)
                                                     .SetarAbaterFreteBaseCalculoPisCofins(pisCofinsDto.AbaterFreteBaseCalculoPisCofins)
                                                     .SetarTipoRetencaoPisCofins(pisCofinsDto.TipoRetencaoPisCofins)
                                                     .SetarObservacaoInteresseFisco(pisCofinsDto.ObservacaoInteresseFisco)
                                                     .Criar();
        }

        /// <summary>
        /// Unlike MorfarCalculadoSistema, this method passes ValorBaseCalculo and Valor to
        /// PISCOFINSDigitadoFactory. It leaves out AbaterIcmsBaseCalculoPisCofins and
        /// AbaterFreteBaseCalculoPisCofins, so those two DTO fields do not reach the result. The
        /// same non-null requirement applies to CstPISCOFINS and NaturezaReceita.
        /// </summary>
        public static IPISCOFINS MorfarDigitado(this PISCOFINSDto pisCofinsDto)
        {
            if (pisCofinsDto.Is<PISCOFINSDtoNull>())
                return null;

            return FluentFactory<PISCOFINSDigitadoFactory>.Init()
                                                             .SetarCodigoCSTPISCOFINS(pisCofinsDto.CstPISCOFINS.Codigo)
                                                             .SetarPercentual(pisCofinsDto.Percentual)
                                                             .SetarPercentualBaseCalculo(pisCofinsDto.PercentualBaseCalculo)
                                                             .SetarValorUnidade(pisCofinsDto.ValorUnidade)
                                                             .SetarCodigoNaturezaReceita(pisCofinsDto.NaturezaReceita.Codigo)
                                                             .SetarValorBaseCalculoPisCofins(pisCofinsDto.ValorBaseCalculo)
                                                             .SetarValorPisCofins(pisCofinsDto.Valor)
                                                             .SetarAbaterValorPisCofinsDoTotalLiquido(pisCofinsDto.AbaterValorPisCofinsDoTotalLiquido)
                                                             .SetarTipoRetencaoPisCofins(pisCofinsDto.TipoRetencaoPisCofins)
                                                             .SetarObservacaoInteresseFisco(pisCofinsDto.ObservacaoInteresseFisco)
                                                             .Criar();
        }
    }
}
