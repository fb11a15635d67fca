/*
 * One consumer sale record, combining the TipoReceituarioMedicamento and UsoMedicamento codes, the
 * notification number, the prescriber, buyer and patient, the sold medicine lines, and the
 * prescription and sale dates. Int codes become plain digit strings, both dates become yyyy-MM-dd
 * text, and the nested objects are assigned as passed. It is added to a message through
 * Corpo.AdicionarSaidaMedicamentoVendaAoConsumidor.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace MelriRa.Infrastructure.Crosscutting.Farmacia.Sngpc
{
    [Serializable]
    public class SaidaMedicamentoVendaAoConsumidor
    {
        public SaidaMedicamentoVendaAoConsumidor()
        {
        }

        public SaidaMedicamentoVendaAoConsumidor(int tipoReceituarioMedicamento, string numeroNotificacaoMedicamento, DateTime dataPrescricaoMedicamento, PrescritorMedicamento prescritorMedicamento, int usoMedicamento, CompradorMedicamento compradorMedicamento,
            PacienteMedicamento pacienteMedicamento, List<MedicamentoVenda> medicamentoVenda, DateTime dataVendaMedicamento)
        {
            TipoReceituarioMedicamento = tipoReceituarioMedicamento.ToString();
            NumeroNotificacaoMedicamento = numeroNotificacaoMedicamento;
            // Both dates lose their time of day, and the prescription and sale dates are not
            // compared with each other.
            DataPrescricaoMedicamento = dataPrescricaoMedicamento.ToString("yyyy-MM-dd");
            PrescritorMedicamento = prescritorMedicamento;
            UsoMedicamento = usoMedicamento.ToString();
            CompradorMedicamento = compradorMedicamento;
            PacienteMedicamento = pacienteMedicamento;
            // Unlike the other records, this list is stored by reference rather than copied, so
            // changes the caller makes to it later show up in this sale. A null list stays null
            // and writes no medicamentoVenda elements.
            MedicamentoVenda = medicamentoVenda;
            DataVendaMedicamento = dataVendaMedicamento.ToString("yyyy-MM-dd");
        }

        [XmlElement(ElementName = "tipoReceituarioMedicamento")]
        public string TipoReceituarioMedicamento { get; set; }
        [XmlElement(ElementName = "numeroNotificacaoMedicamento")]
        public string NumeroNotificacaoMedicamento { get; set; }
        [XmlElement(ElementName = "dataPrescricaoMedicamento")]
        public string DataPrescricaoMedicamento { get; set; }
        [XmlElement(ElementName = "prescritorMedicamento")]
        public PrescritorMedicamento PrescritorMedicamento { get; set; }
        [XmlElement(ElementName = "usoMedicamento")]
        public string UsoMedicamento { get; set; }
        [XmlElement(ElementName = "compradorMedicamento")]
        public CompradorMedicamento CompradorMedicamento { get; set; }
        [XmlElement(ElementName = "pacienteMedicamento")]
        public PacienteMedicamento PacienteMedicamento { get; set; }
        [XmlElement(ElementName = "medicamentoVenda")]
        public List<MedicamentoVenda> MedicamentoVenda { get; set; }
        [XmlElement(ElementName = "dataVendaMedicamento")]
        public string DataVendaMedicamento { get; set; }
    }
}
