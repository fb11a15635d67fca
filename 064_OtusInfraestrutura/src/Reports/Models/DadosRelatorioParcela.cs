/*
 * Row type used in DadosRelatorioRecibo.ParcelasQuitadas: document, order, due date and
 * description, plus separate amounts for settlement value, interest, fine, addition and discount.
 */
using Otus.Infraestrutura.Reports.Interfaces;
using System;

namespace Otus.Infraestrutura.Reports.Models
{
    public class DadosRelatorioParcela : IDadosRelatorioParcela
    {
        public string Documento { get; set; }
        public int Ordem { get; set; }
        public decimal ValorQuitacao { get; set; }
        public decimal Juro { get; set; }
        public decimal Multa { get; set; }
        public decimal Acrescimo { get; set; }
        public decimal Desconto { get; set; }
        public string Descricao { get; set; }
        public DateTime Vencimento { get; set; }
    }
}
