/*
 * Builds an IICMS53Facade from the origin, taxed quantity, ad rem rate and the monophase, deferred
 * and ad rem amounts. These are gathered through chained setters and then passed together to
 * ICMS53BaseFacade in Criar. Setters just store a value and return the factory, so call order is
 * free and repeating a setter overwrites the earlier value.
 */
using MelriRa.Infrastructure.Crosscutting.Facade.Nfe.DocumentoFiscal;

namespace MelriRa.Infrastructure.Crosscutting.DFe.Facade.Nfe.DocumentoFiscal
{
    public class ICMS53FacadeFactory
    {
        /// <summary>
        /// Every field starts at zero and no setter is required before Criar, so an unset amount is
        /// sent to the facade as 0.
        /// </summary>
        private int _origem;
        private decimal _quantidadeTributada;
        private decimal _percentualAdRem;
        private decimal _valorIcmsMonoOp;
        private decimal _percentualDiferimento;
        private decimal _valorIcmsDiferido;
        private decimal _valorAdRem;

        public ICMS53FacadeFactory SetarOrigem(int origem)
        {
            _origem = origem;

            return this;
        }

        public ICMS53FacadeFactory SetarQuantidadeTributada(decimal quantidadeTributada)
        {
            _quantidadeTributada = quantidadeTributada;

            return this;
        }

        public ICMS53FacadeFactory SetarPercentualAdRem(decimal percentualAdRem)
        {
            _percentualAdRem = percentualAdRem;

            return this;
        }

        public ICMS53FacadeFactory SetarValorIcmsMonoOp(decimal valorIcmsMonoOp)
        {
            _valorIcmsMonoOp = valorIcmsMonoOp;

            return this;
        }

        public ICMS53FacadeFactory SetarPercentualDiferimento(decimal percentualDiferimento)
        {
            _percentualDiferimento = percentualDiferimento;

            return this;
        }

        public ICMS53FacadeFactory SetarValorIcmsDiferido(decimal valorIcmsDiferido)
        {
            _valorIcmsDiferido = valorIcmsDiferido;

            return this;
        }

        public ICMS53FacadeFactory SetarValorAdRem(decimal valorAdRem)
        {
            _valorAdRem = valorAdRem;

            return this;
        }

        public IICMS53Facade Criar()
        {
            // Positional call: the seven values must stay in the constructor's parameter order.
            // All but the first are decimals, so a swap would not be caught by the compiler.
            return new ICMS53BaseFacade(_origem, _quantidadeTributada, _percentualAdRem, _valorIcmsMonoOp, _percentualDiferimento, _valorIcmsDiferido, _valorAdRem);
        }
    }
}
