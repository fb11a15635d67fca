/*
 * Models one stock entry with a reference date and its pending items. The nullable date is skipped
 * by the XML serializer and is carried instead as yyyy-MM-dd text through a string property that
 * converts in both directions.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Xml.Serialization;

namespace MelriRa.Infrastructure.Crosscutting.EnvioPafEcf.ConsultaPendencias
{
    public class Estoque
    {
        [XmlIgnore]
        [Display(AutoGenerateField = false)]
        [Editable(false)]
        public DateTime? DataReferencia { get; set; }

        [Display(AutoGenerateField = false)]
        [XmlElement("DataReferencia")]
        public string DataReferenciaReadOnly
        {
            get
            {
                DateTime? d = DataReferencia;

                if (d.HasValue)
                {
                    return d.Value.ToString("yyyy-MM-dd");
                }
                // A missing date returns null, which XmlSerializer leaves out of the output.
                return null;
            }
            set
            {
                // Blank text leaves the current date unchanged; text that does not match the
                // pattern stores default(DateTime), because TryParseExact resets d.
                if (!string.IsNullOrWhiteSpace(value))
                {
                    DateTime d;
                    DateTime.TryParseExact(value, "yyyy-MM-dd", System.Globalization.CultureInfo.InvariantCulture, System.Globalization.DateTimeStyles.None, out d);
                    DataReferencia = d;
                }
            }
        }

        [Editable(false)]
        [Display(Name = "Pendências")]
        public List<Pendencia> Pendencias { get; set; }

        public Estoque()
        {
            Pendencias = new List<Pendencia>();
        }
    }
}
