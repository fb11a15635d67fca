/*
 * Builds a price-change object (IAlteracao) from a filter DTO and a product's Preco. It chooses
 * the base value, and whether the change targets the sale price (Venda) or the cost (Custo). The
 * DTO's AlteracaoPreco is changed in place before it is morphed and passed to the factory:
 * ValorBase is always set, and Descricao is set only when a percentage rule is given.
 */
using MelriRa.Application.Core.Projections.CadastrosProjection.AlteracoesPreco;
using MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Precos;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Application.Core.Projections.CadastrosProjection.ProdutosServicos
{
    public static class AlteracaoProjection
    {
        public static IAlteracao Morfar(this FiltroAlteracaoDto filtroAlteracaoDto, Preco preco, decimal valorUltimaCompra = 0)
        {
            var factory = FluentFactory<AlteracaoFactory>.Init();

            // With no percentage rule, this is a sale-price change based on cost, so a missing or
            // zero cost gives null instead of a change.
            if (filtroAlteracaoDto.Percentual.Is<AlteracaoPercentualDtoNull>())
            {
                if (preco.Custo.IsNull() || preco.Custo.Valor == decimal.Zero)
                    return default(IAlteracao);

                filtroAlteracaoDto.AlteracaoPreco.ValorBase = preco.Custo.Valor;
                return factory.SetarAlteracaoPreco(filtroAlteracaoDto.AlteracaoPreco.Morfar())
                              .Criar<Venda>();
            }

            filtroAlteracaoDto.AlteracaoPreco.Descricao = "Alteração de preço";

            // This is checked before the Custo flag, so it wins when both are set; the base is the
            // caller's valorUltimaCompra, which is 0 if the caller omits it.
            if (filtroAlteracaoDto.Percentual.UltimaCompra || filtroAlteracaoDto.Percentual.CustoMedio)
            {
                if (preco.Custo.IsNull())
                    return default(IAlteracao);

                filtroAlteracaoDto.AlteracaoPreco.ValorBase = valorUltimaCompra;
                return factory.SetarAlteracaoPreco(filtroAlteracaoDto.AlteracaoPreco.Morfar())
                              .Criar<Custo>();
            }

            if (filtroAlteracaoDto.Percentual.Custo)
            {
                if (preco.Custo.IsNull())
                    return default(IAlteracao);

                filtroAlteracaoDto.AlteracaoPreco.ValorBase = preco.Custo.Valor;
                return factory.SetarAlteracaoPreco(filtroAlteracaoDto.AlteracaoPreco.Morfar())
                              .Criar<Custo>();
            }

            // When no flag matches, the current sale value becomes the base.
            filtroAlteracaoDto.AlteracaoPreco.ValorBase = preco.Venda.Valor;
            return factory.SetarAlteracaoPreco(filtroAlteracaoDto.AlteracaoPreco.Morfar())
                          .Criar<Venda>();
        }
    }
}
