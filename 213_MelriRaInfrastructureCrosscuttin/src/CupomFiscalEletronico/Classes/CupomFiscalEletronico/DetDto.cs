/*
 * Flat transfer object for one CFe item. DetProjections fills it from a Det, and
 * DetProjections.Morfar turns it back into a Det. ValorTotal is filled only when reading and is
 * not used when building.
 */
using System.Collections.Generic;

namespace MelriRa.Infrastructure.Crosscutting.DFe.CupomFiscalEletronico.Classes.CupomFiscalEletronico
{
    public class DetDto
    {
        public int NumeroItem { get; set; }
        public string Codigo { get; set; }
        public string CodigoBarras { get; set; }
        public string Descricao { get; set; }
        public string CodigoNcm { get; set; }
        public int Cfop { get; set; }
        public string UnidadeMedida { get; set; }
        public decimal Quantidade { get; set; }
        public decimal PrecoUnitario { get; set; }
        public decimal ValorDesconto { get; set; }
        public decimal ValorAcrescimo { get; set; }
        public decimal ValorTotal { get; set; }
        public ImpostoDto Imposto { get; set; }
        public string Observacao { get; set; }
        public string Cest { get; set; }
        /// <summary>
        /// Starts as an empty list, so a DTO that never assigns it still enumerates without null.
        /// </summary>
        public IEnumerable<ObsFiscoDetDto> ObsFiscoDet { get; set; } = new List<ObsFiscoDetDto>();
    }
}
