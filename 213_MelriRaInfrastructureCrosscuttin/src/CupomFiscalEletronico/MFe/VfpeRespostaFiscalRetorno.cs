/*
 * Builds the reply to a fiscal answer. Criar gives an empty instance whose only use is calling
 * ComRetorno. ComRetorno creates a new instance from the integrator's reply, copies the fiscal
 * answer id and runs ValidarRetorno before handing it back, so a failed validation reaches the
 * caller instead of the object.
 */
using MelriRa.Infrastructure.Crosscutting.DFe.CupomFiscalEletronico.MFe.Interfaces;

namespace MelriRa.Infrastructure.Crosscutting.DFe.CupomFiscalEletronico.MFe
{
    /// <summary>
    /// Reply to a fiscal answer sent to the validator; an integrator error is thrown by the base.
    /// </summary>
    public class VfpeRespostaFiscalRetorno : IntegradorFiscalRetornoVfpe, IVfpeRespostaFiscalRetorno
    {
        private VfpeRespostaFiscalRetorno() { }

        private VfpeRespostaFiscalRetorno(IntegradorRetornoVfpe integradorRetorno) : base(integradorRetorno)
        {
            // When the reply has no Resposta, IdRespostaFiscal stays null.
            IdRespostaFiscal = integradorRetorno.Resposta?.IdRespostaFiscal;
        }

        public static VfpeRespostaFiscalRetorno Criar() => new VfpeRespostaFiscalRetorno();

        public IVfpeRespostaFiscalRetorno ComRetorno(IntegradorRetornoVfpe integradorRetorno)
        {
            var retorno = new VfpeRespostaFiscalRetorno(integradorRetorno);
            retorno.ValidarRetorno();
            return retorno;
        }

        public string IdRespostaFiscal { get; }
    }
}
