/*
 * Gathers an inventory's medications for XML serialization. The constructor starts an empty list,
 * and each medication added is wrapped in a new EntradaMedicamentosInventario.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace MelriRa.Infrastructure.Crosscutting.Farmacia.Inventario
{
    /// <summary>
    /// Medications of an inventory; each one added goes inside its own entradaMedicamentos element.
    /// </summary>
    [Serializable]
    public class MedicamentosInventario
    {
        public MedicamentosInventario()
        {
            // Starting with an empty list lets AdicionarEntradaMedicamentosInventario add to it at
            // once.
            EntradaMedicamentos = new List<EntradaMedicamentosInventario>();
        }

        /// <summary>
        /// With XmlElement and no wrapper element, XmlSerializer writes each list item directly as
        /// a repeated entradaMedicamentos element.
        /// </summary>
        [XmlElement(ElementName = "entradaMedicamentos")]
        public List<EntradaMedicamentosInventario> EntradaMedicamentos { get; set; }

        public void AdicionarEntradaMedicamentosInventario(MedicamentoEntradaInventario medicamentoEntradaInventario)
        {
            EntradaMedicamentos.Add(new EntradaMedicamentosInventario(medicamentoEntradaInventario));
        }
    }
}
