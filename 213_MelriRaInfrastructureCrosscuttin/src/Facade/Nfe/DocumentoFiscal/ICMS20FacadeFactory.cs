/*
 * Accumulates the twelve ICMS20 values through chained setters and creates an ICMS20BaseFacade
 * from them when Criar is called. Each setter overwrites one field and returns this, so calls
 * chain in any order and the last one wins. Criar may be called again to get another facade built
 * from the current values. Fields never set are passed as 0.
 */
using MelriRa.Infrastructure.Crosscutting.Facade.Nfe.DocumentoFiscal;

namespace MelriRa.Infrastructure.Crosscutting.DFe.Facade.Nfe.DocumentoFiscal
{
    public class ICMS20FacadeFactory
    {
        private int _origem;
        private int _modalidadeBaseCalculo;
        /// <summary>
        /// Stored as given; neither this factory nor the facade applies it to _valorBaseCalculo.
        /// </summary>
        private decimal _percentualReducao;
        private decimal _valorBaseCalculo;
        private decimal _percentual;
        private decimal _valor;
        private decimal _valorBaseCalculoFCP;
        private decimal _percentualFCP;
        private decimal _valorFCP;
        /// <summary>
        /// The three Deson fields are independent: setting the value leaves the reason and the
        /// indicator at 0 unless their own setters are called.
        /// </summary>
        private decimal _valorIcmsDesonerado;
        private int _motivoDesoneracaoIcms;
        private int _indicadorDesoneracao;

        public ICMS20FacadeFactory SetarOrigem(int origem)
        {
            _origem = origem;
            return this;
        }
        public ICMS20FacadeFactory SetarModalidadeBaseCalculo(int modalidadeBaseCalculo)
        {
            _modalidadeBaseCalculo = modalidadeBaseCalculo;
            return this;
        }
        public ICMS20FacadeFactory SetarPercentualReducao(decimal percentualReducao)
        {
            _percentualReducao = percentualReducao;
            return this;
        }
        public ICMS20FacadeFactory SetarValorBaseCalculo(decimal valorBaseCalculo)
        {
            _valorBaseCalculo = valorBaseCalculo;
            return this;
        }
        public ICMS20FacadeFactory SetarPercentual(decimal percentual)
        {
            _percentual = percentual;
            return this;
        }
        public ICMS20FacadeFactory SetarValor(decimal valor)
        {
            _valor = valor;
            return this;
        }
        public ICMS20FacadeFactory SetarValorBaseCalculoFCP(decimal valorBaseCalculoFCP)
        {
            // The FCP base, percent and value are each set separately, and none is computed from
            // the others.
            _valorBaseCalculoFCP = valorBaseCalculoFCP;
            return this;
        }
        public ICMS20FacadeFactory SetarPercentualFCP(decimal percentualFCP)
        {
            _percentualFCP = percentualFCP;
            return this;
        }
        public ICMS20FacadeFactory SetarValorFCP(decimal valorFCP)
        {
            _valorFCP = valorFCP;
            return this;
        }
        public ICMS20FacadeFactory SetarValorIcmsDesonerado(decimal valorIcmsDesonerado)
        {
            _valorIcmsDesonerado = valorIcmsDesonerado;
            return this;
        }
        /// <summary>
        /// The reason is an int code passed through unchanged to motDesICMS.
        /// </summary>
        public ICMS20FacadeFactory SetarMotivoDesoneracaoIcms(int motivoDesoneracaoIcms)
        {
            _motivoDesoneracaoIcms = motivoDesoneracaoIcms;
            return this;
        }
        public ICMS20FacadeFactory SetarIndicadorDesoneracao(int indicadorDesoneracao)
        {
            _indicadorDesoneracao = indicadorDesoneracao;
            return this;
        }

        public IICMS20Facade Criar()
        {
            // The positional order must follow the ICMS20BaseFacade constructor, where
            // percentualReducao comes before valorBaseCalculo. Swapping those two decimals would
            // still compile.
            return new ICMS20BaseFacade(
                _origem,
                _modalidadeBaseCalculo,
                _percentualReducao,
                _valorBaseCalculo,
                _percentual,
                _valor,
                _valorBaseCalculoFCP,
                _percentualFCP,
                _valorFCP,
                _valorIcmsDesonerado,
                _motivoDesoneracaoIcms,
                _indicadorDesoneracao
                );
        }
    }
}
