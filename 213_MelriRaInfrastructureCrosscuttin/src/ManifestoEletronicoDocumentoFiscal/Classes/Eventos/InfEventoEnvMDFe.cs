/*
 * Builds and serializes the infEventoEnv block of an MDF-e event from cOrgao, tbAmb, CNPJ or CPF,
 * chMDFe, dhEvento, tpEvento, nSeqEvento and DetEvento. Callers start with Criar and chain the Com
 * methods. Each method assigns on the receiver, then Build returns a new instance copying all nine
 * values, with DetEvento shared by reference. Id and dhEvento are not serialized directly;
 * stringId and stringDhEvento are their XML forms.
 */
using System;
using System.Xml.Serialization;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.DFe.Util;

namespace MelriRa.Infrastructure.Crosscutting.DFe.ManifestoEletronicoDocumentoFiscal.Classes.Eventos
{
    [XmlRoot(ElementName = "infEventoEnv")]
    public class InfEventoEnvMDFe
    {
        private InfEventoEnvMDFe(int corgao, int tbamb, string cnpj, string cpf, string chmdfe,
                                 DateTime dhevento, int tpevento,
                                 int nseqevento, DetEvento detevento)
        {
            cOrgao = corgao;
            tbAmb = tbamb;
            CNPJ = cnpj;
            CPF = cpf;
            chMDFe = chmdfe;
            dhEvento = dhevento;
            tpEvento = tpevento;
            nSeqEvento = nseqevento;
            DetEvento = detevento;
        }

        protected InfEventoEnvMDFe Build()
        {
            // Id is not passed to the copy. The copy rebuilds it from stringId whenever that
            // property is read.
            return new InfEventoEnvMDFe(cOrgao, tbAmb, CNPJ, CPF, chMDFe, dhEvento, tpEvento, nSeqEvento, DetEvento);
        }

        [XmlIgnore]
        public string Id { get; set; }
        [XmlAttribute(AttributeName = "Id")]
        public string stringId
        {
            // Reading recomputes Id from tpEvento, chMDFe and nSeqEvento and overwrites Id as a
            // side effect, so any value set earlier is lost. For example, tpEvento 123, chMDFe
            // "ABC" and nSeqEvento 5 give "ID123ABC05", while nSeqEvento 123 keeps all three
            // digits.
            get { return Id = string.Format("ID{0}{1}{2:00}", tpEvento, chMDFe, nSeqEvento); }
            set { Id = value; }
        }

        [XmlElement(ElementName = "cOrgao")]
        public int cOrgao { get; set; }

        /// <summary>
        /// The property is named tbAmb but is serialized as the tpAmb element.
        /// </summary>
        [XmlElement(ElementName = "tpAmb")]
        public int tbAmb { get; set; }

        [XmlElement(ElementName = "CNPJ")]
        public string CNPJ { get; set; }

        [XmlElement(ElementName = "CPF")]
        public string CPF { get; set; }

        [XmlElement(ElementName = "chMDFe")]
        public string chMDFe { get; set; }

        [XmlIgnore]
        public DateTime dhEvento { get; set; }

        [XmlElement(ElementName = "dhEvento")]
        public string stringDhEvento
        {
            get
            {
                // DateTime.MinValue means unset and yields null, so no dhEvento element is
                // written. Otherwise the value is written as yyyy-MM-ddTHH:mm:ss followed by zzz,
                // the local system offset such as -03:00.
                return dhEvento == DateTime.MinValue
                   ? null
                   : string.Format("{0:yyyy-MM-dd}T{1:HH:mm:ss}{2:zzz}", dhEvento, dhEvento, dhEvento);
            }
            // On deserialization the text is parsed by FormatoDataHora.FormatarDataHora, given the
            // characters '-', 'T' and ':' that match the layout the getter writes.
            set { dhEvento = FormatoDataHora.FormatarDataHora(value, '-', 'T', ':'); }
        }

        [XmlElement(ElementName = "tpEvento")]
        public int tpEvento { get; set; }

        [XmlElement(ElementName = "nSeqEvento")]
        public int nSeqEvento { get; set; }

        [XmlElement(ElementName = "detEvento")]
        public DetEvento DetEvento { get; set; }

        #region Métodos Fluentes

        /// <summary>
        /// Public parameterless constructor, used by Criar. It leaves every value at its default,
        /// so stringDhEvento stays null until dhEvento is set.
        /// </summary>
        public InfEventoEnvMDFe()
        {            
        }

        public static InfEventoEnvMDFe Criar()
        {
            return new InfEventoEnvMDFe();
        }

        public InfEventoEnvMDFe ComcOrgao(int corgao)
        {
            cOrgao = corgao;

            return Build();
        }

        public InfEventoEnvMDFe ComtbAmb(int tbamb)
        {
            tbAmb = tbamb;

            return Build();
        }

        public InfEventoEnvMDFe ComCpfCnpj(string cpfCnpj)
        {
            // Only the character count left after HelperString.RemoveCaracteresAlfanumerico
            // decides: exactly 14 stores the input in CNPJ, and any other count stores it in CPF.
            // The unstripped input is what gets stored, and the other field is not cleared, so
            // calling first with a CNPJ and then with a CPF leaves both set.
            if (HelperString.RemoveCaracteresAlfanumerico(cpfCnpj).Length == 14)
            {
                CNPJ = cpfCnpj;
            }
            else
            {
                CPF = cpfCnpj;
            }

            return Build();
        }

        public InfEventoEnvMDFe ComchMDFe(string chmdfe)
        {
            // The key is passed through HelperString.LimparEspacos before storage, and stringId
            // later embeds it in that form.
            chMDFe = HelperString.LimparEspacos(chmdfe);

            return Build();
        }

        public InfEventoEnvMDFe ComdhEvento(DateTime dhevento)
        {
            dhEvento = dhevento;

            return Build();
        }

        public InfEventoEnvMDFe ComtpEvento(int tpevento)
        {
            tpEvento = tpevento;

            return Build();
        }

        public InfEventoEnvMDFe ComnSeqEvento(int nseqevento)
        {
            nSeqEvento = nseqevento;

            return Build();
        }

        public InfEventoEnvMDFe ComDetEvento(DetEvento detevento)
        {
            DetEvento = detevento;

            return Build();
        }

        #endregion
    }
}
