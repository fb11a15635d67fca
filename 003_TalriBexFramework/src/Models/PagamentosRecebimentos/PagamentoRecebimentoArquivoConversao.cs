/*
 * Plain data holder for one payment/receipt entry, described by attributes. Every property except
 * Cancelado has a Length value. DataVencimento through ValorQuitado are also marked Editable, and
 * Cancelado is marked Ignore.
 */
using TalriBex.Framework.Attributes;
using TalriBex.Framework.Models.Enums.PagamentosRecebimentos;
using System;

namespace TalriBex.Framework.Models.PagamentosRecebimentos
{
    public class PagamentoRecebimentoArquivoConversao
    {
        [Length(80)]
        public string Numero { get; set; }
        [Length(46)]
        public int Ordem { get; set; }
        [Length(52)]
        public string Modelo { get; set; }
        [Length(55)]
        public TipoPagamentoRecebimento Tipo { get; set; }
        [Length(80)]
        public DateTime DataEmissao { get; set; }
        [Editable]
        [Length(100)]
        public DateTime DataVencimento { get; set; }
        [Editable]
        [Length(70)]
        public decimal Valor { get; set; }
        [Editable]
        [Length(55)]
        public bool Quitado { get; set; }
        [Editable]
        [Length(115)]
        public DateTime DataRecebimento { get; set; }
        [Editable]
        [Length(70)]
        public decimal ValorQuitado { get; set; }
        /// <summary>
        /// The only property with no Length value; it carries Ignore instead.
        /// </summary>
        [Ignore]
        public bool Cancelado { get; set; }
    }
}
