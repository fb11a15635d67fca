/*
 * The noPeriodo choice of Entrega.Data: a start date and an end date, written as dIni and dFim,
 * with TipoPeriodo fixed at 4 by the constructor.
 */
using System;
using System.Xml.Serialization;
using MelriRa.Infrastructure.Crosscutting.DFe.Util;

namespace MelriRa.Infrastructure.Crosscutting.DFe.ConhecimentoTransporteEletronico.Classes.ConhecimentoTransporte.Complemento.TiposEntrega
{
    public class NoPeriodo : ComDataBase
    {
        public NoPeriodo()
        {
            this.TipoPeriodo = 4;
        }
        
        [XmlIgnore]
        public DateTime DataInicio { get; set; }

        [XmlElement(ElementName = "dIni")]
        public string stringDIni
        {
            // An unset DateTime equals MinValue, so an unset start date is omitted from the XML.
            // Set dates print as yyyy-MM-dd and are read back through FormatarData('-').
            get => DataInicio == DateTime.MinValue ? null : DataInicio.ToString("yyyy-MM-dd");
            set => DataInicio = value.FormatarData('-');
        }

        [XmlIgnore]
        public DateTime DataFim { get; set; }

        [XmlElement(ElementName = "dFim")]
        public string stringDFim
        {
            // The same rule applies to DataFim: leaving it unset drops dFim from the XML.
            get => DataFim == DateTime.MinValue ? null : DataFim.ToString("yyyy-MM-dd");
            set => DataFim = value.FormatarData('-');
        }

        public static NoPeriodo Criar()
        {
            return new NoPeriodo();
        }

        public NoPeriodo ComDataInicio(DateTime dataInicio)
        {
            this.DataInicio = dataInicio;
            return this;
        }

        public NoPeriodo ComDataFim(DateTime dataFim)
        {
            this.DataFim = dataFim;
            return this;
        }
    }
}
