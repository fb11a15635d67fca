/*
 * Holds a pDif rate and a vDif amount for XmlSerializer as a child of gCBS, gIBSUF or gIBSMun.
 * Each value is written as a two-decimal invariant string and set by chaining Com calls on the
 * instance returned by Criar.
 */
using System.Globalization;
using System.Xml.Serialization;

namespace MelriRa.Infrastructure.Crosscutting.DFe.ConhecimentoTransporteEletronico.Classes.ConhecimentoTransporteOutrosServicos.Impostos.IbsCbs
{
    public class gDif
    {
        [XmlIgnore] public decimal pDif { get; set; }

        [XmlElement(ElementName = "pDif")]
        public string stringpDif
        {
            get => pDif.ToString("F2", CultureInfo.InvariantCulture);
            set => pDif = decimal.Parse(value, System.Globalization.NumberStyles.AllowDecimalPoint, CultureInfo.InvariantCulture);
        }

        [XmlIgnore] public decimal vDif { get; set; }

        [XmlElement(ElementName = "vDif")]
        public string stringvDif
        {
            get => vDif.ToString("F2", CultureInfo.InvariantCulture);
            // The two values are not linked: vDif is stored as passed and is not computed from
            // pDif, so both have to be supplied.
            set => vDif = decimal.Parse(value, System.Globalization.NumberStyles.AllowDecimalPoint, CultureInfo.InvariantCulture);
        }

        public static gDif Criar()
        {
            return new gDif();
        }

        public gDif ComPercentualDiferimento(decimal percentualDiferimento)
        {
            pDif = percentualDiferimento;
            return this;
        }

        public gDif ComValorDiferimento(decimal valorDiferimento)
        {
            vDif = valorDiferimento;
            return this;
        }
    }
}
