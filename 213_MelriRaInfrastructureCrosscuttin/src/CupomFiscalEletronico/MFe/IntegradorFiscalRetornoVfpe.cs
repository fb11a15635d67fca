/*
 * Base result of a VFP-e integrator reply. The constructor throws an Exception carrying Erro.Valor
 * when the reply has an Erro element. Otherwise it copies IntegradorResposta's Codigo and Valor
 * into Codigo and Mensagem.
 */
using System;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Infrastructure.Crosscutting.DFe.CupomFiscalEletronico.MFe
{
    public class IntegradorFiscalRetornoVfpe : Interfaces.IIntegradorFiscalRetornoVfpe
    {
        public IntegradorFiscalRetornoVfpe(){}

        public IntegradorFiscalRetornoVfpe(IntegradorRetornoVfpe integradorRetorno)
        {
            if (integradorRetorno.Erro.IsNotNull()) throw new Exception(integradorRetorno.Erro.Valor);

            Codigo = integradorRetorno.IntegradorResposta.Codigo;
            Mensagem = integradorRetorno.IntegradorResposta.Valor;
        }

        protected string RetornarMensagemLegivelParaOCliente(string mensagemPersonalizada = null)
        {
            // A null custom message falls back to Mensagem. If that is null too, the interpolation
            // yields an empty string.
            return $"{mensagemPersonalizada ?? Mensagem}";
        }

        public virtual void ValidarRetorno() { }

        public string Codigo { get; }
        public string Mensagem { get; }
    }
}
