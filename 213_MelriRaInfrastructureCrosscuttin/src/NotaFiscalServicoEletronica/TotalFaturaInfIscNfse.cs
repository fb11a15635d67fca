/*
 * Builds an invoice-total block as a list of text lines. Criar starts an empty instance, and the
 * Com methods set each field and return the same instance for chaining. Obter then emits the
 * fields between the markers INCLUIRFAT and SALVARFAT.
 */
using System.Collections.Generic;
using System.Linq;

namespace MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalServicoEletronica
{
    public class TotalFaturaInfIscNfse
    {
        private TotalFaturaInfIscNfse() { }

        public static TotalFaturaInfIscNfse Criar()
        {
            return new TotalFaturaInfIscNfse();
        }

        public TotalFaturaInfIscNfse ComNumero(string numero)
        {
            nFat = numero;
            return this;
        }

        public TotalFaturaInfIscNfse ComTotal(string total)
        {
            vOrig = total;
            return this;
        }

        public TotalFaturaInfIscNfse ComDesconto(string desconto)
        {
            vDesc = desconto;
            return this;
        }

        public TotalFaturaInfIscNfse ComLiquido(string liquido)
        {
            vLiq = liquido;
            return this;
        }
        public string nFat { get; private set; }
        public string vOrig { get; private set; }
        public string vDesc { get; private set; }
        public string vLiq { get; private set; }

        public IEnumerable<string> Obter()
        {
            var partes = new List<string>() { "INCLUIRFAT" };
            // Every public property becomes a "Name=Value" line, so adding a property adds a line.
            // Unset fields print empty: Criar().ComNumero("12") gives nFat=12, vOrig=, vDesc=,
            // vLiq=, in the order reflection returns the properties.
            foreach (var info in GetType().GetProperties().ToList())
            {
                partes.Add(string.Format("{0}={1}", info.Name, info.GetValue(this)));
            }
            partes.Add("SALVARFAT");
            return partes;
        }
    }
}
