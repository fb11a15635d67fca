/*
 * Wraps one input item so that it serializes as a single insumoEntrada child element.
 */
using System;
using System.Xml.Serialization;

namespace MelriRa.Infrastructure.Crosscutting.Farmacia.Inventario
{
    [Serializable]
    public class EntradaInsumosInventario
    {
        [XmlElement(ElementName = "insumoEntrada")]
        public InsumoEntradaInventario InsumoEntrada { get; set; }
    }
}
