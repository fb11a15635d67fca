/*
 * Holds one file entry that is read from or written to XML. Each nullable date is hidden from the
 * serializer and exposed through a string twin. The twin is written under the date's own element
 * name in yyyy-MM-dd form: its getter formats the date and its setter parses it back. The
 * constructor fills the text fields with empty strings before any element is read.
 */
using System;
using System.Xml.Serialization;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Infrastructure.Crosscutting.EnvioPafEcf.ConsultaPendencias
{
    public class Arquivo
    {
        public string Recibo { get; set; }
        public string HashArquivo { get; set; }
        public string NumeroFabricacaoEcf { get; set; }

        [XmlIgnore]
        public DateTime? DataReferencia { get; set; }
        /// <summary>
        /// The getter returns null for a null date, so the element can be left out. Otherwise only
        /// the date part is written and the time of day is dropped, so a round trip comes back at
        /// midnight.
        /// </summary>
        [XmlElement( "DataReferencia" )]
        public string DataReferenciaReadOnly
        {
            get
            {
                if ( DataReferencia == null )
                    return null;

                var data = DataReferencia.GetValueOrDefault();

                return data.ToString( "yyyy-MM-dd" );
            }
            set
            {
                // Blank or whitespace text leaves DataReferencia as it was, which is null on a new
                // object.
                if ( string.IsNullOrWhiteSpace( value ) ) 
                    return;
                
                DateTime data;
                // If parsing fails, the out value is DateTime.MinValue and the next line still
                // stores it, so text in another format becomes MinValue rather than null.
                DateTime.TryParseExact( value, "yyyy-MM-dd", System.Globalization.CultureInfo.InvariantCulture, System.Globalization.DateTimeStyles.None, out data );

                DataReferencia = data;
            }
        }

        [XmlIgnore]
        public DateTime? DataRecepcao { get; set; }
        /// <summary>
        /// Same pattern as DataReferenciaReadOnly: a null date gives null, blank input is skipped,
        /// and unparseable text stores DateTime.MinValue.
        /// </summary>
        [XmlElement( "DataRecepcao" )]
        public string DataRecepcaoReadOnly
        {
            get
            {
                if ( DataRecepcao == null )
                    return null;

                var data = DataRecepcao.GetValueOrDefault();

                return data.ToString( "yyyy-MM-dd" );
            }
            set
            {
                if ( string.IsNullOrWhiteSpace( value ) )
                    return;

                DateTime data;
                DateTime.TryParseExact( value, "yyyy-MM-dd", System.Globalization.CultureInfo.InvariantCulture, System.Globalization.DateTimeStyles.None, out data );

                DataRecepcao = data;
            }
        }

        [XmlIgnore]
        public DateTime? DataProcessamento { get; set; }
        /// <summary>
        /// Same string twin for DataProcessamento, with the same null, blank and parse-failure
        /// behavior.
        /// </summary>
        [XmlElement("DataProcessamento")]
        public string DataProcessamentoReadOnly
        {
            get
            {
                if (DataProcessamento == null)
                    return null;

                var data = DataProcessamento.GetValueOrDefault();

                return data.ToString("yyyy-MM-dd");
            }
            set
            {
                if (string.IsNullOrWhiteSpace(value))
                    return;

                DateTime data;
                DateTime.TryParseExact(value, "yyyy-MM-dd", System.Globalization.CultureInfo.InvariantCulture, System.Globalization.DateTimeStyles.None, out data);

                DataProcessamento = data;
            }
        }

        /// <summary>
        /// Each code and description pair comes from separate elements; an absent code stays 0 and
        /// an absent description stays empty.
        /// </summary>
        public int TipoRecepcaoCodigo { get; set; }
        public string TipoRecepcaoDescricao { get; set; }

        public int SituacaoProcessamentoCodigo { get; set; }
        public string SituacaoProcessamentoDescricao { get; set; }


        /// <summary>
        /// Deserialization that goes through this parameterless constructor keeps these defaults
        /// for any element missing from the XML.
        /// </summary>
        public Arquivo()
		{
			this.SetarValoresPadroes();
		}

        /// <summary>
        /// Texts start empty, so a reply without them reads as empty rather than null.
        /// </summary>
        private void SetarValoresPadroes()
        {
            Recibo = string.Empty;
            HashArquivo = string.Empty;
            NumeroFabricacaoEcf = string.Empty;
            TipoRecepcaoDescricao = string.Empty;
            SituacaoProcessamentoDescricao = string.Empty;
        }
    }
}
