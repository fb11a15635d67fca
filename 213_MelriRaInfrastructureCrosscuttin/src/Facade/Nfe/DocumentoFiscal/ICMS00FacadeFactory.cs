/*
 * Accumulates the seven ICMS00 values through chained setters and turns them into an
 * ICMS00BaseFacade when Criar is called. Each setter overwrites one field and returns this, so the
 * order of calls does not matter and the last call for a field wins. Criar can be called
 * repeatedly, and each call builds a new facade from the fields' current values.
 */
using MelriRa.Infrastructure.Crosscutting.Facade.Nfe.DocumentoFiscal;

namespace MelriRa.Infrastructure.Crosscutting.DFe.Facade.Nfe.DocumentoFiscal
{
    public class ICMS00FacadeFactory
    {
        /// <summary>
        /// Any field not set before Criar keeps its default, which is 0 for both the ints and the
        /// decimals.
        /// </summary>
        private int _origem;
        private int _modalidadeBaseCalculo;
        private decimal _valorBaseCalculo;
        private decimal _percentual;
        private decimal _valor;
        private decimal _percentualFCP;
        private decimal _valorFCP;

        public ICMS00FacadeFactory SetarOrigem(int origem)
        {
            _origem = origem;
            return this;
        }

        public ICMS00FacadeFactory SetarModalidadeBaseCalculo(int modalidadeBaseCalculo)
        {
            _modalidadeBaseCalculo = modalidadeBaseCalculo;
            return this;
        }

        public ICMS00FacadeFactory SetarValorBaseCalculo(decimal valorBaseCalculo)
        {
            _valorBaseCalculo = valorBaseCalculo;
            return this;
        }

        public ICMS00FacadeFactory SetarPercentual(decimal percentual)
        {
            _percentual = percentual;
            return this;
        }

        public ICMS00FacadeFactory SetarValor(decimal valor)
        {
            _valor = valor;
            return this;
        }

        public ICMS00FacadeFactory SetarPercentualFCP(decimal percentualFCP)
        {
            _percentualFCP = percentualFCP;
            return this;
        }

        public ICMS00FacadeFactory SetarValorFCP(decimal valorFCP)
        {
            _valorFCP = valorFCP;
            return this;
        }

        public IICMS00Facade Criar()
        {
            // The arguments are positional and five of them are decimals, so swapping two would
            // still compile but put values in the wrong ICMS00 properties. This order must follow
            // the ICMS00BaseFacade constructor exactly.
            return new ICMS00BaseFacade(
                _origem,
                _modalidadeBaseCalculo,
                _valorBaseCalculo,
                _percentual,
                _valor,
                _percentualFCP,
                _valorFCP
            );
        }
    }
}
