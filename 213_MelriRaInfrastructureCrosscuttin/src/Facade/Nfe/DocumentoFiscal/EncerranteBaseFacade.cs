/*
 * Wraps the five values in an encerrante object built once in the constructor and returns that
 * same instance from Obter on every call.
 */
using MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Classes.NotaFiscal.GruposNFe.L01;
using MelriRa.Infrastructure.Crosscutting.Facade.Nfe.DocumentoFiscal;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Infrastructure.Crosscutting.DFe.Facade.Nfe.DocumentoFiscal
{
    public class EncerranteBaseFacade : IEncerranteFacade
    {

        private readonly encerrante _encerrante;

        public EncerranteBaseFacade(int nBicoDoAbastecimento, int nBombaDoAbastecimento, int nTanqueDoAbastecimento, decimal encerranteInicial, decimal encerranteFinal)
        {
            _encerrante = new encerrante
            {
                nBico = nBicoDoAbastecimento,

                nBomba = nBombaDoAbastecimento,

                nTanque = nTanqueDoAbastecimento,

                vEncIni = encerranteInicial,

                vEncFin = encerranteFinal

            };
        }

        /// <summary>
        /// The as cast gives null instead of throwing when TEncerrante is not encerrante or a type
        /// it converts to by reference.
        /// </summary>
        public TEncerrante Obter<TEncerrante>() where TEncerrante : class
        {
            return _encerrante as TEncerrante;

        }

    }
}
