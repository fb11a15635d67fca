/*
 * Builds the reply to a payment. Criar gives an empty instance whose only use is calling
 * ComRetorno. ComRetorno creates a new instance from the integrator's reply, copies the payment id
 * and runs ValidarRetorno before handing it back, so a failed validation reaches the caller
 * instead of the object.
 */
using MelriRa.Infrastructure.Crosscutting.DFe.CupomFiscalEletronico.MFe.Interfaces;

namespace MelriRa.Infrastructure.Crosscutting.DFe.CupomFiscalEletronico.MFe
{
    /// <summary>
    /// Reply to a payment sent to the validator; an integrator error is thrown by the base.
    /// </summary>
    public class VfpeEnviarPagamentoRetorno : IntegradorFiscalRetornoVfpe, IVfpeEnviarPagamentoRetorno
    {
        private VfpeEnviarPagamentoRetorno() { }

        private VfpeEnviarPagamentoRetorno(IntegradorRetornoVfpe integradorRetorno) : base(integradorRetorno)
        {
            // When the reply has no Resposta, IdPagamento stays null.
            IdPagamento = integradorRetorno.Resposta?.IdPagamento;
        }

        public static VfpeEnviarPagamentoRetorno Criar() => new VfpeEnviarPagamentoRetorno();

        public IVfpeEnviarPagamentoRetorno ComRetorno(IntegradorRetornoVfpe integradorRetorno)
        {
            var retorno = new VfpeEnviarPagamentoRetorno(integradorRetorno);
            retorno.ValidarRetorno();
            return retorno;
        }

        public string IdPagamento { get; }
    }
}
