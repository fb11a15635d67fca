/*
 * Maps the inventory-file parameters entity to GeradorArquivoInventarioDto and back. A null entity
 * projects to the GeradorArquivoInventarioDtoNull null object, which Morfar turns back into null.
 * Otherwise the fields are copied one to one, and Morfar rebuilds the entity through a
 * FluentFactory builder.
 */
using MelriRa.Application.Main.Dto.Auxiliares.ArquivosFiscais;
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.ArquivosFiscais;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Application.Core.Projections.AuxiliaresProjection
{
    public static class ParametrosArquivoInventarioProjection
    {
        public static GeradorArquivoInventarioDto ProjectedAsDto(this ParametrosArquivoInventario obj)
        {
            if (obj != null)
            {
                // Two fields change names across the boundary: TiposTributacaoInventario becomes
                // TiposTributacao, and ValorEscriturarInventario becomes ValorEscriturar. Morfar
                // maps them back under the entity names.
                return new GeradorArquivoInventarioDto()
                {
                    Id = obj.Id.ToStringEmptyWhenDefault(),
                    GerarEstoqueZeradoOuNegativo = obj.GerarEstoqueZeradoOuNegativo,
                    TiposTributacao = obj.TiposTributacaoInventario,
                    ValorEscriturar = obj.ValorEscriturarInventario,
                    MostrarSomenteProdutosAtivos = obj.MostrarSomenteProdutosAtivos,
                    Modelo = obj.Modelo,
                    CodigoEmpresaSistemaContabilidade = obj.CodigoEmpresaSistemaContabilidade,
                    NumeroLivro = obj.NumeroLivro,
                    NumeroFolha = obj.NumeroFolha,
                    ImprimirTipoItem = obj.ImprimirTipoItem
                };
            }
            return new GeradorArquivoInventarioDtoNull();
        }

        /// <summary>
        /// The caller's empresaReferencia is added beside the DTO fields. A null-object DTO returns
        /// null before the builder is touched.
        /// </summary>
        public static ParametrosArquivoInventario Morfar(this GeradorArquivoInventarioDto dto, string empresaReferencia)
        {
            if (dto.Is<GeradorArquivoInventarioDtoNull>()) return null;

            // Id arrives as the string produced by ToStringEmptyWhenDefault and is passed to
            // SetarId as is.
            return FluentFactory<ParametrosArquivoInventarioFactory>.Init()
                .SetarId(dto.Id)
                .SetarEmpresaReferencia(empresaReferencia)
                .SetarGerarEstoqueZeradoOuNegativo(dto.GerarEstoqueZeradoOuNegativo)
                .SetarTiposTributacaoInventario(dto.TiposTributacao)
                .SetarValorEscriturarInventario(dto.ValorEscriturar)
                .SetarMostrarSomenteProdutosAtivos(dto.MostrarSomenteProdutosAtivos)
                .SetarModelo(dto.Modelo)
                .SetarCodigoEmpresaSistemaContabilidade(dto.CodigoEmpresaSistemaContabilidade)
                .SetarNumeroLivro(dto.NumeroLivro)
                .SetarNumeroFolha(dto.NumeroFolha)
                .SetarImprimirTipoItem(dto.ImprimirTipoItem)
                .Criar();
        }
    }
}
