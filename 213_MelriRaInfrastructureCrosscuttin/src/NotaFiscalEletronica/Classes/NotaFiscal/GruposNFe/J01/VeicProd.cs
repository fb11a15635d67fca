/*
 * An empty class, so it serializes with no child elements.
 */
namespace MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Classes.NotaFiscal.GruposNFe.J01;

public class VeicProd
{
}
