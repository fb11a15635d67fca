/*
 * Describes one invoice for the InfIsc layout, filled through chained Com methods after Criar.
 * Obter renders it as a block between INCLUIRFAT and SALVARFAT. Each public property becomes a
 * Name=value line, so the lower-case property names are the exact TX2 field names.
 */
using System.Collections.Generic;
using System;
using System.Linq;
using System.Reflection;
using System.Runtime.ConstrainedExecution;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalServicoEletronica
{
    public class FaturaInfIsc
    {
        private DateTime _dataVencimento;
        private decimal _valor;

        private FaturaInfIsc()
        {

        }

        public static FaturaInfIsc Criar()
        {
            return new FaturaInfIsc();
        }

        public FaturaInfIsc ComOrdem(int ordem)
        {
            nItem = ordem;
            return this;
        }

        public FaturaInfIsc ComNumero(string numero)
        {
            // Stores whatever HelperString.CopiarTexto returns for the number and 15.
            nFat = HelperString.CopiarTexto(numero, 15);
            return this;
        }

        public FaturaInfIsc ComDataVencimento(DateTime dataVencimento)
        {
            _dataVencimento = dataVencimento;
            return this;
        }

        public FaturaInfIsc ComValor(decimal valor)
        {
            _valor = valor;
            return this;
        }

        public int nItem { get; protected set; }
        public string nFat { get; protected set; }
        public string dVenc => _dataVencimento.ToString("yyyy-MM-dd");
        /// <summary>
        /// Always prints two decimals in invariant culture: 1234.5m gives 1234.50.
        /// </summary>
        public string vFat => _valor.ToString("0.00", System.Globalization.CultureInfo.InvariantCulture);
        /// <summary>
        /// Constant, so every block carries tipoVencFat=1 no matter what the caller sets.
        /// </summary>
        public string tipoVencFat => "1";

        public IEnumerable<string> Obter()
        {
            var linhasFaturaTxt = new List<string>() { "INCLUIRFAT" };
            // Unset values still print. nItem defaults to 0, and a date that was never set prints
            // as 0001-01-01.
            foreach (var prop in GetType().GetProperties().ToList())
            {
                linhasFaturaTxt.Add($"{prop.Name}={prop.GetValue(this)}");
            }
            linhasFaturaTxt.Add("SALVARFAT");

            return linhasFaturaTxt;
        }
    }
}
