/*
 * Holds the annulment data: the key of the annulled document and its issue date, both set through
 * chained Com methods.
 */
using System;
using System.Xml.Serialization;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.DFe.Util;

namespace MelriRa.Infrastructure.Crosscutting.DFe.ConhecimentoTransporteEletronico.Classes.ConhecimentoTransporte.InfCTeAnulacao 
{
    public class InfCteAnu
    {
        [XmlElement(ElementName = "chCte")]
        public string ChaveCte { get; set; }

        [XmlIgnore]
        public DateTime DataEmissao { get; set; }

        [XmlElement(ElementName = "dEmi")]
        public string stringdEmi
        {
            // A date that was never set (DateTime.MinValue) yields null, so XmlSerializer leaves
            // dEmi out. Otherwise only the date part is written, as yyyy-MM-dd, and the time is
            // dropped.
            get => DataEmissao == DateTime.MinValue ? null : $"{DataEmissao:yyyy-MM-dd}";
            // When XML is read, the text is handed to FormatoDataHora.FormatarData with '-' as the
            // separator.
            set => DataEmissao = FormatoDataHora.FormatarData(value, '-');
        }

        public static InfCteAnu Criar()
        {
            return new InfCteAnu();
        }

        public InfCteAnu ComChaveCte(string chaveCte)
        {
            ChaveCte = HelperString.LimparEspacos(chaveCte);
            return this;
        }

        public InfCteAnu ComDataEmissao(DateTime dataEmissao)
        {
            DataEmissao = dataEmissao;
            return this;
        }
    }
}
