/*
 * Empty abstract base; only derived types can be instantiated.
 */
namespace Otus.Modulo.PontoDeVendas.Aggregates
{
    public abstract class DocumentoFiscalLocal
    {
        protected DocumentoFiscalLocal()
        {
        }
    }
}
