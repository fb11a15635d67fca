/*
 * Holds the four ICMS02 values set by chained setters and passes them to a new ICMS02BaseFacade
 * each time Criar runs. Values never set arrive as 0.
 */
using MelriRa.Infrastructure.Crosscutting.Facade.Nfe.DocumentoFiscal;

namespace MelriRa.Infrastructure.Crosscutting.DFe.Facade.Nfe.DocumentoFiscal
{
    public class ICMS02FacadeFactory
    {
        private int _origem;
        private decimal _percentualAdRem;
        private decimal _valorAdRem;
        private decimal _qBcMono;

        public ICMS02FacadeFactory SetarOrigem(int origem)
        {
            _origem = origem;
            return this;
        }

        public ICMS02FacadeFactory SetarPercentualAdRem(decimal percentualAdRen)
        {
            _percentualAdRem = percentualAdRen;
            return this;
        }

        public ICMS02FacadeFactory SetarValorAdRem(decimal valorAdRem)
        {
            _valorAdRem = valorAdRem;
            return this;
        }

        /// <summary>
        /// The quantity setter is named SetarQuantidadeTributada but fills _qBcMono, which the
        /// facade stores as qBCMono.
        /// </summary>
        public ICMS02FacadeFactory SetarQuantidadeTributada(decimal qBcMono)
        {
            _qBcMono = qBcMono;
            return this;
        }

        public IICMS02Facade Criar()
        {
            // The order must match the constructor: origin, then percent, value and quantity. All
            // three amounts are decimals, so a swap would compile unnoticed.
            return new ICMS02BaseFacade(_origem, _percentualAdRem, _valorAdRem, _qBcMono);
        }
    }
}
