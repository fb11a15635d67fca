/*
 * Holds the infInut block of a request to void a range of invoice numbers. Criar normalizes its
 * inputs, reducing the CNPJ through a HelperString cleaner and scrubbing the justification. The Id
 * getter builds the Id attribute from cUF, the ano getter, the CNPJ, the model, the series and the
 * number range. Id stores what it builds in _id on the first read, so changing any field
 * afterwards no longer changes the Id.
 */
using MelriRa.Infrastructure.Crosscutting.Helper;
using System.Globalization;
using System.Xml.Serialization;

namespace MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Classes.Inutilizacao
{
    public class InfInut
    {
        /// <summary>
        /// Backing field for ano; it keeps the year exactly as it was set.
        /// </summary>
        int _ano = 0;

        /// <summary>
        /// Null until Id is first read or set; once it holds a non-blank value, the getter stops
        /// rebuilding the Id from the fields.
        /// </summary>
        string _id = null;

        public InfInut()
        {
            xServ = "INUTILIZAR";
        }

        /// <summary>
        /// Factory called by InutNFe. The justification passes through RemoverAcentos, then
        /// RemoverCaracteresEspeciaisParaNfe, then LimparEspacos, starting with the innermost call.
        /// </summary>
        public static InfInut Criar(int tipoAmbiente, int codigoIbgeUf, int ano, string cnpj, int modelo, int serie, long numeroInicial, long numeroFinal, string justificativa)
        {
            var infInut = new InfInut()
            {
                tpAmb = tipoAmbiente,
                cUF = codigoIbgeUf,
                ano = ano,
                CNPJ = HelperString.RemoveCaracteresAlfanumerico(cnpj),
                mod = modelo,
                serie = serie,
                nNFIni = numeroInicial,
                nNFFin = numeroFinal,
                xJust = HelperString.LimparEspacos(
                    HelperString.RemoverCaracteresEspeciaisParaNfe(
                        HelperString.RemoverAcentos(justificativa)))
            };

            return infInut;
        }

        [XmlAttribute(AttributeName = "Id")]
        public string Id {
            get
            {
                if (!string.IsNullOrWhiteSpace(_id))
                {
                    // A stored value that already starts with "ID" is returned after
                    // HelperString.RemoveCaracteresAlfanumerico; any other stored value has "ID"
                    // prepended to the cleaned text.
                    if (!string.IsNullOrEmpty(_id) && _id.StartsWith("ID"))
                        return HelperString.RemoveCaracteresAlfanumerico(_id);
                    else
                        return "ID" + HelperString.RemoveCaracteresAlfanumerico(_id);
                }

                // The parts are joined in this order: cUF unpadded, ano, CNPJ, mod padded to 2,
                // serie padded to 3, and nNFIni and nNFFin padded to 9 each. For example, mod 55,
                // serie 1 and the range 10 to 20 give "55001000000010000000020" after the CNPJ.
                // PadLeft never truncates, so longer numbers lengthen the Id.
                _id = "ID" 
                    + cUF.ToString(CultureInfo.InvariantCulture)
                    + ano.ToString(CultureInfo.InvariantCulture) 
                    + HelperString.RemoveCaracteresAlfanumerico(CNPJ)
                    + mod.ToString(CultureInfo.InvariantCulture).PadLeft(2, '0')
                    + serie.ToString(CultureInfo.InvariantCulture).PadLeft(3, '0') 
                    + nNFIni.ToString(CultureInfo.InvariantCulture).PadLeft(9, '0')
                    + nNFFin.ToString(CultureInfo.InvariantCulture).PadLeft(9, '0');
                return _id;
            }
            set { _id = value; }
        }

        [XmlElement(ElementName = "tpAmb")]
        public int tpAmb { get; set; }

        [XmlElement(ElementName = "xServ")]
        public string xServ { get; set; }

        [XmlElement(ElementName = "cUF")]
        public int cUF { get; set; }

        [XmlElement(ElementName = "ano")]
        public int ano
        {
            get
            {
                // The getter takes characters 2 and 3 of HelperInteger.ToStringLeftZero(_ano, 4)
                // and converts them back to an int. Id reads this getter, not _ano.
                return HelperString.ToInt(HelperInteger.ToStringLeftZero(_ano, 4).Substring(2, 2));
            }
            set
            {
                _ano = value;
            }
        }

        [XmlElement(ElementName = "CNPJ")]
        public string CNPJ { get; set; }

        [XmlElement(ElementName = "mod")]
        public int mod { get; set; }

        [XmlElement(ElementName = "serie")]
        public int serie { get; set; }

        [XmlElement(ElementName = "nNFIni")]
        public long nNFIni { get; set; }

        [XmlElement(ElementName = "nNFFin")]
        public long nNFFin { get; set; }

        [XmlElement(ElementName = "xJust")]
        public string xJust { get; set; }
    }
}
