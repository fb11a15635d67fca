using MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos;
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Produtos;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Application.Core.Projections.CadastrosProjection.ProdutosServicos
{
    public static class ProdutoProjection
    {
        public static ProdutoDto ProjectedAsProdutoDto(this Produto produto)
        {
            if (HelperObject.IsNull(produto))
                return new ProdutoDtoNull();

            // Each of the three GLP percentages falls back to decimal.Zero whenever the GLP view
            // of the product is null. The two reference fields are turned into strings with
            // ToStringEmptyWhenDefault.
            var produtoDto = new ProdutoDto
            {
                CodigoBarras = HelperString.ToStringEmptyWhenNull(produto.CodigoBarras),
                CodigoBarrasTributavel = HelperString.ToStringEmptyWhenNull(produto.CodigoBarrasTributavel),
                Imagem = HelperByte.ToArrayByteEmptyWhenNull(produto.Imagem),
                PesoLiquido = produto.PesoLiquido,
                PesoBruto = produto.PesoBruto,
                Pesavel = produto.Pesavel,
                Marca = produto.Marca.ProjectedAsDto(),
                CodigoFabricante = HelperString.ToStringEmptyWhenNull(produto.CodigoFabricante),
                Linha = produto.Linha.ProjectedAsDto(),
                IntervaloValidade = produto.IntervaloValidade.ProjectAsDto(),
                Medicamento = HelperObject.To<Medicamento>(produto).ProjectedAsDto(),

                PercentualGlp = HelperObject.To<GLP>(produto)?.Percentual ?? decimal.Zero,
                PercentualGlpNacional = HelperObject.To<GLP>(produto)?.PercentualNacional ?? decimal.Zero,
                PercentualGlpImportado = HelperObject.To<GLP>(produto)?.PercentualImportado ?? decimal.Zero,

                CodigoIMendes = HelperString.ToStringEmptyWhenNull(produto.CodigoIMendes),
                DescricaoIMendes = HelperString.ToStringEmptyWhenNull(produto.DescricaoIMendes),
                Refeicao = produto.Refeicao,
                InativarSaneamento = produto.InativarSaneamento,
                InativarSaneamentoAutomatizado = produto.InativarSaneamentoAutomatizado,
                CodigoBarrasArtificial = produto.CodigoBarrasArtificial,
                CodigosBarrasAlternativos = produto.CodigosBarrasAlternativos.ProjectedAsCollectionDto(),
                FatoresConversaoSaida = produto.FatoresConversaoSaida.ProjectedAsCollectionDto(),
                InformacaoNutricionalReferencia = produto.InformacaoNutricionalReferencia.ToStringEmptyWhenDefault(),
                InformacaoExtraReferencia = produto.InformacaoExtraReferencia.ToStringEmptyWhenDefault(),
                PrecoUnitarioApresentacao = produto.PrecoUnitarioApresentacao,
                QuantidadeUnidadeFarmacotecnica = produto.QuantidadeUnidadeFarmacotecnica,
                UnidadeFarmacotecnica = produto.UnidadeFarmacotecnica.ProjectedAsDto(),
            };

            HelperObject.ToDo<Composicao>(produto, composicao =>
            {
                produtoDto.Componentes = composicao.Componentes.ProjectedAsCollectionDto();
            });
            HelperObject.ToDo<Decomposicao>(produto, decomposicao =>
            {
                produtoDto.Componentes = decomposicao.Componentes.ProjectedAsCollectionDto();
            });
            // The fuel fields, namely the biodiesel blend percentage, ANP product type, origin
            // states and fuel-card code, are set only in this block. A null fuel-card code becomes
            // an empty string.
            HelperObject.ToDo<DerivadoPetroleo>(produto, derivado =>
            {
                produtoDto.PercentualMisturaBiodiesel = derivado.PercentualMisturaBiodiesel;
                produtoDto.TipoProdutoAnp = derivado.TipoProdutoAnp.ProjectedAsDto();
                produtoDto.OrigensUfCombustivel = derivado.OrigemUfCombustivel.ProjectedAsDto();
                produtoDto.CodigoCartaoCombustivel = HelperString.ToStringEmptyWhenNull(derivado.CodigoCartaoCombustivel);
            });

            return produtoDto;
        }

    }
}
