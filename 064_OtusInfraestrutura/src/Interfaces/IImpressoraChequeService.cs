using MelriRa.Infrastructure.Crosscutting.ImpressoraCheque.Interfaces;

namespace Otus.Infraestrutura.Interfaces
{
    /// <summary>
    /// Prints a cheque document.
    /// </summary>
    public interface IImpressoraChequeService
    {
        void Imprimir(IChequeDocumento chequeDocumento);
    }
}
