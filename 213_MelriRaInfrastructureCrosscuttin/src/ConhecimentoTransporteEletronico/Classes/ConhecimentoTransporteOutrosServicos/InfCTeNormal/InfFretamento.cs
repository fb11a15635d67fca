/*
 * Describes the charter type and, for one type only, the date and time of the trip.
 */
using System;
using System.Xml.Serialization;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.DFe.Util;

namespace MelriRa.Infrastructure.Crosscutting.DFe.ConhecimentoTransporteEletronico.Classes.ConhecimentoTransporteOutrosServicos.InfCTeNormal
{
    public class InfFretamento
    {
        [XmlElement(ElementName = "tpFretamento")]
        public int TipoFretamento { get; set; }

        [XmlIgnore]
        public DateTime DataHoraViagem { get; set; }

        [XmlElement(ElementName = "dhViagem")]
        public string stringdhViagem
        {
            // Written only when TipoFretamento is 1 and a date was set. Any other type, or
            // DateTime.MinValue, yields null and omits dhViagem. The value takes the form
            // yyyy-MM-ddTHH:mm:ss followed by the zzz offset, such as -03:00.
            get { return TipoFretamento == 1 && DataHoraViagem != DateTime.MinValue ? $"{DataHoraViagem:yyyy-MM-dd}T{DataHoraViagem:HH:mm:ss}{DataHoraViagem:zzz}" : null; }
            set { DataHoraViagem = FormatoDataHora.FormatarDataHora(value, '-', 'T', ':'); }
        }

        public static InfFretamento Criar()
        {
            return new InfFretamento();
        }

        public InfFretamento ComTipoFretamento(TipoFretamentoCte tipoFretamentoCte)
        {
            // The enum is stored as its integer value, which the dhViagem getter compares with 1.
            this.TipoFretamento = (int) tipoFretamentoCte;
            return this;
        }

        public InfFretamento ComDataHoraViagem(DateTime dataHoraViagem)
        {
            this.DataHoraViagem = dataHoraViagem;
            return this;
        }
    }
}
