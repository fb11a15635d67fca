/*
 * The comData choice of Entrega.Data. It keeps DataProgramada as a DateTime, exposes it as dProg
 * text, and takes TipoPeriodo from ComTipoPeriodo.
 */
using System;
using System.Xml.Serialization;
using MelriRa.Infrastructure.Crosscutting.DFe.Util;

namespace MelriRa.Infrastructure.Crosscutting.DFe.ConhecimentoTransporteEletronico.Classes.ConhecimentoTransporte.Complemento.TiposEntrega
{
    public class ComData : ComDataBase
    {
        [XmlIgnore]
        public DateTime DataProgramada { get; set; }

        [XmlElement(ElementName = "dProg")]
        public string stringDProg
        {
            // DateTime.MinValue, the default of an unset DataProgramada, gives null, so dProg is
            // omitted; any other date is written as yyyy-MM-dd. Reading parses the text through
            // FormatarData('-').
            get => DataProgramada == DateTime.MinValue ? null : $"{DataProgramada:yyyy-MM-dd}";
            set => DataProgramada = value.FormatarData('-');
        }

        public ComData ComDataProgramada(DateTime dataProgramada)
        {
            this.DataProgramada = dataProgramada;
            return this;
        }

        public static ComData Criar()
        {
            return new ComData();
        }

        /// <summary>
        /// Informar "1" – Data programada "2" - Até data programada
        /// </summary>
        public ComData ComTipoPeriodo(int tipoPeriodo)
        {
            this.TipoPeriodo = tipoPeriodo;
            return this;
        }
    }
}
