/*
 * Collects the values of an ICMS51 tax group one at a time through chained setters, then hands
 * them all at once to ICMS51BaseFacade and returns it as IICMS51Facade. Each setter only
 * overwrites its own field and returns the same factory. Calls can therefore come in any order,
 * and the last call for a field wins. Nothing is checked or derived here, so any value left unset
 * reaches the facade as its default.
 */
using MelriRa.Infrastructure.Crosscutting.Facade.Nfe.DocumentoFiscal;

namespace MelriRa.Infrastructure.Crosscutting.DFe.Facade.Nfe.DocumentoFiscal
{
    /// <summary>
    /// The only state is these fields, so one instance can call Criar more than once. Each call
    /// builds a new facade from the values current at that moment, and setter calls made afterwards
    /// do not change facades already built.
    /// </summary>
    public class ICMS51FacadeFactory
    {
        private int _origem;
        private decimal _percentualReducao;
        /// <summary>
        /// The only reference-typed field: it stays null unless SetarCodigoBeneficioFiscal is
        /// called, while every numeric field starts at zero.
        /// </summary>
        private string _codigoBeneficioFiscal;
        private decimal _valorBaseCalculo;
        private decimal _percentual;
        private decimal _valor;
        private decimal _valorOperacao;
        private decimal _percentualDIF;
        private decimal _valorDIF;
        private int _modalidadeBaseCalculo;
        private decimal _valorBaseCalculoFCP;
        private decimal _percentualFCP;
        private decimal _valorFCP;

        public ICMS51FacadeFactory SetarOrigem(int origem)
        {
            _origem = origem;

            return this;
        }

        public ICMS51FacadeFactory SetarPercentualReducao(decimal percentualReducao)
        {
            _percentualReducao = percentualReducao;

            return this;
        }

        public ICMS51FacadeFactory SetarCodigoBeneficioFiscal(string codigoBeneficioFiscal)
        {
            _codigoBeneficioFiscal = codigoBeneficioFiscal;

            return this;
        }

        public ICMS51FacadeFactory SetarValorBaseCalculo(decimal valorBaseCalculo)
        {
            _valorBaseCalculo = valorBaseCalculo;

            return this;
        }

        public ICMS51FacadeFactory SetarPercentual(decimal percentual)
        {
            _percentual = percentual;

            return this;
        }

        public ICMS51FacadeFactory SetarValor(decimal valor)
        {
            _valor = valor;

            return this;
        }

        public ICMS51FacadeFactory SetarValorOperacao(decimal valorOperacao)
        {
            _valorOperacao = valorOperacao;

            return this;
        }

        public ICMS51FacadeFactory SetarPercentualDIF(decimal percentualDIF)
        {
            _percentualDIF = percentualDIF;

            return this;
        }

        public ICMS51FacadeFactory SetarValorDIF(decimal valorDIF)
        {
            _valorDIF = valorDIF;

            return this;
        }

        public ICMS51FacadeFactory SetarModalidadeBaseCalculo(int modalidadeBaseCalculo)
        {
            _modalidadeBaseCalculo = modalidadeBaseCalculo;

            return this;
        }

        public ICMS51FacadeFactory SetarValorBaseCalculoFCP(decimal valorBaseCalculoFCP)
        {
            _valorBaseCalculoFCP = valorBaseCalculoFCP;

            return this;
        }

        public ICMS51FacadeFactory SetarPercentualFCP(decimal percentualFCP)
        {
            _percentualFCP = percentualFCP;

            return this;
        }

        public ICMS51FacadeFactory SetarValorFCP(decimal valorFCP)
        {
            _valorFCP = valorFCP;

            return this;
        }

        public IICMS51Facade Criar()
        {
            // Arguments are positional, so their order must match the ICMS51BaseFacade
            // constructor. Two decimals swapped here would still compile but would land in the
            // wrong tax fields.
            return new ICMS51BaseFacade(_origem, _percentualReducao, _codigoBeneficioFiscal, _valorBaseCalculo, _percentual, _valor, _valorOperacao, _percentualDIF, _valorDIF, _modalidadeBaseCalculo, _valorBaseCalculoFCP, _percentualFCP, _valorFCP);
        }
    }
}
