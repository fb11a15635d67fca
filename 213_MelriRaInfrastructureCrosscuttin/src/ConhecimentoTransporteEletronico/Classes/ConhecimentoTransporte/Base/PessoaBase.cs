/*
 * Holds a CNPJ or CPF for XML. CnpjCpfFormatado uses the CPF mask when Cpf parses above zero, so
 * 12345678901 prints as 123.456.789-01; otherwise it masks Cnpj.
 */
using System.Xml.Serialization;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Infrastructure.Crosscutting.DFe.ConhecimentoTransporteEletronico.Classes.ConhecimentoTransporte.Base
{
    public class PessoaBase
    {
        [XmlElement(ElementName = "CNPJ")]
        public string Cnpj { get; set; }

        [XmlElement(ElementName = "CPF")]
        public string Cpf { get; set; }

        [XmlIgnore]
        public string CnpjCpfFormatado => HelperString.ToLong(Cpf) > 0
            ? HelperString.ToLong(Cpf).ToString("000\\.000\\.000\\-00")
            : HelperString.ToLong(Cnpj).ToString("00\\.000\\.000\\/0000\\-00");
    }
}
