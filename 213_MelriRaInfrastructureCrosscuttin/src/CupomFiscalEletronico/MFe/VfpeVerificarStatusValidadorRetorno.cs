/*
 * Builds the reply to a status query. Criar gives an empty instance whose only use is calling
 * ComRetorno. ComRetorno creates a new instance from the integrator's reply and runs
 * ValidarRetorno before returning it.
 */
using MelriRa.Infrastructure.Crosscutting.DFe.CupomFiscalEletronico.MFe.Interfaces;

namespace MelriRa.Infrastructure.Crosscutting.DFe.CupomFiscalEletronico.MFe
{
    /// <summary>
    /// Reply to a status query of the validator; an integrator error is thrown by the base.
    /// </summary>
    public class VfpeVerificarStatusValidadorRetorno : IntegradorFiscalRetornoVfpe, IVerificarStatusValidadorRetorno
    {
        private VfpeVerificarStatusValidadorRetorno() { }

        /// <summary>
        /// This class adds no data of its own; only the code and message that the base reads are
        /// carried.
        /// </summary>
        private VfpeVerificarStatusValidadorRetorno(IntegradorRetornoVfpe integradorRetorno) : base(integradorRetorno)
        {
        }

        public static VfpeVerificarStatusValidadorRetorno Criar() => new VfpeVerificarStatusValidadorRetorno();

        public IVerificarStatusValidadorRetorno ComRetorno(IntegradorRetornoVfpe integradorRetorno)
        {
            var retorno = new VfpeVerificarStatusValidadorRetorno(integradorRetorno);
            retorno.ValidarRetorno();
            return retorno;
        }
    }
}
