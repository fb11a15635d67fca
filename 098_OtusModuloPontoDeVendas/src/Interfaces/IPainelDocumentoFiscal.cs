/*
 * Combines IAtalhos and IMenuRibbon with a subtotal, finalization, and paired event subscription
 * methods.
 */
namespace Otus.Modulo.PontoDeVendas.Interfaces
{
    public interface IPainelDocumentoFiscal : IAtalhos, IMenuRibbon
    {
        decimal Subtotal { get; }

        void FinalizarDocumentoFiscal();
        void AssinarEventos();
        void DesassinarEventos();
    }
}
