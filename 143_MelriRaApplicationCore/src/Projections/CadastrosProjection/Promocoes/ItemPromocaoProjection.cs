/*
 * Maps promotion items between ItemPromocao and ItemPromocaoDto. It also builds an item DTO
 * directly from a company-specific product or service with a given promotional price. Null inputs
 * become ItemPromocaoDtoNull going out and null coming back. An empty collection becomes an empty
 * List<ItemPromocaoDtoNull>, which MorfarCollection tests for before converting. The reference
 * company is not on the DTO and must be passed to Morfar.
 */
namespace MelriRa.Application.Core.Projections.CadastrosProjection.Promocoes
{
    using System.Collections.Generic;
    using System.Linq;
    using MelriRa.Application.Main.Dto.Cadastros.Promocoes;
    using MelriRa.Domain.Core;
    using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Precos;
    using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Promocoes;
    using MelriRa.Infrastructure.Crosscutting;
    using MelriRa.Infrastructure.Crosscutting.Helper;

    public static class ItemPromocaoProjection
    {
        public static ItemPromocaoDto ProjectedAsDto(this ItemPromocao itemPromocao)
        {
            if (!itemPromocao.IsNull())
            {
                // Only the two prices are copied here. The product identification fields are
                // filled only by ProjectedAsItemPromocaoDto.
                return new ItemPromocaoDto
                {
                    PrecoPromocional = itemPromocao.PrecoPromocional,
                    PrecoReferencia = itemPromocao.PrecoReferencia.ToStringEmptyWhenDefault(),
                };
            }

            return new ItemPromocaoDtoNull();
        }

        public static IEnumerable<ItemPromocaoDto> ProjectedAsCollectionDto(this IEnumerable<ItemPromocao> itensPromocao)
        {
            var itemsIterator = itensPromocao.ToListEmptyWhenNull();

            if (itemsIterator.Any())
            {
                return itemsIterator.Select(ProjectedAsDto);
            }

            var promocoes = new List<ItemPromocaoDtoNull>();
            return promocoes;
        }

        public static ItemPromocao Morfar(this ItemPromocaoDto itemPromocaoDto, string empresaReferencia)
        {
            if (!itemPromocaoDto.Is<ItemPromocaoDtoNull>())
            {
                // empresaReferencia comes from the argument, not the DTO, so every item in a
                // collection gets the same company.
                return FluentFactory<ItemPromocaoFactory>.Init()
                    .SetarPrecoPromocional(itemPromocaoDto.PrecoPromocional)
                    .SetarEmpresaReferencia(empresaReferencia)
                    .SetarPrecoReferencia(itemPromocaoDto.PrecoReferencia)
                    .Criar();
            }

            return null;
        }

        public static IEnumerable<ItemPromocao> MorfarCollection(this IEnumerable<ItemPromocaoDto> itensPromocao, string empresaReferencia)
        {
            // When the check matches, the result is null rather than an empty sequence. Otherwise
            // Select is deferred: Morfar runs, with empresaReferencia captured, each time the
            // result is enumerated, and it yields null for any ItemPromocaoDtoNull element.
            if (!itensPromocao.Is<IEnumerable<ItemPromocaoDtoNull>>())
            {
                return itensPromocao.Select(x => Morfar(x, empresaReferencia));
            }

            return null;
        }

        public static ItemPromocaoDto ProjectedAsItemPromocaoDto(this Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.ProdutoServicoEmpresa produtoServicoEmpresa, decimal precoPromocional)
        {
            if (!produtoServicoEmpresa.IsNull())
            {
                // ProdutoServico and Preco are dereferenced directly and must be non-null.
                // CodigoBarras is empty when ProdutoServico does not convert to Produto.
                // Non-printable characters are removed from the description. Preco falls back to
                // zero when there is no Venda price.
                var dto = new ItemPromocaoDto
                {
                    PrecoPromocional = precoPromocional,
                    PrecoReferencia = produtoServicoEmpresa.PrecoReferencia.ToStringEmptyWhenDefault(),
                    IdProdutoServico = produtoServicoEmpresa.Id.ToStringEmptyWhenDefault(),
                    CodigoInterno = produtoServicoEmpresa.ProdutoServico.CodigoInterno.ToStringEmptyWhenNull(),
                    CodigoBarras = produtoServicoEmpresa.ProdutoServico.To<Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Produtos.Produto>()?.CodigoBarras.ToStringEmptyWhenNull() ?? string.Empty,
                    Descricao = produtoServicoEmpresa.ProdutoServico.Descricao.ToStringEmptyWhenNull().RemoverCaracteresNaoImprimiveis(),
                    Preco = produtoServicoEmpresa.Preco.Venda?.Valor ?? decimal.Zero
                };

                return dto;
            }

            return new ItemPromocaoDtoNull();
        }
    }
}
