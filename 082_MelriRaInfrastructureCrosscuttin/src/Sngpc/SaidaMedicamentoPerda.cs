/*
 * One loss record: a reason text, the medicine lines lost and the loss date as yyyy-MM-dd. It is
 * added to a message through Corpo.AdicionarSaidaMedicamentoPerda.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Infrastructure.Crosscutting.Farmacia.Sngpc
{
    [Serializable]
    public class SaidaMedicamentoPerda
    {
        public SaidaMedicamentoPerda()
        {
        }

        public SaidaMedicamentoPerda(string motivoPerdaMedicamento, IEnumerable<MedicamentoPerda> medicamentoPerda, DateTime dataPerdaMedicamento)
        {
            MotivoPerdaMedicamento = HelperString.RemoverAcentos(motivoPerdaMedicamento);
            // ToList copies the sequence into a new list, so later changes to the source are not
            // seen. A null sequence throws ArgumentNullException.
            MedicamentoPerda = medicamentoPerda.ToList();
            DataPerdaMedicamento = dataPerdaMedicamento.ToString("yyyy-MM-dd");
        }

        [XmlElement(ElementName = "motivoPerdaMedicamento")]
        public string MotivoPerdaMedicamento { get; set; }
        [XmlElement(ElementName = "medicamentoPerda")]
        public List<MedicamentoPerda> MedicamentoPerda { get; set; }
        [XmlElement(ElementName = "dataPerdaMedicamento")]
        public string DataPerdaMedicamento { get; set; }
    }
}
