/*
 * Describes one installment for the national layout. Criar creates it and the Com methods fill it
 * in a chain. Obter writes the block between INCLUIRFORMAPAGAMENTO and SALVARFORMAPAGAMENTO. The
 * public properties are read by reflection, and each becomes a Name=value line whose name is the
 * TX2 field.
 */
using System.Collections.Generic;
using System;
using System.Linq;
using System.Reflection;
using System.Runtime.ConstrainedExecution;

namespace MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalServicoEletronica
{
    public class FaturaNacional
    {
        /// <summary>
        /// Plain fields, invisible to the property reflection in Obter. They reach the output only
        /// through the formatted properties below.
        /// </summary>
        private DateTime _dataVencimento;
        private decimal _valor;

        private FaturaNacional()
        {

        }

        public static FaturaNacional Criar()
        {
            return new FaturaNacional();
        }

        public FaturaNacional ComTipoPagamento(int tipoPagamento)
        {
            TipoPagamento = tipoPagamento.ToString();
            return this;
        }

        public FaturaNacional ComQuantidadeParcelas(int quantidadeParcelas)
        {
            QuantidadeParcelas = quantidadeParcelas.ToString();
            return this;
        }

        public FaturaNacional ComOrdem(int ordem)
        {
            Parcela = ordem.ToString();
            return this;
        }

        public FaturaNacional ComDataVencimento(DateTime dataVencimento)
        {
            _dataVencimento = dataVencimento;
            return this;
        }

        public FaturaNacional ComValor(decimal valor)
        {
            _valor = valor;
            return this;
        }

        public string QuantidadeParcelas { get; protected set; }

        public string TipoPagamento { get; protected set; }

        public string Parcela { get; protected set; }

        public string DataVencimentoParcela => _dataVencimento.ToString("yyyy-MM-dd");
        /// <summary>
        /// Invariant culture with no fixed decimals: 250m prints 250, 250.00m prints 250.00.
        /// </summary>
        public string ValorParcela => _valor.ToString(System.Globalization.CultureInfo.InvariantCulture);

        public IEnumerable<string> Obter()
        {
            var linhasFaturaTxt = new List<string>() { "INCLUIRFORMAPAGAMENTO" };
            // Properties that were never set still appear. The strings print empty, and the date
            // prints 0001-01-01.
            foreach (var prop in GetType().GetProperties().ToList())
            {
                linhasFaturaTxt.Add($"{prop.Name}={prop.GetValue(this)}");
            }
            linhasFaturaTxt.Add("SALVARFORMAPAGAMENTO");
            return linhasFaturaTxt;
        }
    }
}
