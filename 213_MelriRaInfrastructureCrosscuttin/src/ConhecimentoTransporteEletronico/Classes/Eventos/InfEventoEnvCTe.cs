/*
 * Builds the infEvento body of an outgoing event. It holds cOrgao, tpAmb (in tbAmb), CNPJ, chCTe,
 * the event time, tpEvento, nSeqEvento and the detEvento payload. The Com... methods assign on the
 * receiver and return a copy from Build, so chains keep every field. The Id attribute is not
 * stored independently: it is rebuilt from tpEvento, chCTe and nSeqEvento whenever it is read for
 * serialization.
 */
using System;
using System.Xml.Serialization;
using MelriRa.Infrastructure.Crosscutting.DFe.Util;

namespace MelriRa.Infrastructure.Crosscutting.DFe.ConhecimentoTransporteEletronico.Classes.Eventos
{
    [XmlRoot(ElementName = "infEventoEnv")]
    public class InfEventoEnvCTe
    {
	    private InfEventoEnvCTe(int corgao, int tbamb, string cnpj, string chcte, DateTime dhevento, int tpevento, int nseqevento, DetEvento detevento)
	    {
		    cOrgao = corgao;
		    tbAmb = tbamb;
		    CNPJ = cnpj;
		    chCTe = chcte;
		    dhEvento = dhevento;
		    tpEvento = tpevento;
		    nSeqEvento = nseqevento;
		    DetEvento = detevento;
	    }

	    /// <summary>
	    /// Copies all eight data fields. Id is omitted because stringId rebuilds it on read.
	    /// </summary>
	    protected InfEventoEnvCTe Build()
	    {
		    return new InfEventoEnvCTe(cOrgao, tbAmb, CNPJ, chCTe, dhEvento, tpEvento, nSeqEvento, DetEvento);
	    }

		[XmlIgnore]
        public string Id { get; set; }

        /// <summary>
        /// Reading the getter also overwrites Id, so a value assigned through Id or the setter is
        /// replaced on the next serialization. For example, tpEvento 110111, chCTe K and nSeqEvento
        /// 1 give "ID110111K001". The {2:000} pads to at least three digits, so 12 gives "012" and
        /// 1000 stays "1000".
        /// </summary>
        [XmlAttribute(AttributeName = "Id")]
        public string stringId
        {
			get { return Id = string.Format("ID{0}{1}{2:000}", tpEvento, chCTe, nSeqEvento); }
            set { Id = value; }
        }

        [XmlElement(ElementName = "cOrgao")]
        public int cOrgao { get; set; }

        /// <summary>
        /// The C# name tbAmb maps to the tpAmb element, which the Com method ComtbAmb also uses.
        /// </summary>
        [XmlElement(ElementName = "tpAmb")]
        public int tbAmb { get; set; }

        [XmlElement(ElementName = "CNPJ")]
        public string CNPJ { get; set; }

        [XmlElement(ElementName = "chCTe")]
        public string chCTe { get; set; }

        [XmlIgnore]
        public DateTime dhEvento { get; set; }

        /// <summary>
        /// Returns null for DateTime.MinValue, so an unset time is omitted. Otherwise it writes
        /// yyyy-MM-dd, a literal T, HH:mm:ss and the zzz UTC offset, such as -03:00. Reading passes
        /// the text to FormatoDataHora.FormatarDataHora with '-', 'T' and ':'.
        /// </summary>
        [XmlElement(ElementName = "dhEvento")]
        public string stringDhEvento
        {
            get
            {
                return dhEvento != DateTime.MinValue
                    ? $"{dhEvento:yyyy-MM-dd}T{dhEvento:HH:mm:ss}{dhEvento:zzz}"
                    : null;
            }
            set { dhEvento = FormatoDataHora.FormatarDataHora(value, '-', 'T', ':'); }
        }

        [XmlElement(ElementName = "tpEvento")]
        public int tpEvento { get; set; }

        [XmlElement(ElementName = "nSeqEvento")]
        public int nSeqEvento { get; set; }

        [XmlElement(ElementName = "detEvento")]
        public DetEvento DetEvento { get; set; }

	    /// <summary>
	    /// Needed by Criar and by deserialization, since the other constructor is private and takes
	    /// arguments.
	    /// </summary>
	    public InfEventoEnvCTe()
	    { }

	    public static InfEventoEnvCTe Criar()
	    {
		    return new InfEventoEnvCTe();
	    }

	    public InfEventoEnvCTe ComcOrgao(int corgao)
	    {
		    cOrgao = corgao;
		    return Build();
	    }

	    public InfEventoEnvCTe ComtbAmb(int tbamb)
	    {
		    tbAmb = tbamb;
		    return Build();
	    }

	    public InfEventoEnvCTe ComCNPJ(string cnpj)
	    {
		    CNPJ = cnpj;
		    return Build();
	    }

	    public InfEventoEnvCTe ComchCTe(string chcte)
	    {
		    chCTe = chcte;
		    return Build();
	    }

	    public InfEventoEnvCTe ComdhEvento(DateTime dhevento)
	    {
		    dhEvento = dhevento;
		    return Build();
	    }

	    public InfEventoEnvCTe ComtpEvento(int tpevento)
	    {
		    tpEvento = tpevento;
		    return Build();
	    }

	    public InfEventoEnvCTe ComnSeqEvento(int nseqevento)
	    {
		    nSeqEvento = nseqevento;
		    return Build();
	    }

	    public InfEventoEnvCTe ComDetEvento(DetEvento detevento)
	    {
		    DetEvento = detevento;
		    return Build();
	    }
    }
}
