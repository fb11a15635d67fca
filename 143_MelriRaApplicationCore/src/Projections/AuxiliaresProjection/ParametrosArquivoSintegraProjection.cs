/*
 * Maps the Sintegra parameters entity to GeradorArquivoSintegraDto and back. ProjectedAsDto copies
 * the register flags, inventory settings and ICMS options one to one, and hands the file's UF to a
 * ProjectedAsDto for that type. Morfar reverses this through a FluentFactory builder and converts
 * the UF with Morfar on its DTO. A null entity becomes the GeradorArquivoSintegraDtoNull null
 * object, and Morfar maps that object back to null.
 */
using MelriRa.Application.Main.Dto.Auxiliares.ArquivosFiscais;
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.ArquivosFiscais;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Application.Core.Projections.AuxiliaresProjection
{
    public static class ParametrosArquivoSintegraProjection
    {
        public static GeradorArquivoSintegraDto ProjectedAsDto(this ParametrosArquivoSintegra obj)
        {
            if (obj != null)
            {
                // UFArquivo is the only nested object and is converted by a ProjectedAsDto
                // extension for its own type, not by this class. Id goes through
                // ToStringEmptyWhenDefault and TipoGeracaoArquivo through ToStringEmptyWhenNull;
                // every other field is copied unchanged.
                return new GeradorArquivoSintegraDto()
                {
                    Id = obj.Id.ToStringEmptyWhenDefault(),
                    FinalidadeArquivo = obj.FinalidadeArquivo,
                    EscriturarRegistro60D = obj.EscriturarRegistro60D,
                    EscriturarRegistro60R = obj.EscriturarRegistro60R,
                    EscriturarRegistro60I = obj.EscriturarRegistro60I,
                    EscriturarNotaFiscalConsumidor = obj.EscriturarNotaFiscalConsumidor,
                    EscriturarExportacaoRegistro85E86 = obj.EscriturarExportacaoRegistro85E86,
                    EscriturarRegistro51 = obj.EscriturarRegistro51,
                    EscriturarRegistro53 = obj.EscriturarRegistro53,
                    EscriturarRegistro88Ean = obj.EscriturarRegistro88Ean,
                    GerarInventario = obj.GerarInventario,
                    ValorEscriturarInventario = obj.ValorEscriturarInventario,
                    AdicionarProdutosComEstoqueZeradoOuNegativo = obj.AdicionarProdutosComEstoqueZeradoOuNegativo,
                    UFArquivo = obj.UFArquivo.ProjectedAsDto(),
                    ZerarValoresIcmsEntradas = obj.ZerarValoresIcmsEntradas,
                    EscriturarReducaoComoIsentoNaoTributado = obj.EscriturarReducaoComoIsentoNaoTributado,
                    GerarValorTotalDiarioComoIsentoNaoTributadoRegistro61 = obj.GerarValorTotalDiarioComoIsentoNaoTributadoRegistro61,
                    EscriturarFcpNoRegistro54 = obj.EscriturarFcpNoRegistro54,
                    EscriturarPisCofinsNoRegistro54 = obj.EscriturarPisCofinsNoRegistro54,
                    TipoGeracaoArquivo = obj.TipoGeracaoArquivo.ToStringEmptyWhenNull()
                };
            }
            // This is the null object for a null entity; Morfar checks for exactly this type.
            return new GeradorArquivoSintegraDtoNull();
        }

        /// <summary>
        /// empresaReferencia comes from the caller, not from the DTO.
        /// </summary>
        public static ParametrosArquivoSintegra Morfar(this GeradorArquivoSintegraDto dto, string empresaReferencia)
        {
            // This check comes first, so neither the builder nor the UF conversion runs for the
            // null object.
            if (dto.Is<GeradorArquivoSintegraDtoNull>()) return null;

            // dto.UFArquivo.Morfar() is evaluated while the chain is built, before Criar runs.
            // TipoGeracaoArquivo is passed back as the string it holds.
            return FluentFactory<ParametrosArquivoSintegraFactory>.Init()
                .SetarId(dto.Id)
                .SetarEmpresaReferencia(empresaReferencia)
                .SetarFinalidadeArquivo(dto.FinalidadeArquivo)
                .SetarEscriturarRegistro60D(dto.EscriturarRegistro60D)
                .SetarEscriturarRegistro60R(dto.EscriturarRegistro60R)
                .SetarEscriturarRegistro60I(dto.EscriturarRegistro60I)
                .SetarEscriturarNotaFiscalConsumidor(dto.EscriturarNotaFiscalConsumidor)
                .SetarEscriturarExportacaoRegistro85E86(dto.EscriturarExportacaoRegistro85E86)
                .SetarEscriturarRegistro51(dto.EscriturarRegistro51)
                .SetarEscriturarRegistro53(dto.EscriturarRegistro53)
                .SetarEscriturarRegistro88Ean(dto.EscriturarRegistro88Ean)
                .SetarGerarInventario(dto.GerarInventario)
                .SetarValorEscriturarInventario(dto.ValorEscriturarInventario)
                .SetarAdicionarProdutosComEstoqueZeradoOuNegativo(dto.AdicionarProdutosComEstoqueZeradoOuNegativo)
                .SetarUFArquivo(dto.UFArquivo.Morfar())
                .SetarZerarValoresIcmsEntradas(dto.ZerarValoresIcmsEntradas)
                .SetarEscriturarReducaoComoIsentoNaoTributado(dto.EscriturarReducaoComoIsentoNaoTributado)
                .SetarGerarValorTotalDiarioComoIsentoNaoTributadoRegistro61(dto.GerarValorTotalDiarioComoIsentoNaoTributadoRegistro61)
                .SetarEscriturarFcpNoRegistro54(dto.EscriturarFcpNoRegistro54)
                .SetarEscriturarPisCofinsNoRegistro54(dto.EscriturarPisCofinsNoRegistro54)
                .SetarTipoGeracaoArquivo(dto.TipoGeracaoArquivo)
                .Criar();
        }
    }
}
