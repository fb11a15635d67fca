/*
 * Describes one installment for the InfIscNfse layout, built through chained Com methods after
 * Criar. Obter renders it between INCLUIRCOBR and SALVARCOBR, turning each public property, found
 * by reflection, into a Name=value line.
 */
using System.Collections.Generic;
using System;
using System.Linq;
using System.Reflection;
using System.Runtime.ConstrainedExecution;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalServicoEletronica
{
    public class FaturaInfIscNfse
    {
        private DateTime _dataVencimento;
        private decimal _valor;

        private FaturaInfIscNfse()
        {

        }

        public static FaturaInfIscNfse Criar()
        {
            return new FaturaInfIscNfse();
        }

        public FaturaInfIscNfse ComOrdem(int ordem)
        {
            nDup = ordem;
            return this;
        }

        public FaturaInfIscNfse ComDataVencimento(DateTime dataVencimento)
        {
            _dataVencimento = dataVencimento;
            return this;
        }

        public FaturaInfIscNfse ComValor(decimal valor)
        {
            _valor = valor;
            return this;
        }

        public int nDup { get; protected set; }

        public string dVenc => _dataVencimento.ToString("yyyy-MM-dd");

        /// <summary>
        /// Fixed two-decimal invariant format, e.g. 99.9m becomes 99.90.
        /// </summary>
        public string vDup => _valor.ToString("0.00", System.Globalization.CultureInfo.InvariantCulture);

        /// <summary>
        /// urlBol and bBol always return an empty string, so every block contains the lines
        /// "urlBol=" and "bBol=".
        /// </summary>
        public string urlBol => string.Empty;

        public string bBol => string.Empty;

        public IEnumerable<string> Obter()
        {
            var linhasFaturaTxt = new List<string>() { "INCLUIRCOBR" };
            // nDup prints 0 if ComOrdem was not called, and dVenc prints 0001-01-01 if no date was
            // set.
            foreach (var prop in GetType().GetProperties().ToList())
            {
                linhasFaturaTxt.Add($"{prop.Name}={prop.GetValue(this)}");
            }
            linhasFaturaTxt.Add("SALVARCOBR");

            return linhasFaturaTxt;
        }
    }
}
