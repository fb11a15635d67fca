/*
 * Tracks quantities sold under a product's special condition and turns completed thresholds into
 * line discounts on ItemDto objects. CondicoesEspeciais is the shared state: it holds quantities
 * per product reference that have not yet reached the condition's threshold. Both
 * VerificarCondicaoEspecial overloads read it, clear the product's entries, and re-add the
 * remainder. RecarregarListaCondicoesEspeciais rebuilds those remainders from an existing item
 * list. All price-based discounts except the "from a quantity" modes go through
 * ProcessarDescontoCondicaoEspecial, which rejects a discount that would consume the whole line.
 */
using MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos;
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Otus.Infraestrutura.Services
{
    /// <summary>
    /// A quantity of one product that is still waiting to complete a special-condition threshold.
    /// </summary>
    public class CondicaoEspecialItem
    {
        public String ProdutoServicoEmpresaReferencia { get; set; }
        public Decimal Quantidade { get; set; }
    }

    public class CondicaoEspecialService
    {
        public CondicaoEspecialService()
        {
            CondicoesEspeciais = new List<CondicaoEspecialItem>();
        }

        /// <summary>
        /// May hold several entries for the same product reference; readers sum them, and
        /// RemoverItemDasCondicoesEspeciais deletes them all at once.
        /// </summary>
        public List<CondicaoEspecialItem> CondicoesEspeciais { get; set; }

        /// <summary>
        /// Handles only the PrecoDiferenciadoUltimoItem mode, where the discount falls on the item
        /// that completes a threshold. Items in any other mode return without changes.
        /// </summary>
        public void VerificarCondicaoEspecial(ItemDto item)
        {
            if (item.CondicaoEspecial.Is<CondicaoEspecialDtoNull>())
            {
                return;
            }

            if (item.QuantidadeInformada == 0)
            {
                return;
            }

            // Condição especial expirada
            if (!((DateTime.Now >= item.CondicaoEspecial.DataVigenciaInicial.Date) && (DateTime.Now <= item.CondicaoEspecial.DataVigenciaFinal.ToFinalDia())))
            {
                return;
            }

            // Não considera condição especial para compras
            if (!item.Saida)
            {
                return;
            }

            if (item.CondicaoEspecial.PrecoDiferenciadoUltimoItem)
            {
                // Adds what is still pending for this product to the entered quantity. For
                // example, with threshold 3, pending 2 and entered 2, the total is 4.
                Decimal quantidade = CondicoesEspeciais.Where(a => a.ProdutoServicoEmpresaReferencia == item.ProdutoServicoEmpresaReferencia).Sum(a => a.Quantidade);

                // The cast truncates, so a total of 4 with threshold 3 gives 1 completed threshold
                // and a remainder of 1.
                Int32 qtdeCondicaoEspecial = (Int32)((item.QuantidadeInformada + quantidade) / item.CondicaoEspecial.Quantidade);
                Decimal qtdeRestanteParaCondicaoEspecial = (item.QuantidadeInformada + quantidade) % item.CondicaoEspecial.Quantidade;

                // Below one threshold, the whole entered quantity is stored as pending for the
                // next item of the same product.
                if (qtdeCondicaoEspecial < 1)
                {
                    CondicoesEspeciais.Add(new CondicaoEspecialItem() { ProdutoServicoEmpresaReferencia = item.ProdutoServicoEmpresaReferencia, Quantidade = item.QuantidadeInformada });
                    return;
                }

                // This is one unit's price gap per completed threshold. With price 10, special
                // price 7 and 1 threshold, the item gets a discount of 3.
                Decimal desconto = (item.PrecoUnitarioInformado - item.CondicaoEspecial.Preco) * qtdeCondicaoEspecial;

                if (desconto >= 0)
                {
                    ProcessarDescontoCondicaoEspecial(item, desconto);
                }
                // The pending entries were consumed by this threshold, so they are cleared before
                // only the remainder is stored again.
                RemoverItemDasCondicoesEspeciais(item);

                // Adiciona quantidade restante as condições especiais caso contrário o programa entenderá que a quantidade digitada 
                // é a quantidade que foi mesclada na condição especial e irá mesclar com o item seguinte.
                if (qtdeRestanteParaCondicaoEspecial > 0)
                {
                    CondicoesEspeciais.Add(new CondicaoEspecialItem() { ProdutoServicoEmpresaReferencia = item.ProdutoServicoEmpresaReferencia, Quantidade = qtdeRestanteParaCondicaoEspecial });
                }
                return;
            }
        }

        /// <summary>
        /// Handles the modes that discount all items of the product, using the full item list. It
        /// returns true when a mode handled the item. A fractional ratio below one in
        /// PrecoDiferenciadoTodosOsItens falls through to the percentage check.
        /// </summary>
        public Boolean VerificarCondicaoEspecial(ItemDto item, IEnumerable<ItemDto> itens)
        {
            if (item.CondicaoEspecial.Is<CondicaoEspecialDtoNull>())
            {
                return false;
            }

            if (item.QuantidadeInformada == 0)
            {
                return false;
            }

            // Condição especial expirada
            if (!((DateTime.Now >= item.CondicaoEspecial.DataVigenciaInicial.Date) && (DateTime.Now <= item.CondicaoEspecial.DataVigenciaFinal.ToFinalDia())))
            {
                return false;
            }

            // Não considera condição especial para compras
            if (!item.Saida)
            {
                return false;
            }

            if (item.CondicaoEspecial.PrecoDiferenciadoTodosOsItens)
            {
                Decimal quantidade = CondicoesEspeciais.Where(a => a.ProdutoServicoEmpresaReferencia == item.ProdutoServicoEmpresaReferencia).Sum(a => a.Quantidade);

                // Unlike the other overload, this ratio is not truncated, so a total of 4 with
                // threshold 3 gives about 1.33.
                Decimal qtdeCondicaoEspecial = (item.QuantidadeInformada + quantidade) / item.CondicaoEspecial.Quantidade;
                Decimal qtdeRestanteParaCondicaoEspecial = (item.QuantidadeInformada + quantidade) % item.CondicaoEspecial.Quantidade;

                if (qtdeCondicaoEspecial < 1)
                {
                    CondicoesEspeciais.Add(new CondicaoEspecialItem() { ProdutoServicoEmpresaReferencia = item.ProdutoServicoEmpresaReferencia, Quantidade = item.QuantidadeInformada });
                }
                else
                {
                    Decimal precoDiferenciado = item.PrecoUnitarioInformado - item.CondicaoEspecial.Preco;

                    if (precoDiferenciado >= 0)
                    {
                        // The untruncated ratio times the threshold gives back the combined
                        // pending and entered quantity, up to decimal rounding. That quantity is
                        // then spread across the product's items.
                        Decimal qtde = qtdeCondicaoEspecial * item.CondicaoEspecial.Quantidade;
                        // Only items without a typed discount are candidates, so a discount set in
                        // an earlier pass excludes that item from the later sums.
                        foreach (var itemMesmoProduto in itens.Where(a => (a.ProdutoServicoEmpresaReferencia == item.ProdutoServicoEmpresaReferencia) && (a.DescontoDigitado == 0)))
                        {
                            if (qtde <= 0)
                            {
                                break;
                            }

                            // This is re-evaluated on each pass. Items given a positive discount
                            // earlier in the loop no longer count.
                            Decimal quantidadeItens = itens.Where(a => (a.ProdutoServicoEmpresaReferencia == item.ProdutoServicoEmpresaReferencia) && (a.DescontoDigitado == 0)).Sum(x => x.QuantidadeInformada);

                            if (qtde > quantidadeItens)
                            {
                                // When the quantity to discount exceeds what the candidates hold,
                                // the whole discount goes to the candidate with the largest
                                // quantity and the loop stops.
                                var itemOrdenado = itens.Where(a => (a.ProdutoServicoEmpresaReferencia == item.ProdutoServicoEmpresaReferencia) && (a.DescontoDigitado == 0)).OrderByDescending(c => c.QuantidadeInformada).FirstOrDefault();
                                ProcessarDescontoCondicaoEspecial(itemOrdenado, qtde * precoDiferenciado.ArredondarParaDuasCasasDecimais());
                                break;
                            }

                            // Fills items in enumeration order. Each item takes up to its own
                            // quantity, and the rest carries over to the next item.
                            if (qtde <= itemMesmoProduto.QuantidadeInformada)
                            {
                                ProcessarDescontoCondicaoEspecial(itemMesmoProduto, qtde * precoDiferenciado.ArredondarParaDuasCasasDecimais());
                                qtde = 0;
                            }
                            else
                            {
                                ProcessarDescontoCondicaoEspecial(itemMesmoProduto, itemMesmoProduto.QuantidadeInformada * precoDiferenciado.ArredondarParaDuasCasasDecimais());
                                qtde -= itemMesmoProduto.QuantidadeInformada;
                            }                            
                        }
                    }
                    RemoverItemDasCondicoesEspeciais(item);

                    // Adiciona quantidade restante as condições especiais caso contrário o programa entenderá que a quantidade digitada 
                    // é a quantidade que foi mesclada na condição especial e irá mesclar com o item seguinte.
                    if (qtdeRestanteParaCondicaoEspecial > 0)
                    {
                        CondicoesEspeciais.Add(new CondicaoEspecialItem() { ProdutoServicoEmpresaReferencia = item.ProdutoServicoEmpresaReferencia, Quantidade = qtdeRestanteParaCondicaoEspecial });
                    }

                    return true;
                }
            }
            else if (item.CondicaoEspecial.PrecoDiferenciadoTodosOsItensAPartirDeterminadaQuantidade)
            {
                // Sums Quantidade rather than QuantidadeInformada across every item of the
                // product, including items that already have a discount.
                Decimal qtde = itens.Where(a => a.ProdutoServicoEmpresaReferencia == item.ProdutoServicoEmpresaReferencia).Sum(a => a.Quantidade);

                Decimal precoDiferenciado = item.PrecoUnitarioInformado - item.CondicaoEspecial.Preco;

                // Discounts are written directly, not through ProcessarDescontoCondicaoEspecial,
                // so there is no check against the line total. True is returned even when the
                // threshold is not met.
                if (precoDiferenciado >= 0 && qtde >= item.CondicaoEspecial.Quantidade)
                {
                    foreach (var itemMesmoProduto in itens.Where(a => (a.ProdutoServicoEmpresaReferencia == item.ProdutoServicoEmpresaReferencia) && (a.DescontoDigitado == 0)))
                    {
                        itemMesmoProduto.DescontoDigitado = (itemMesmoProduto.QuantidadeInformada * precoDiferenciado).ArredondarParaDuasCasasDecimais();
                    }
                }
                return true;
            }

            if (item.CondicaoEspecial.PercentualDescontoTodosOsItensAPartirDeterminadaQuantidade)
            {
                Decimal qtde = itens.Where(a => a.ProdutoServicoEmpresaReferencia == item.ProdutoServicoEmpresaReferencia).Sum(a => a.Quantidade);

                // Preco is read as a percentage of this item's unit price. With price 50 and Preco
                // 10, each unit gets 5 off, and 3 units get 15.
                Decimal percentualDiferenciado = item.PrecoUnitarioInformado * (item.CondicaoEspecial.Preco / 100);

                if (percentualDiferenciado >= 0 && qtde >= item.CondicaoEspecial.Quantidade)
                {
                    foreach (var itemMesmoProduto in itens.Where(a => (a.ProdutoServicoEmpresaReferencia == item.ProdutoServicoEmpresaReferencia) && (a.DescontoDigitado == 0)))
                    {
                        itemMesmoProduto.DescontoDigitado = (itemMesmoProduto.QuantidadeInformada * percentualDiferenciado).ArredondarParaDuasCasasDecimais();
                    }
                }
                return true;
            }

            // Reached when no all-items mode is set, or when PrecoDiferenciadoTodosOsItens found
            // less than one threshold and the percentage mode is off.
            return false;
        }

        /// <summary>
        /// Deletes every pending entry for the item's product reference, whatever its quantity.
        /// </summary>
        public void RemoverItemDasCondicoesEspeciais(ItemDto item)
        {
            CondicoesEspeciais.RemoveAll(a => a.ProdutoServicoEmpresaReferencia == item.ProdutoServicoEmpresaReferencia);
        }

        /// <summary>
        /// Ignores zero or negative discounts. It overwrites any existing DescontoDigitado.
        /// </summary>
        private void ProcessarDescontoCondicaoEspecial(ItemDto item, Decimal desconto)
        {
            if (desconto <= 0)
            {
                return;
            }
            // Throws when the discount equals or exceeds the line total. For example, 2 units at 5
            // cannot take a discount of 10.
            if (((item.QuantidadeInformada * item.PrecoUnitarioInformado) <= desconto))
            {
                throw new Exception("Não é possível aplicar o desconto.\nLance o item da condição especial na sua totalidade ou de forma individual.");
            }
            item.DescontoDigitado = desconto;
        }


        /// <summary>
        /// Appends the remainders of non-cancelled items to CondicoesEspeciais without clearing the
        /// entries already there.
        /// </summary>
        public void RecarregarListaCondicoesEspeciais(Lista<ItemDto> itens)
        {
            // Groups by both threshold and product, so items of one product with different
            // thresholds are summed separately.
            var grupos = itens.Itens.Where(x => !x.Cancelado).
                GroupBy(x => new Tuple<Decimal, String>(x.CondicaoEspecial.Quantidade, x.ProdutoServicoEmpresaReferencia), (key, group) => new { QuantidadeCondicaoEspecial = key.Item1, ProdutoServicoEmpresaReferencia = key.Item2, QuantidadeInformada = group.Sum(a => a.QuantidadeInformada) });

            foreach (var grupo in grupos.ToList())
            {
                // Items without a threshold are skipped, which also avoids a modulo by zero.
                if (grupo.QuantidadeCondicaoEspecial == 0)
                {
                    continue;
                }

                // For example, quantities 2 and 2 with threshold 3 leave 4 % 3 = 1 pending. Exact
                // multiples leave nothing pending.
                var qtdeRestanteParaCondicaoEspecial = grupo.QuantidadeInformada % grupo.QuantidadeCondicaoEspecial;

                if (qtdeRestanteParaCondicaoEspecial > 0)
                {
                    CondicoesEspeciais.Add(new CondicaoEspecialItem() { ProdutoServicoEmpresaReferencia = grupo.ProdutoServicoEmpresaReferencia, Quantidade = qtdeRestanteParaCondicaoEspecial });
                }
            }
        }
    }
}
