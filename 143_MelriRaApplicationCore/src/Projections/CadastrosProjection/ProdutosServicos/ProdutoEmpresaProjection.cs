/*
 * Builds the ProdutoEmpresaDto that holds a product's per-company data: stock, location, label
 * price reference, last purchase and sale, average cost and state tax codes. Nested objects go
 * through their own projections, and text codes become empty strings when missing. A produced
 * product also gets its technical sheet projected.
 */
using MelriRa.Application.Core.Projections.IndustriasProjection.FichasTecnicas;
using MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos;
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Produtos;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Application.Core.Projections.CadastrosProjection.ProdutosServicos
{
    public static class ProdutoEmpresaProjection
    {
        public static ProdutoEmpresaDto ProjectedProdutoEmpresaAsDto(this ProdutoEmpresa produtoEmpresa)
        {
            // The cast gives both branches of the conditional the ProdutoEmpresaDto type. A null
            // input yields the ProdutoEmpresaDtoNull marker with no fields copied.
            var produtoEmpresaDto = produtoEmpresa.IsNull()
                ? (ProdutoEmpresaDto)new ProdutoEmpresaDtoNull()
                : new ProdutoEmpresaDto
                {
                    Estoque = produtoEmpresa.Estoque.ProjectedAsDto(),
                    Localizacao = produtoEmpresa.Localizacao.ProjectedAsDto(),
                    NumeroFichaConteudoImportacao = produtoEmpresa.NumeroFichaConteudoImportacao.ToStringEmptyWhenNull(),
                    ReferenciaPrecoEtiqueta = produtoEmpresa.ReferenciaPrecoEtiqueta.ProjectAsDto(),
                    ValorPrecoUltimaCompra = produtoEmpresa.PrecoUltimaCompra,
                    DataUltimaCompra = produtoEmpresa.DataUltimaCompra,
                    DataUltimaVenda = produtoEmpresa.DataUltimaVenda,
                    ValorCustoMedio = produtoEmpresa.ValorCustoMedio,
                    CodigoEspecificadorSubstituicaoTributaria = produtoEmpresa.CodigoEspecificadorSubstituicaoTributaria.ToStringEmptyWhenNull(),
                    CodigoBeneficioFiscalUf = produtoEmpresa.CodigoBeneficioFiscalUf.ToStringEmptyWhenNull(),
                    SistematicaAtacadista = produtoEmpresa.SistematicaAtacadista,
                    CodigoBeneficioFiscalCreditoPresumido = produtoEmpresa.CodigoBeneficioFiscalCreditoPresumido.ToStringEmptyWhenNull(),
                    PercentualCreditoPresumido = produtoEmpresa.PercentualCreditoPresumido,
                    CodigoInformacaoAdicionalUf = produtoEmpresa.CodigoInformacaoAdicionalUf.ToStringEmptyWhenNull(),
                    CodigoItemIndiceParticipacaoMunicipio = produtoEmpresa.CodigoItemIndiceParticipacaoMunicipio.ToStringEmptyWhenNull(),
                    Tara = produtoEmpresa.Tara,
                    DataUltimaAlteracaoTributacaoEstadual = produtoEmpresa.DataUltimaAlteracaoTributacaoEstadual,
                    TributacaoEstadualReferencia = produtoEmpresa.TributacaoEstadualReferencia.ToStringEmptyWhenDefault(),
                    TributacaoIsReferencia = produtoEmpresa.TributacaoIsReferencia.ToStringEmptyWhenDefault(),
                    VasilhameProdutoServicoEmpresaReferencia = produtoEmpresa.VasilhameReferencia.ToStringEmptyWhenNull()
                };

            // This runs after the base mapping so it can add to the DTO already chosen. Only a
            // ProdutoProduzidoEmpresa fills FichaTecnica; other products leave that field as it
            // was.
            produtoEmpresa.ToDo<ProdutoProduzidoEmpresa>(produtoProduzidoEmpresa => produtoEmpresaDto.FichaTecnica = produtoProduzidoEmpresa.FichaTecnica.ProjectedAsDto());

            return produtoEmpresaDto;
        }
    }
}
