/*
 * Projects a product–supplier relation into its DTO, mapping the supplier and, for the
 * RelacaoProdutoServicoEmpresaFornecedor kind only, its list of items.
 */
using MelriRa.Application.Core.Projections.CadastrosProjection.Pessoas;
using MelriRa.Application.Main.Dto.Cadastros.RelacoesProdutoFornecedor;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.RelacoesProdutoFornecedor;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Application.Core.Projections.CadastrosProjection.RelacoesProdutoFornecedor
{
    public static class RelacaoProdutoFornecedorProjection
    {
        public static RelacaoProdutoFornecedorDto ProjectedAsDto(
            this RelacaoProdutoFornecedor relacaoProdutoFornecedor)
        {
            // A null relation yields RelacaoProdutoFornecedorDtoNull rather than null.
            if (relacaoProdutoFornecedor.IsNull())
            {
                return new RelacaoProdutoFornecedorDtoNull();
            }

            var dto = new RelacaoProdutoFornecedorDto
            {
                Fornecedor = relacaoProdutoFornecedor.Fornecedor.ProjectedAsDto(),
            };

            // Itens is assigned only when the relation is a
            // RelacaoProdutoServicoEmpresaFornecedor; for any other kind the DTO keeps whatever
            // Itens value it was created with.
            relacaoProdutoFornecedor.ToDo<RelacaoProdutoServicoEmpresaFornecedor>(x =>
            {
                dto.Itens = x.Itens.ProjectedAsCollectionDto();
            });

            return dto;
        }
    }
}
