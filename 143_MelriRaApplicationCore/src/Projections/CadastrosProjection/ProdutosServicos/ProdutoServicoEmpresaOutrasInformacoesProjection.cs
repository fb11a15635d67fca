/*
 * Builds the DTO for a product's company-level extra information. Each history, stock and
 * raw-material collection goes to its own collection projection, and the stock movement balance is
 * mapped inline into a turnover DTO. The reservation summary is already a DTO and is passed
 * through unchanged. The outer method reads its argument's properties directly, so it needs a
 * non-null instance. The balance mapping returns a RotatividadeDtoNull when the balance is null.
 */
namespace MelriRa.Application.Core.Projections.CadastrosProjection.ProdutosServicos
{
    using Application.Main.Dto.Cadastros.ProdutosServicos;
    using MelriRa.Infrastructure.Crosscutting.Helper;
    using Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Estoques.Quantidades;
    using Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Produtos;
    using Projections.IndustriasProjection.EstoquesFisico;
    using Projections.IndustriasProjection.FichasTecnicas;
    using System.Linq;

    public static class ProdutoServicoEmpresaOutrasInformacoesProjection
    {
        public static ProdutoServicoEmpresaOutrasInformacoesDto ProjectedAsDto(this ProdutoServicoEmpresaOutrasInformacoes outrasInformacoes)
        {
            // Cost and sale price histories both use PrecoHistoricoProjection. Rotatividade calls
            // the balance overload below. A null reservation summary is replaced by an empty
            // sequence, so this DTO field is never null.
            return new ProdutoServicoEmpresaOutrasInformacoesDto
            {
                HistoricoAcumuladoPessoas = HistoricoAcumuladoPessoaProjection.ProjectedAsCollectionDto(outrasInformacoes.HistoricoAcumuladoPessoas),
                HistoricoPrecoCusto = PrecoHistoricoProjection.ProjectedAsCollectionDto(outrasInformacoes.HistoricosPrecoCusto),
                HistoricoPrecoVenda = PrecoHistoricoProjection.ProjectedAsCollectionDto(outrasInformacoes.HistoricosPrecoVenda),
                Rotatividade = outrasInformacoes.Rotatividade.ProjectedAsDto(),
                EstoquesEmpresa = EstoqueEmpresaProjection.ProjectedAsCollectionDto(outrasInformacoes.EstoquesEmpresa),
                EstoquesFisicosProduto = EstoqueFisicoQuantidadeProjection.ProjectedAsCollectionDto(outrasInformacoes.EstoquesFisicosProduto),
                MateriasPrimas = MateriaPrimaProjection.ProjectedAsMateriaPrimaCollectionDto(outrasInformacoes.MateriasPrimas),
                ResumoMovimentacoesReservas = outrasInformacoes.ResumoMovimentacoesReservas ?? Enumerable.Empty<MovimentacaoResumoReservaDto>()
            };
        }

        /// <summary>
        /// Copies the balance's quantities and totals one to one into a RotatividadeDto. The
        /// source's TotalEntradas and TotalSaidas land in TotalEntrada and TotalSaida.
        /// </summary>
        public static RotatividadeDto ProjectedAsDto(this EstoqueQuantidadeMovimentadaSaldo estoqueQuantidadeMovimentadaSaldo)
        {
            // A null balance gets the null-object DTO instead of null, so Rotatividade on the
            // outer DTO is always an instance.
            if (!estoqueQuantidadeMovimentadaSaldo.IsNull())
            {
                // Nothing is computed or rounded here. The DTO carries whatever the domain balance
                // already holds, including the reserved, production, fuel and adjustment
                // quantities.
                return new RotatividadeDto
                {
                    QuantidadeSaldo = estoqueQuantidadeMovimentadaSaldo.QuantidadeSaldo,
                    QuantidadeEntrada = estoqueQuantidadeMovimentadaSaldo.QuantidadeEntrada,
                    QuantidadeInicial = estoqueQuantidadeMovimentadaSaldo.QuantidadeInicial,
                    QuantidadeSaida = estoqueQuantidadeMovimentadaSaldo.QuantidadeSaida,
                    TotalEntrada = estoqueQuantidadeMovimentadaSaldo.TotalEntradas,
                    TotalSaida = estoqueQuantidadeMovimentadaSaldo.TotalSaidas,
                    TotalSaldo = estoqueQuantidadeMovimentadaSaldo.TotalSaldo,
                    QuantidadeReservada = estoqueQuantidadeMovimentadaSaldo.QuantidadeReservada,
                    QuantidadeReservadaProducao = estoqueQuantidadeMovimentadaSaldo.QuantidadeReservadaProducao,
                    QuantidadeSaidaCombustivel = estoqueQuantidadeMovimentadaSaldo.QuantidadeSaidaCombustivel,
                    QuantidadeRetornoCombustivel = estoqueQuantidadeMovimentadaSaldo.QuantidadeRetornoCombustivel,
                    QuantidadeComposicao = estoqueQuantidadeMovimentadaSaldo.QuantidadeComposicao,
                    QuantidadeProduzida = estoqueQuantidadeMovimentadaSaldo.QuantidadeProduzida,
                    QuantidadeMateriaPrima = estoqueQuantidadeMovimentadaSaldo.QuantidadeMateriaPrima,
                    QuantidadeRetornoProducao = estoqueQuantidadeMovimentadaSaldo.QuantidadeRetornoProducao,
                    QuantidadeDesmontada = estoqueQuantidadeMovimentadaSaldo.QuantidadeDesmontada,
                    QuantidadeAjustadaEntrada = estoqueQuantidadeMovimentadaSaldo.QuantidadeAjustadaEntrada,
                    QuantidadeAjustadaSaida = estoqueQuantidadeMovimentadaSaldo.QuantidadeAjustadaSaida
                };
            }

            return new RotatividadeDtoNull();
        }
    }
}
