/*
 * Fluent builder that stores a code, a percentage and a value for gCredFacade; the code passes
 * through LimparEspacos on the way in, while the two decimals are kept as given. Criar hands the
 * three fields to a new gCredFacade.
 */
using MelriRa.Infrastructure.Crosscutting.Facade.Nfe.DocumentoFiscal;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Infrastructure.Crosscutting.DFe.Facade.Nfe.DocumentoFiscal
{
    public class gCredFacadeFactory
    {
        private string _codigoBeneficioCreditoPresumido;

        private decimal _percentualCreditoPresumido;

        private decimal _valorCreditoPresumido;

        public gCredFacadeFactory SetarCodigoBeneficioCreditoPresumido(string codigoBeneficioCreditoPresumido)
        {

            _codigoBeneficioCreditoPresumido = codigoBeneficioCreditoPresumido.LimparEspacos();

            return this;

        }

        public gCredFacadeFactory SetarPercentualCreditoPresumido(decimal percentualCreditoPresumido)
        {

            _percentualCreditoPresumido = percentualCreditoPresumido;

            return this;

        }

        public gCredFacadeFactory SetarValorCreditoPresumido(decimal valorCreditoPresumido)
        {

            _valorCreditoPresumido = valorCreditoPresumido;

            return this;

        }

        /// <summary>
        /// Unset fields reach gCredFacade as null and 0; each call creates a new facade from the
        /// current fields.
        /// </summary>
        public IgCredFacade Criar()
        {

            return new gCredFacade(_codigoBeneficioCreditoPresumido, _percentualCreditoPresumido, _valorCreditoPresumido);

        }

    }
}
