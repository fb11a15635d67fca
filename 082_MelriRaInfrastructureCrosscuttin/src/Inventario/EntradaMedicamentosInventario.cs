/*
 * Wraps one inventory medicine item so that it serializes as a medicamentoEntrada child element.
 */
using System;
using System.Xml.Serialization;

namespace MelriRa.Infrastructure.Crosscutting.Farmacia.Inventario
{
    [Serializable]
    public class EntradaMedicamentosInventario
    {
        public EntradaMedicamentosInventario()
        {
        }

        /// <summary>
        /// Keeps a reference to the given item rather than a copy of it.
        /// </summary>
        public EntradaMedicamentosInventario(MedicamentoEntradaInventario medicamentoEntrada)
        {
            MedicamentoEntrada = medicamentoEntrada;
        }

        [XmlElement(ElementName = "medicamentoEntrada")]
        public MedicamentoEntradaInventario MedicamentoEntrada { get; set; }
    }
}
