/*
 * Parses the reply to the unblock command and treats '17000' at position 1 as the only success.
 * ComRetorno accepts either the native pointer, converted by the base class, or a ready string
 * split on '|'. Both overloads build a new instance from the array and validate it before
 * returning it.
 */
using System;
using MelriRa.Infrastructure.Crosscutting.DFe.CupomFiscalEletronico.Functions;
using MelriRa.Infrastructure.Crosscutting.DFe.CupomFiscalEletronico.Interfaces;

namespace MelriRa.Infrastructure.Crosscutting.DFe.CupomFiscalEletronico.Classes
{
    public class SatDesbloquearSatRetorno : SatRetornoDefault, ISatDesbloquearSatRetorno
    {
        private const string CodigoDeRetornoDeSatDesbloqueadoComSucesso = "17000";

        public override string NumeroSessao => _retorno.ToStringOrEmpty(0);
        public override string CodigoEeeee => _retorno.ToStringOrEmpty(1);
        public override string Mensagem => _retorno.ToStringOrEmpty(2);
        public override string CodigoReferencia => _retorno.ToStringOrEmpty(3);
        public override string MensagemSefaz => _retorno.ToStringOrEmpty(4);

        private string[] _retorno = new string[0];
        private SatDesbloquearSatRetorno() { }
        public SatDesbloquearSatRetorno(string[] retorno)
        {
            _retorno = retorno;
        }
        public static ISatDesbloquearSatRetorno Criar() => new SatDesbloquearSatRetorno();
        public ISatDesbloquearSatRetorno ComRetorno(IntPtr retorno)
        {
            _retorno = TratarRetorno(retorno);
            var satRetornoDefault = new SatDesbloquearSatRetorno(_retorno);
            satRetornoDefault.ValidarRetorno();
            return satRetornoDefault;
        }

        public ISatDesbloquearSatRetorno ComRetorno(string retorno)
        {
            // A fixed '|' separator is used here. For example, '5|17000|msg|ref|sefaz' gives
            // NumeroSessao '5' and CodigoEeeee '17000', which passes validation.
            _retorno = retorno.Split('|');
            var satRetornoDefault = new SatDesbloquearSatRetorno(_retorno);
            satRetornoDefault.ValidarRetorno();
            return satRetornoDefault;
        }

        protected override void ValidarRetorno()
        {
            // Failure throws a plain Exception, so callers cannot tell codes apart by exception
            // type.
            if (CodigoEeeee != CodigoDeRetornoDeSatDesbloqueadoComSucesso)
            {
                throw new Exception(RetornarMensagemLegivelParaOCliente());
            }
        }
    }
}
