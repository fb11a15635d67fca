/*
 * Adds to Lista<T> a header object that callers assign through SetarCabecalho and read back
 * through Cabecalho.
 */
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Mvvm;

namespace Otus.Modulo.PontoDeVendas.ViewModels.Paineis
{
    public class ListaCabecalho<T> : Lista<T>
    {
        public void SetarCabecalho(ICabecalho cabecalho)
        {
            Cabecalho = cabecalho;
        }

        public ICabecalho Cabecalho { get; protected set; }
    }
}
