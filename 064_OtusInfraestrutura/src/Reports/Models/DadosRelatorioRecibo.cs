/*
 * Report model whose Valor setter refreshes ValorExtenso through Conversoes.DecimalPorExtenso; the
 * other members hold emitter, client, date, balance and user data, plus a settled-installment list
 * created empty.
 */
using Otus.Infraestrutura.Reports.Interfaces;
using System;
using System.Collections.Generic;

namespace Otus.Infraestrutura.Reports.Models
{
    public class DadosRelatorioRecibo : IDadosRelatorioRecibo
    {
        private decimal _valor;
        public DadosRelatorioRecibo()
        {
            ParcelasQuitadas = new List<IDadosRelatorioParcela>();
        }
        public decimal Valor
        {
            get
            {
                return _valor;
            }
            set
            {
                _valor = value;
                // This runs on every assignment of Valor, so a ValorExtenso set earlier is
                // overwritten here. Until Valor is first set, ValorExtenso stays null even though
                // _valor reads 0.
                ValorExtenso = MelriRa.Infrastructure.Crosscutting.Function.Conversoes.DecimalPorExtenso(_valor);
            }
        }
        public string ValorExtenso { get; set; }
        public string NomeEmitente { get; set; }
        public string CpfCnpjEmitente { get; set; }
        public string NomeCliente { get; set; }
        public string CnpjCliente { get; set; }
        public string CpfCliente { get; set; }
        public IList<IDadosRelatorioParcela> ParcelasQuitadas { get; set; }
        public DateTime DataRecebimento { get; set; }
        public decimal SaldoDevedor { get; set; }
        public string NomeUsuario { get; set; }
        public bool IsPagamento { get; set; }
    }
}
