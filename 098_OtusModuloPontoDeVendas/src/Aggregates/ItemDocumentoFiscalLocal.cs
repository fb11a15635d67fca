/*
 * Empty abstract base that only subclasses can construct, through the protected constructor.
 */
namespace Otus.Modulo.PontoDeVendas.Aggregates
{
    public abstract class ItemDocumentoFiscalLocal
    {
        protected ItemDocumentoFiscalLocal() {}
    }
}
