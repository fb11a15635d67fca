/*
 * Builds inventory DTOs from an inventory and a separate company record, which supplies the
 * header's name, CNPJ and state registration while the inventory supplies the date and items. The
 * header projection hands the item list to the collection projection, which maps each item through
 * the private per-item projection. When HelperObject.IsNull reports the inventory or an item as
 * null, the matching Null DTO variant is returned in its place.
 */
using System.Collections.Generic;
using System.Linq;
using MelriRa.Application.Core.Projections.CadastrosProjection.Pessoas;
using MelriRa.Application.Main.Dto.Auxiliares.ArquivosFiscais;
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos;
using MelriRa.Domain.Main.Services.AuxiliaresSer.ArquivosInventario;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Application.Core.Projections.AuxiliaresProjection
{
    public static class InventarioProjection
    {
        /// <summary>
        /// No guard covers empresa, and Ie is read through Carteira.Ie.Numero, so the company and
        /// each link of that chain must be non-null when the inventory is present.
        /// </summary>
        public static InventarioDto ProjectedAsDto(this Inventario inventario, Domain.Main.Aggregates.CadastrosAgg.Pessoas.Pessoa empresa)
        {
            if (!HelperObject.IsNull(inventario))
            {
                return new InventarioDto()
                {
                    Data = inventario.Data,
                    RazaoSocial = empresa.Nome.ToStringEmptyWhenNull(),
                    Cnpj = empresa.CpfCnpj.ToStringEmptyWhenNull(),
                    Ie = empresa.Carteira.Ie.Numero.ToStringOrEmpty(),
                    Itens = inventario.Itens.ProjectedAsCollectionDto()
                };
            }
            // Callers get an object of the DTO type instead of a null reference.
            return new InventarioDtoNull();
        }

        public static IEnumerable<InventarioItemDto> ProjectedAsCollectionDto(this IEnumerable<InventarioItem> itens)
        {
            // When the list built from itens has no elements, an empty sequence is returned and no
            // projection is attempted.
            if (itens.ToListEmptyWhenNull().Any())
            {
                // Select is lazy, so the items are mapped each time the result is enumerated, not
                // here.
                return itens.Select(ProjectedAsDto);
            }
            // This compiles as an InventarioItemDto sequence because IEnumerable is covariant and
            // the Null type stands in for the DTO type.
            return Enumerable.Empty<InventarioItemDtoNull>();
        }

        /// <summary>
        /// The NCM code and the product reference are read through ProdutoEmpresa, so every
        /// non-null item needs a ProdutoEmpresa, and it needs NcmNbs for the NCM code.
        /// </summary>
        private static InventarioItemDto ProjectedAsDto(this InventarioItem inventarioItem)
        {
            if (!HelperObject.IsNull(inventarioItem))
            {
                return new InventarioItemDto()
                {
                    Quantidade = inventarioItem.Quantidade,
                    Preco = inventarioItem.Preco,
                    Aliquota = inventarioItem.Aliquota,
                    Total = inventarioItem.Total,
                    Tributacao = inventarioItem.Tributacao,
                    CodigoBarras = inventarioItem.CodigoBarras.ToStringEmptyWhenNull(),
                    CodigoContabil = inventarioItem.CodigoContabil.ToStringEmptyWhenNull(),
                    CodigoInterno = inventarioItem.CodigoInterno.ToStringEmptyWhenNull(),
                    CodigoNCM = inventarioItem.ProdutoEmpresa.NcmNbs.Codigo.ToStringEmptyWhenNull(),
                    Descricao = inventarioItem.Descricao.ToStringEmptyWhenNull(),
                    TipoItem = inventarioItem.TipoItem.ToStringEmptyWhenNull(),
                    ProdutoEmpresaReferencia = inventarioItem.ProdutoEmpresa.Id.ToString(),
                    UnidadeMedida = inventarioItem.UnidadeMedida.ToStringEmptyWhenNull(),
                    CsosnCst = inventarioItem.CsosnCst,
                };
            }
            // A null item becomes a Null DTO rather than being skipped, so the output has as many
            // entries as the input.
            return new InventarioItemDtoNull();
        }
    }
}
