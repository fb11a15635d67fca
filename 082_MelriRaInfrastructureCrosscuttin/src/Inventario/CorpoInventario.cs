/*
 * Body of an inventory message with a medicines section and an inputs section. The constructor
 * creates both so that adding entries never meets a null section.
 */
using System;
using System.Xml.Serialization;

namespace MelriRa.Infrastructure.Crosscutting.Farmacia.Inventario
{
    [Serializable]
    public class CorpoInventario
    {
        public CorpoInventario()
        {
            Medicamentos= new MedicamentosInventario();
            Insumos = new InsumosInventario();
        }

        [XmlElement(ElementName = "medicamentos")]
        public MedicamentosInventario Medicamentos { get; set; }
        [XmlElement(ElementName = "insumos")]
        public InsumosInventario Insumos { get; set; }

        /// <summary>
        /// Forwards to Medicamentos.AdicionarEntradaMedicamentosInventario, which only works while
        /// Medicamentos has not been set to null after construction.
        /// </summary>
        public void AdicionarMedicamentosInventario(MedicamentoEntradaInventario medicamentoEntradaInventario)
        {
            Medicamentos.AdicionarEntradaMedicamentosInventario(medicamentoEntradaInventario);
        }
    }
}
