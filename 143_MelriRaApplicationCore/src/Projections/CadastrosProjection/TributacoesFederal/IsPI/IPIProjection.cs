/*
 * Converts between the IPI domain object and its DTO in both directions: ProjectedAsDto fills the
 * DTO with rate fields or per-unit fields depending on which IPI interface the object exposes, and
 * the two Morfar methods rebuild a domain object through a fluent factory. A null IPI maps to
 * IPIDtoNull and IPIDtoNull maps back to null, so a missing tax survives the round trip.
 */
using MelriRa.Application.Main.Dto.Cadastros.TributacoesFederal.IsPI;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesFederal;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesFederal.IPI;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Application.Core.Projections.CadastrosProjection.TributacoesFederal.IsPI
{
    public static class IPIProjection
    {
        public static IPIDto ProjectedAsDto(this IIPI ipi)
        {
            // A null source yields the IPIDtoNull marker rather than null, and the Morfar methods
            // below test for that marker.
            if (HelperObject.IsNull(ipi))
            {
                return new IPIDtoNull();
            }

            var ipiDto = new IPIDto
            {
                CstIPI = ipi.CstIPI.ProjectedAsDto(),
                CodigoEnquadramentoIPI = ipi.CodigoEnquadramentoIPI.ProjectedAsDto(),
            };

            ipi.ToDo<IIPITributado>(tributado =>
            {
                ipiDto.PercentualBaseCalculo = tributado.PercentualBaseCalculo;
                ipiDto.Percentual = tributado.PercentualIpi;
                ipiDto.Valor = tributado.Valor;
                ipiDto.ValorBaseCalculo = tributado.ValorBaseCalculo;
            });

            ipi.ToDo<IIPITributadoPorUnidade>(tributadoPorUnidade =>
            {
                ipiDto.ValorUnidade = tributadoPorUnidade.ValorUnidadeIpi;
                ipiDto.Valor = tributadoPorUnidade.Valor;
            });

            return ipiDto;
        }

        /// <summary>
        /// Builds through IPIFactory and forwards neither Valor nor ValorBaseCalculo from the DTO,
        /// unlike MorfarDigitado.
        /// </summary>
        public static IIPI MorfarCalculadoSistema(this IPIDto ipiDto)
        {
            if (HelperObject.Is<IPIDtoNull>(ipiDto))
            {
                return null;
            }

            return FluentFactory<IPIFactory>.Init()
                .SetarCodigoCSTIPI(ipiDto.CstIPI.Codigo)
                .SetarCodigoEnquadramentoIPI(ipiDto.CodigoEnquadramentoIPI.Codigo)
                .SetarPercentualBaseCalculoIPI(ipiDto.PercentualBaseCalculo)
                .SetarPercentualIPI(ipiDto.Percentual)
                .SetarValorUnidadeIPI(ipiDto.ValorUnidade)
                .Criar();
        }

        /// <summary>
        /// Uses IPIDigitadoFactory and, beyond the fields set in MorfarCalculadoSistema, also
        /// passes the DTO's base value and tax value.
        /// </summary>
        public static IIPI MorfarDigitado(this IPIDto ipiDto)
        {
            if (HelperObject.Is<IPIDtoNull>(ipiDto))
            {
                return null;
            }

            return FluentFactory<IPIDigitadoFactory>.Init()
                .SetarCodigoCSTIPI(ipiDto.CstIPI.Codigo)
                .SetarCodigoEnquadramentoIPI(ipiDto.CodigoEnquadramentoIPI.Codigo)
                .SetarPercentualBaseCalculoIPI(ipiDto.PercentualBaseCalculo)
                .SetarPercentualIPI(ipiDto.Percentual)
                .SetarValorUnidadeIPI(ipiDto.ValorUnidade)
                .SetarValorBaseCalculo(ipiDto.ValorBaseCalculo)
                .SetarValor(ipiDto.Valor)
                .Criar();
        }
    }
}
