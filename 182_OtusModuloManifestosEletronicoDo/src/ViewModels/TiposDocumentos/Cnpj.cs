/*
 * Declares the contractor document type with a display label and input mask.
 */
namespace Otus.Modulo.ManifestosEletronicoDocumentoFiscal.ViewModels.TiposDocumentos
{
    public class Cnpj : TipoDocumentoContratente
    {
        public Cnpj() : base("CNPJ", "AA.AAA.AAA/AAAA-AA")
        {
        }
    }
}
