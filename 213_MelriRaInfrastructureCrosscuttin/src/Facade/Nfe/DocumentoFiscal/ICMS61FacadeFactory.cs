/*
 * Collects the origin and the previously retained ad rem rate, amount and taxed quantity through
 * chained setters, each storing one field and returning the factory. Criar then passes all four to
 * ICMS61BaseFacade and returns it as IICMS61Facade.
 */
using MelriRa.Infrastructure.Crosscutting.Facade.Nfe.DocumentoFiscal;

namespace MelriRa.Infrastructure.Crosscutting.DFe.Facade.Nfe.DocumentoFiscal
{
    public class ICMS61FacadeFactory
    {
        private int _origem;
        private decimal _percentualAdRemRetidoAnteriormente;
        private decimal _valorAdRemRetidoAnteriormente;
        private decimal _quantidadeTributadaRetidaAnteriormente;

        public ICMS61FacadeFactory SetarOrigem(int origem)
        {
            _origem = origem;

            return this;
        }

        public ICMS61FacadeFactory SetarPercentualAdRemRetidoAnteriormente(decimal percentualAdRemRetidoAnteriormente)
        {
            _percentualAdRemRetidoAnteriormente = percentualAdRemRetidoAnteriormente;

            return this;
        }

        public ICMS61FacadeFactory SetarValorAdRemRetidoAnteriormente(decimal valorAdRemRetidoAnteriormente)
        {
            _valorAdRemRetidoAnteriormente = valorAdRemRetidoAnteriormente;

            return this;
        }

        public ICMS61FacadeFactory SetarQuantidadeTributadaRetidaAnteriormente(decimal quantidadeTributadaRetidaAnteriormente)
        {
            _quantidadeTributadaRetidaAnteriormente = quantidadeTributadaRetidaAnteriormente;

            return this;
        }

        public IICMS61Facade Criar()
        {
            // Values not set before this call are passed as zero. The three decimals are
            // positional, so their order here must follow the constructor's parameters.
            return new ICMS61BaseFacade(_origem, _percentualAdRemRetidoAnteriormente, _valorAdRemRetidoAnteriormente, _quantidadeTributadaRetidaAnteriormente);
        }
    }
}
