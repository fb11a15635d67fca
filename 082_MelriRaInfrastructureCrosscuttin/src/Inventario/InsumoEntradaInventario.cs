/*
 * Plain XML data item for one inventory input line. Every field, the quantity included, is a
 * string written exactly as assigned, so any formatting or validation has to happen before the
 * values are set.
 */
using System;
using System.Xml.Serialization;

namespace MelriRa.Infrastructure.Crosscutting.Farmacia.Inventario
{
    [Serializable]
    public class InsumoEntradaInventario
    {
        [XmlElement(ElementName = "classeTerapeutica")]
        public string ClasseTerapeutica { get; set; }
        [XmlElement(ElementName = "codigoInsumo")]
        public string CodigoInsumo { get; set; }
        [XmlElement(ElementName = "numeroLoteInsumo")]
        public string NumeroLoteInsumo { get; set; }
        [XmlElement(ElementName = "insumoCNPJFornecedor")]
        public string InsumoCNPJFornecedor { get; set; }
        [XmlElement(ElementName = "quantidadeInsumo")]
        public string QuantidadeInsumo { get; set; }
        [XmlElement(ElementName = "tipoUnidade")]
        public string TipoUnidade { get; set; }
    }
}
