/*
 * Collects the seven ICMS15 values through chained setters and passes them to a new
 * ICMS15BaseFacade whenever Criar is called. Each setter replaces one field and returns this, so
 * the order of calls is free and repeated calls keep the last value. Fields never set reach the
 * facade as 0.
 */
using MelriRa.Infrastructure.Crosscutting.Facade.Nfe.DocumentoFiscal;

namespace MelriRa.Infrastructure.Crosscutting.DFe.Facade.Nfe.DocumentoFiscal
{
    public class ICMS15FacadeFactory
    {
        private int _origem;
        private decimal _percentualAdRem;
        private decimal _valorAdRem;
        /// <summary>
        /// The retained fields pair with the plain ones above; filling only the plain set leaves
        /// every retained value at 0.
        /// </summary>
        private decimal _percentualAdRemRetido;
        private decimal _valorAdRemRetido;
        private decimal _quantidadeTributada;
        private decimal _quantidadeTributadaRetida;

        public ICMS15FacadeFactory SetarOrigem(int origem)
        {
            _origem = origem;
            return this;
        }
        public ICMS15FacadeFactory SetarPercentualAdRem(decimal percentualAdRem)
        {
            _percentualAdRem = percentualAdRem;
            return this;
        }
        public ICMS15FacadeFactory SetarValorAdRem(decimal valorAdRem)
        {
            _valorAdRem = valorAdRem;
            return this;
        }
        public ICMS15FacadeFactory SetarPercentualAdRemRetido(decimal percentualAdRemRetido)
        {
            _percentualAdRemRetido = percentualAdRemRetido;
            return this;
        }
        public ICMS15FacadeFactory SetarValorAdRemRetido(decimal valorAdRemRetido)
        {
            _valorAdRemRetido = valorAdRemRetido;
            return this;
        }
        public ICMS15FacadeFactory SetarQuantidadeTributada(decimal quantidadeTributada)
        {
            _quantidadeTributada = quantidadeTributada;
            return this;
        }
        public ICMS15FacadeFactory SetarQuantidadeTributadaRetida(decimal quantidadeTributadaRetida)
        {
            _quantidadeTributadaRetida = quantidadeTributadaRetida;
            return this;
        }

        public IICMS15Facade Criar()
        {
            // The constructor takes percent, value, retained percent and retained value, then both
            // quantities. The six decimals are positional, so reordering them here compiles and
            // misplaces values.
            return new ICMS15BaseFacade(
                _origem,
                _percentualAdRem,
                _valorAdRem,
                _percentualAdRemRetido,
                _valorAdRemRetido,
                _quantidadeTributada,
                _quantidadeTributadaRetida
                );
        }
    }
}
