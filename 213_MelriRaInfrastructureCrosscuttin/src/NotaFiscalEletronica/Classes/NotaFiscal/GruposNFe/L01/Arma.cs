using System.Xml.Serialization;
using MelriRa.Infrastructure.Crosscutting.NetFramework.Utils;

namespace MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Classes.NotaFiscal.GruposNFe.L01
{
    /// <summary>
    /// Empty: an instance adds no child elements to the XML.
    /// </summary>
    public class Arma
    {

    }
}
