/*
 * Accumulates supplementary stock figures per id in a static dictionary shared by every caller.
 * The constructor is private, so entries exist only through AdicionarEstoqueComplementar. That
 * method inserts a new entry on the first call for an id and merges later calls into it. Quantity
 * and total are summed, the later sale date wins, and the last purchase price follows the newest
 * purchase date.
 */
using System;
using System.Collections.Generic;

namespace TalriBex.Framework.Models.Movimentacoes.Objects.Estoque
{
    public class EstoqueComplementar
    {
        #region Construtores + Métodos
        private EstoqueComplementar(string id, decimal quantidadeCompra, decimal totalCompra, DateTime dataUltimaCompra
                                    , DateTime dataUltimaVenda, decimal precoUltimaCompra)
        {
            Id = id;
            QuantidadeCompra = quantidadeCompra;
            TotalCompra = totalCompra;
            DataUltimaCompra = dataUltimaCompra;
            DataUltimaVenda = dataUltimaVenda;
            PrecoUltimaCompra = precoUltimaCompra;
        }

        public static void AdicionarEstoqueComplementar(string id, decimal quantidadeCompra, decimal totalCompra, DateTime dataUltimaCompra
                                                        , DateTime dataUltimaVenda, decimal precoUltimaCompra)
        {
            // Dictionary lookups throw ArgumentNullException for a null id.
            if (!EstoquesComplementares.TryGetValue(id, out var estoque))
            {
                estoque = new EstoqueComplementar(id, quantidadeCompra, totalCompra, dataUltimaCompra, dataUltimaVenda, precoUltimaCompra);
                EstoquesComplementares.Add(id, estoque);
            }
            else
            {
                // Only a strictly later purchase date moves the date and price. A price of zero or
                // less keeps the old one: an entry from day 1 at price 10, updated with a day-5
                // purchase at price 0, ends with day 5 and price 10.
                if (dataUltimaCompra > estoque.DataUltimaCompra)
                {
                    estoque.PrecoUltimaCompra = precoUltimaCompra > 0 ? precoUltimaCompra : estoque.PrecoUltimaCompra;
                    estoque.DataUltimaCompra = dataUltimaCompra;
                }

                estoque.DataUltimaVenda = dataUltimaVenda > estoque.DataUltimaVenda
                    ? dataUltimaVenda : estoque.DataUltimaVenda;

                // Totals add up on every call regardless of dates, so 3 units then 2 units gives
                // 5, and repeating the same call counts it twice.
                estoque.QuantidadeCompra = estoque.QuantidadeCompra + quantidadeCompra;
                estoque.TotalCompra = estoque.TotalCompra + totalCompra;
            }
        }
        #endregion

        #region Propriedades
        public string Id { get; }
        public decimal QuantidadeCompra { get; private set; }
        public decimal TotalCompra { get; private set; }
        public DateTime DataUltimaCompra { get; private set; }
        public DateTime DataUltimaVenda { get; private set; }
        public decimal PrecoUltimaCompra { get; private set; }
        #endregion

        #region Cache
        /// <summary>
        /// Public mutable field; entries persist for the process and are only replaced or removed
        /// by code outside this class.
        /// </summary>
        public static IDictionary<string, EstoqueComplementar> EstoquesComplementares = new Dictionary<string, EstoqueComplementar>();
        #endregion
    }
}
