/*
 * Describes one payment installment, filled through chained Com methods after Criar, and renders
 * it as a TX2 block between INCLUIRFORMAPAGAMENTO and SALVARFORMAPAGAMENTO. Obter finds the
 * content by reflection, so each public property becomes a Name=value line and the property names
 * act as the TX2 field names.
 */
using System.Collections.Generic;
using System;
using System.Linq;
using System.Reflection;
using System.Runtime.ConstrainedExecution;

namespace MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalServicoEletronica
{
    public class Fatura
    {
        /// <summary>
        /// These are fields, so the property reflection in Obter skips them. They appear only
        /// through DataVencimentoParcela and ValorParcela.
        /// </summary>
        private DateTime _dataVencimento;
        private decimal _valor;

        private Fatura()
        {

        }

        public static Fatura Criar()
        {
            return new Fatura();
        }

        public Fatura ComTipoPagamento(int tipoPagamento)
        {
            TipoPagamento = tipoPagamento.ToString();
            return this;
        }

        public Fatura ComQuantidadeParcelas(int quantidadeParcelas)
        {
            QuantidadeParcelas = quantidadeParcelas.ToString();
            return this;
        }

        public Fatura ComOrdem(int ordem)
        {
            Parcela = ordem.ToString();
            return this;
        }

        public Fatura ComDataVencimento(DateTime dataVencimento)
        {
            _dataVencimento = dataVencimento;
            return this;
        }

        public Fatura ComValor(decimal valor)
        {
            _valor = valor;
            return this;
        }

        public string QuantidadeParcelas { get; protected set; }

        public string TipoPagamento { get; protected set; }

        public string Parcela { get; protected set; }

        /// <summary>
        /// If ComDataVencimento is never called, this prints 0001-01-01.
        /// </summary>
        public string DataVencimentoParcela => _dataVencimento.ToString("yyyy-MM-dd");
        /// <summary>
        /// Invariant culture always gives a dot separator, with no fixed number of decimals:
        /// 1234.5m prints 1234.5 and 10.50m prints 10.50.
        /// </summary>
        public string ValorParcela => _valor.ToString(System.Globalization.CultureInfo.InvariantCulture);
        
        public IEnumerable<string> Obter()
        {
            var linhasFaturaTxt = new List<string>() { "INCLUIRFORMAPAGAMENTO" };
            // String properties that were never set print as "Name=", with an empty value.
            foreach (var prop in GetType().GetProperties().ToList())
            {
                linhasFaturaTxt.Add($"{prop.Name}={prop.GetValue(this)}");
            }
            linhasFaturaTxt.Add("SALVARFORMAPAGAMENTO");
            return linhasFaturaTxt;
        }
    }
}
