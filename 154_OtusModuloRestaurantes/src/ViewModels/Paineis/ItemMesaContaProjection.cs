/*
 * Extension methods that turn restaurant table-account view models into DTOs: order items, their
 * add-ons, their components, and quick-menu add-ons and components. Each public collection method
 * turns the input into a list and maps every element through a private per-item projection of the
 * same name. Missing optional data becomes an empty string or zero instead of null. Quick-menu
 * add-ons are priced by group: a group flagged for the highest value gives every item the highest
 * price in it, and otherwise each item uses its own price less any benefit discount.
 */
using MelriRa.Application.Main.Dto.Auxiliares.Restaurantes;
using MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos;
using MelriRa.Domain.Core;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MongoDB.Bson;
using Otus.Infraestrutura.ViewModels.MenuRapido;
using Otus.Infraestrutura.ViewModels.Restaurante;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Otus.Modulo.Restaurantes.ViewModels.Paineis
{
    /// <summary>
    /// Stateless extension class; every projection reads only its argument and builds a new DTO.
    /// </summary>
    public static class ItemMesaContaProjection
    {
        public static IEnumerable<ItemMesaContaDto> ProjectedAsCollectionDto(this IEnumerable<ItemMesaContaViewModel> itens)
        {
            // A null input becomes an empty list, so the check below handles both null and empty.
            var itensList = itens.ToListEmptyWhenNull();

            if (!itensList.Any())
                return Enumerable.Empty<ItemMesaContaDto>();

            // Select is deferred, so each enumeration of the result projects the items again.
            return itensList.Select(x => x.ProjectedAsDto());
        }

        /// <summary>
        /// Prefers the product's commission and falls back to the waiter's. Example: product 0 and
        /// waiter 5 gives 5; product 3 and waiter 5 gives 3. A missing product or waiter counts as
        /// 0.
        /// </summary>
        private static decimal ObterPercentualComissao(ItemMesaContaViewModel itemMesaContaViewModel)
        {
            var percentualComissaoProduto = itemMesaContaViewModel.ProdutoEmpresa?.PercentualComissao ?? 0;
            // The product value counts only when it is above zero, so a negative product
            // commission also falls back to the waiter.
            return percentualComissaoProduto <= 0 ? itemMesaContaViewModel.Garcom?.PercentualComissao ?? 0 : percentualComissaoProduto;
        }

        /// <summary>
        /// Requires ProdutoEmpresa, its ProdutoServico and UnidadeMedida, Garcom and Observacoes to
        /// be non-null, because they are read without null checks. The customer, printer and add-on
        /// or component fields fall back to empty values when absent.
        /// </summary>
        private static ItemMesaContaDto ProjectedAsDto(this ItemMesaContaViewModel itemMesaContaViewModel)
        {
            // Situacao is always set to Normal here, whatever state the source item had.
            var itemMesaContaDto = new ItemMesaContaDto
            {
                ProdutoServicoEmpresaReferencia = itemMesaContaViewModel.ProdutoEmpresa.Id.ToString(),
                NumeroMesaConta = itemMesaContaViewModel.NumeroMesaConta,
                NumeroMesa = itemMesaContaViewModel.NumeroMesa,
                PessoaId = itemMesaContaViewModel.PessoaRestaurante?.Id.ToStringEmptyWhenNull() ?? string.Empty,
                PessoaCelular = itemMesaContaViewModel.PessoaRestaurante?.Celular.ToStringEmptyWhenNull() ?? string.Empty,
                PessoaNome = itemMesaContaViewModel.PessoaRestaurante?.Nome.ToStringEmptyWhenNull() ?? string.Empty,
                PessoaCpf = itemMesaContaViewModel.PessoaRestaurante?.Cpf.ToStringEmptyWhenNull() ?? string.Empty,
                GarcomReferencia = itemMesaContaViewModel.Garcom.PessoaReferencia,
                PercentualComissao = ObterPercentualComissao(itemMesaContaViewModel),
                Quantidade = itemMesaContaViewModel.Quantidade,
                Observacoes = itemMesaContaViewModel.Observacoes.Itens.ToListEmptyWhenNull(),
                Impresso = itemMesaContaViewModel.Impresso,
                Cancelado = itemMesaContaViewModel.Cancelado,
                DataHora = itemMesaContaViewModel.DataHora,
                NumeroMesaContaOrigem = itemMesaContaViewModel.NumeroMesaContaOrigem,
                Descricao = itemMesaContaViewModel.Descricao,
                Codigo = itemMesaContaViewModel.ProdutoEmpresa.ProdutoServico.CodigoInterno,
                Unidade = itemMesaContaViewModel.ProdutoEmpresa.ProdutoServico.UnidadeMedida.Sigla,
                ValorUnitario = itemMesaContaViewModel.ValorUnitario,
                Situacao = SituacaoMesaConta.Normal,
                ImpressoraReferencia = itemMesaContaViewModel.Impressora.IsNotNull()
                                        ? itemMesaContaViewModel.Impressora.Id.ToString()
                                        : String.Empty,
                ImpressoraProdutoReferencia = itemMesaContaViewModel.ImpressoraProduto.IsNotNull()
                    ? itemMesaContaViewModel.ImpressoraProduto.Id.ToString()
                    : String.Empty,
                Id = itemMesaContaViewModel.Id.ToStringEmptyWhenNull(),
                GeradoItemPedido = itemMesaContaViewModel.GeradoItemPedido,
                Adicionais = itemMesaContaViewModel.Adicionais?.Itens ?? Enumerable.Empty<ItemMesaContaAdicionalDto>(),
                ComponentesRemovidos = itemMesaContaViewModel.ComponentesRemovidos?.Itens ?? Enumerable.Empty<ComponenteDto>(),
                DepartamentoReferencia = itemMesaContaViewModel.DepartamentoReferencia.ToStringEmptyWhenNull(),
                PessoaTabelaPrecoReferencia = itemMesaContaViewModel.PessoaRestaurante?.TabelaPrecoReferencia.ToStringEmptyWhenNull() ?? string.Empty,
                PessoaTabelaPrecoDescricao = itemMesaContaViewModel.PessoaRestaurante?.TabelaPrecoDescricao.ToStringEmptyWhenNull() ?? string.Empty,
                ItemBase = itemMesaContaViewModel.ItemBase,
                NomeUsuarioAutorizouCancelamento = itemMesaContaViewModel.NomeUsuarioAutorizouCancelamento.ToStringEmptyWhenNull(),
                ResumoPedido = itemMesaContaViewModel.ResumoPedido.ToStringEmptyWhenNull()

            };          

            // Adicionais and ComponentesRemovidos reuse the source Itens sequences directly rather
            // than copying them.
            return itemMesaContaDto;
        }

        /// <summary>
        /// Same null and empty guard as the order-item overload, here for add-ons.
        /// </summary>
        public static IEnumerable<ItemMesaContaAdicionalDto> ProjectedAsCollectionDto(this IEnumerable<ItemAdicionalViewModel> itens)
        {
            // A null input becomes an empty list.
            var itensList = itens.ToListEmptyWhenNull();

            if (!itensList.Any())
                return Enumerable.Empty<ItemMesaContaAdicionalDto>();

            // The result is deferred and is projected again on each enumeration.
            return itensList.Select(x => x.ProjectedAsDto());
        }

        /// <summary>
        /// When To&lt;ItemAdicionalSelecionadoViewModel&gt;() yields null, every field read through
        /// it falls back to an empty string or 0m. DescricaoTela always comes from the base view
        /// model.
        /// </summary>
        private static ItemMesaContaAdicionalDto ProjectedAsDto(this ItemAdicionalViewModel itemAdicionalViewModel)
        {
            // PrecoUnitario takes the product's current sale price with no price table applied,
            // unlike the quick-menu overload below.
            var itemMesaContaAdicionalDto = new ItemMesaContaAdicionalDto
            {
                ProdutoEmpresaReferencia = itemAdicionalViewModel.To<ItemAdicionalSelecionadoViewModel>()?.ItemAdicional.ProdutoEmpresaReferencia.ToString() ??
                                            string.Empty,
                Quantidade = itemAdicionalViewModel.To<ItemAdicionalSelecionadoViewModel>()?.Quantidade ?? 0m,
                PrecoUnitario = itemAdicionalViewModel.To<ItemAdicionalSelecionadoViewModel>()?.ItemAdicional.ProdutoServicoEmpresa.Preco.PrecoVendaVigente ?? 0m,
                DescricaoTela = itemAdicionalViewModel.Descricao,
                ImpressoraCaminho = itemAdicionalViewModel.To<ItemAdicionalSelecionadoViewModel>()?.ImpressoraProduto?.Caminho ?? string.Empty,
                ImpressoraDescricao = itemAdicionalViewModel.To<ItemAdicionalSelecionadoViewModel>()?.ImpressoraProduto?.Descricao ?? string.Empty,
                ImpressoraReferencia = itemAdicionalViewModel.To<ItemAdicionalSelecionadoViewModel>()?.ImpressoraProduto?.Id.ToStringEmptyWhenDefault() ?? string.Empty
            };

            return itemMesaContaAdicionalDto;
        }

        /// <summary>
        /// Component overload with the same null and empty guard.
        /// </summary>
        public static IEnumerable<ComponenteDto> ProjectedAsCollectionDto(this IEnumerable<ItemComponenteViewModel> itens)
        {
            var itensList = itens.ToListEmptyWhenNull();

            // Enumerable.Empty<ComponenteDtoNull>() fits the IEnumerable<ComponenteDto> return
            // type through covariance, so ComponenteDtoNull derives from ComponenteDto.
            if (!itensList.Any())
                return Enumerable.Empty<ComponenteDtoNull>();

            return itensList.Select(x => x.ProjectedAsDto());
        }

        /// <summary>
        /// Quantidade and Percentual start at zero, and the handlers below overwrite them. A field
        /// no handler sets stays zero.
        /// </summary>
        private static ComponenteDto ProjectedAsDto(this ItemComponenteViewModel viewModel)
        {
            var dto = new ComponenteDto()
            {
                Quantidade = 0M,
                Percentual = 0M,
                EstoqueReferencia = string.Empty,
                ProdutoReferencia = viewModel.Dto.ProdutoReferencia.ToStringEmptyWhenDefault(),
                Opcional = viewModel.Dto.Opcional,
                ProdutoDescricao = viewModel.ProdutoDescricao.ToStringEmptyWhenNull()
            };
            // The handler is typed for Componente and copies its Quantidade.
            viewModel.Dto.ToDo((MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Produtos.Componente componente) =>
            {
                dto.Quantidade = componente.Quantidade;
            });

            // The handler is typed for ComponentePercentual and copies its Percentual.
            viewModel.Dto.ToDo((MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Produtos.ComponentePercentual componente) =>
            {
                dto.Percentual = componente.Percentual;
            });

            return dto;
        }

        /// <summary>
        /// There is no null guard here: a null sequence makes GroupBy throw, and every item needs a
        /// non-null Grupo. Items are grouped by the highest-value flag and the menu group, then
        /// flattened so that each item travels with its group. For flagged groups, precoUnitario is
        /// the maximum sale price among the group's items, each priced under its own group's price
        /// table. Example: flagged group items priced 8 and 12 both get 12. Unflagged groups pass
        /// 0. ToList runs the projection at once. The output follows group order, not input order.
        /// </summary>
        public static IEnumerable<ItemMesaContaAdicionalDto> ProjectedAsCollectionDto(this IEnumerable<ItemMenuRapidoAdicionalViewModel> itens)
        {
            return itens.GroupBy(x => new { x.Grupo.UtilizarItemMaiorValor, x.Grupo.GrupoMenuReferencia })
                .SelectMany(agrupamentoUtilizarItemMaiorValor => agrupamentoUtilizarItemMaiorValor,
                    (agrupamentoUtilizarItemMaiorValor, itemMenuRapidoAdicionalViewModel) =>
                        new { agrupamentoUtilizarItemMaiorValor, itemMenuRapidoAdicionalViewModel })
                .Select(e => new
                {
                    e,
                    precoUnitario = e.agrupamentoUtilizarItemMaiorValor.Key.UtilizarItemMaiorValor
                        ? e.agrupamentoUtilizarItemMaiorValor.Max(x => x.ItemAdicionalMenuRapido.ProdutoServicoEmpresa.Preco.SetarTabelaPreco(x.Grupo.TabelaPrecoReferencia).PrecoVendaVigente)
                        : 0
                }).Select(x => x.e.itemMenuRapidoAdicionalViewModel.ProjectedAsDto(x.precoUnitario)).ToList();
        }

        /// <summary>
        /// A positive precoUnitario, the group's highest value, wins. Otherwise a positive
        /// ValorDescontarBeneficio is subtracted from the current sale price, and with no benefit
        /// the plain current price is used, or 0 when no price exists.
        /// </summary>
        private static ItemMesaContaAdicionalDto ProjectedAsDto(this ItemMenuRapidoAdicionalViewModel itemAdicionalViewModel,
            decimal precoUnitario)
        {
            // The product is priced under the group's price table, or ObjectId.Empty when the item
            // isn't a selected quick-menu add-on.
            var produtoEmpresa =
                itemAdicionalViewModel.To<ItemMenuRapidoAdicionalSelecionadoViewModel>()
                    ?.ItemAdicionalMenuRapido.ProdutoServicoEmpresa.SetarTabelaPreco(itemAdicionalViewModel.To<ItemMenuRapidoAdicionalSelecionadoViewModel>()?.Grupo.TabelaPrecoReferencia ?? ObjectId.Empty);

            // When ValorDescontarBeneficio is null, the comparison with 0 is false, so the plain
            // current price applies.
            var itemMesaContaAdicionalDto = new ItemMesaContaAdicionalDto()
            {
                Quantidade = itemAdicionalViewModel.To<ItemMenuRapidoAdicionalSelecionadoViewModel>()?.Quantidade ?? 0m,
                PrecoUnitario = precoUnitario <= 0 ? 
                                itemAdicionalViewModel.To<ItemMenuRapidoAdicionalSelecionadoViewModel>()?.ValorDescontarBeneficio > 0 ? 
                                     AplicarDescontoBeneficio(itemAdicionalViewModel.To<ItemMenuRapidoAdicionalSelecionadoViewModel>()?.ValorDescontarBeneficio ?? 0, 
                                         produtoEmpresa?.Preco?.PrecoVendaVigente ?? 0) : produtoEmpresa?.Preco?.PrecoVendaVigente ?? 0 : precoUnitario,
                DescricaoTela = itemAdicionalViewModel.Descricao,
                ProdutoEmpresaReferencia = itemAdicionalViewModel.To<ItemMenuRapidoAdicionalSelecionadoViewModel>()?.ItemAdicionalMenuRapido.ProdutoEmpresaReferencia.ToString() ?? string.Empty,
                ImpressoraCaminho = itemAdicionalViewModel.To<ItemMenuRapidoAdicionalSelecionadoViewModel>()?.ImpressoraProduto?.Caminho ?? string.Empty,
                ImpressoraDescricao = itemAdicionalViewModel.To<ItemMenuRapidoAdicionalSelecionadoViewModel>()?.ImpressoraProduto?.Descricao ?? string.Empty,
                ImpressoraReferencia = itemAdicionalViewModel.To<ItemMenuRapidoAdicionalSelecionadoViewModel>()?.ImpressoraProduto?.Id.ToStringEmptyWhenDefault() ?? string.Empty,
                TabelaPrecoReferencia = itemAdicionalViewModel.To<ItemMenuRapidoAdicionalSelecionadoViewModel>()?.Grupo.TabelaPrecoReferencia.ToStringEmptyWhenDefault() ?? string.Empty
            };

            // TabelaPrecoReferencia is empty when no selected item exists or the table id is the
            // default.
            return itemMesaContaAdicionalDto;
        }

        /// <summary>
        /// Quick-menu component overload, with the same null and empty guard as the order-item
        /// components.
        /// </summary>
        public static IEnumerable<ComponenteDto> ProjectedAsCollectionDto(this IEnumerable<ItemMenuRapidoComponenteViewModel> itens)
        {
            var itensList = itens.ToListEmptyWhenNull();

            // The covariant empty result matches the ItemComponenteViewModel overload.
            if (!itensList.Any())
                return Enumerable.Empty<ComponenteDtoNull>();

            return itensList.Select(x => x.ProjectedAsDto());
        }

        /// <summary>
        /// Mirrors the ItemComponenteViewModel projection: zero defaults, then the type-specific
        /// handlers fill in Quantidade or Percentual.
        /// </summary>
        private static ComponenteDto ProjectedAsDto(this ItemMenuRapidoComponenteViewModel viewModel)
        {
            var dto = new ComponenteDto()
            {
                Quantidade = 0M,
                Percentual = 0M,
                EstoqueReferencia = string.Empty,
                ProdutoReferencia = viewModel.Dto.ProdutoReferencia.ToStringEmptyWhenDefault(),
                Opcional = viewModel.Dto.Opcional,
                ProdutoDescricao = viewModel.ProdutoDescricao.ToStringEmptyWhenNull()
            };
            // Copies Quantidade only through the Componente-typed handler.
            viewModel.Dto.ToDo((MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Produtos.Componente componente) =>
            {
                dto.Quantidade = componente.Quantidade;
            });

            // Copies Percentual only through the ComponentePercentual-typed handler.
            viewModel.Dto.ToDo((MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Produtos.ComponentePercentual componente) =>
            {
                dto.Percentual = componente.Percentual;
            });

            return dto;
        }

        /// <summary>
        /// Subtracts the benefit from the unit price and clamps at zero. Example: price 20 and
        /// benefit 5 give 15; price 20 and benefit 25 give 0, not -5.
        /// </summary>
        private static decimal AplicarDescontoBeneficio(decimal valorDescontarBeneficio, decimal precoUnitario)
        {
            var valor = precoUnitario - valorDescontarBeneficio;
            
            return valor <= 0 ? 0 : valor;
        }
    }
}
