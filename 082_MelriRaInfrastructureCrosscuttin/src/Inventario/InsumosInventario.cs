/*
 * Inputs section of an inventory body. Each list item becomes its own entradaInsumos element, with
 * no wrapping list element.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace MelriRa.Infrastructure.Crosscutting.Farmacia.Inventario
{
    [Serializable]
    public class InsumosInventario
    {
        [XmlElement(ElementName = "entradaInsumos")]
        public List<EntradaInsumosInventario> EntradaInsumos { get; set; }
    }
}
