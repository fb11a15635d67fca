/*
 * Builds Cfop objects from XML elements, reading each property from its matching upper-case
 * attribute, and returns a materialized list.
 */
using TalriBex.ServiceAdmG4.Objects.Cfops;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace TalriBex.ServiceAdmG4.Mappers
{
    public class MapperProjectionCfop
    {
        /// <summary>
        /// A missing string attribute gives null, but a missing RESULTADO or bool attribute makes
        /// the explicit XAttribute cast throw, which fails the whole list.
        /// </summary>
        public IEnumerable<Cfop> Map(IEnumerable<XElement> elements) =>
            elements.Select(element => new Cfop
            {
                Codigo = (string)element.Attribute("CODIGO"),
                Abreviacao = (string)element.Attribute("ABREVIACAO"),
                Resultado = (int)element.Attribute("RESULTADO"),
                Caixa = (bool)element.Attribute("CAIXA"),
                Compoe_Total_Nota = (bool)element.Attribute("COMPOE_TOTAL_NOTA"),
                Gera_Credito_Pis_Cofins = (bool)element.Attribute("GERA_CREDITO_PIS_COFINS")
            }).ToList();
    }
}
