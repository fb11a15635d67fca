/*
 * Lot stock types. Lote extends Normal with a set of ItemLote entries, and each entry has a
 * number, manufacture and expiry dates, and its own Normal stock. A lot item carries a
 * LoteMedicamento with a tabled or maximum price only when it is marked as a medicine. Otherwise
 * it carries a LoteMedicamentoNull, whose price is zero. Each Null subclass supplies empty
 * strings, DateTime.MinValue dates, zero quantities or no items.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TalriBex.Framework.Helpers;

namespace TalriBex.Framework.Models.Cadastros.ProdutosEServicosEmpresa.Objects.Estoque
{
    public class LoteMedicamentoNull : LoteMedicamento
    {
        public LoteMedicamentoNull() : base(0)
        {
        }
    }

    public class LoteMedicamento
    {
        public LoteMedicamento(decimal? precoTabeladoOuMaximo)
        {
            // A null price is passed through ToDefaultDecimal rather than stored as is.
            PrecoTabeladoOuMaximo = precoTabeladoOuMaximo.ToDefaultDecimal();
        }

        public decimal PrecoTabeladoOuMaximo { get; }
    }

    public class ItemLoteNull : ItemLote
    {
        public ItemLoteNull()
            : base(string.Empty, DateTime.MinValue, DateTime.MinValue, 0m, false, new NormalNull())
        {
        }
    }

    public class ItemLote
    {
        /// <summary>
        /// When medicamento is false, precoMaximoOuTabelado is ignored.
        /// </summary>
        public ItemLote(string numero, DateTime? dataFabricacao, DateTime? dataValidade, decimal? precoMaximoOuTabelado, bool medicamento,
            Normal estoque)
        {
            // Numero and both dates go through helper conversions, so the stored values are
            // non-nullable.
            Numero = numero.ToStringEmpty();
            DataFabricacao = dataFabricacao.ToDateTimeMinValue();
            DataValidade = dataValidade.ToDateTimeMinValue();

            LoteMedicamento = medicamento ? new LoteMedicamento(precoMaximoOuTabelado) : (LoteMedicamento) new LoteMedicamentoNull();
            // estoque is stored as given, with no check for null.
            Estoque = estoque;
        }

        public string Numero { get; }
        public DateTime DataFabricacao { get; }
        public DateTime DataValidade { get; }
        public LoteMedicamento LoteMedicamento { get; }
        public Normal Estoque { get; }
    }

    public class LoteNull : Lote
    {
        public LoteNull() : base(
            0m, 0m, 0m,
            Enumerable.Empty<ItemLoteNull>())
        {
        }
    }

    public class Lote : Normal
    {
        /// <summary>
        /// Unlike Normal, Grade and Serial, the minimum comes before the maximum here. Callers must
        /// pass them in this order, and the base call maps them back by position.
        /// </summary>
        public Lote(decimal? quantidade, decimal? quantidadeMinima, decimal? quantidadeMaxima,
            IEnumerable<ItemLote> itens, string id = "") : base(quantidade, quantidadeMaxima, quantidadeMinima, id)
        {
            Itens = itens;
        }

        public IEnumerable<ItemLote> Itens { get; }
    }
}
