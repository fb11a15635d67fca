/*
 * Intermediary group with CNPJ and idCadIntTran. InfNFe writes it only when Ide.indIntermed is not
 * null, so filling these fields alone does not put them in the XML.
 */
using System.Xml.Serialization;

namespace MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Classes.NotaFiscal.GruposNFe.YB01
{
    public class InfIntermed
    {
        #region Construtores

        public InfIntermed()
        {

        }

        #endregion Construtores

        #region Propriedades

        #region Pasta 01. Grupo YB – Informações das Demais Vendas Realizadas em Plataformas Eletrônicas

        [XmlElement(ElementName = "CNPJ")]
        public string Cnpj { get; set; }

        [XmlElement(ElementName = "idCadIntTran")]
        public string IdCadIntTran { get; set; }
        #endregion

        #endregion Propriedades
    }
}
