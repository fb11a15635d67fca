/*
 * Declares Arma as a public class with no members or data.
 */
using System.Xml.Serialization;

namespace MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Classes.NotaFiscal.GruposNFe.L01
{
    public class Arma
    {

    }
}
