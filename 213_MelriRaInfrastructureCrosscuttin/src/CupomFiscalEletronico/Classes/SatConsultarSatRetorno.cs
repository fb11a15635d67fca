/*
 * Maps the reply to the SAT status query onto five positional fields and treats '08000' as the
 * only success code. Callers start from Criar and call ComRetorno with the native pointer, which
 * yields either a new validated instance or an exception.
 */
using System;
using MelriRa.Infrastructure.Crosscutting.DFe.CupomFiscalEletronico.Functions;
using MelriRa.Infrastructure.Crosscutting.DFe.CupomFiscalEletronico.Interfaces;

namespace MelriRa.Infrastructure.Crosscutting.DFe.CupomFiscalEletronico.Classes
{
    public class SatConsultarSatRetorno : SatRetornoDefault, ISatConsultarSatRetorno
    {
        private const string CodigoDeRetornoDeSatEmOperacao = "08000";

        public override string NumeroSessao => _retorno.ToStringOrEmpty(0);
        public override string CodigoEeeee => _retorno.ToStringOrEmpty(1);
        public override string Mensagem => _retorno.ToStringOrEmpty(2);
        public override string CodigoReferencia => _retorno.ToStringOrEmpty(3);
        public override string MensagemSefaz => _retorno.ToStringOrEmpty(4);

        private string[] _retorno = new string[0];
        private SatConsultarSatRetorno() { }
        public SatConsultarSatRetorno(string[] retorno)
        {
            _retorno = retorno;
        }
        public static ISatConsultarSatRetorno Criar() => new SatConsultarSatRetorno();
        public ISatConsultarSatRetorno ComRetorno(IntPtr retorno)
        {
            // The base class turns the pointer into the field array; the new instance reads from
            // that same array.
            _retorno = TratarRetorno(retorno);
            var satRetornoDefault = new SatConsultarSatRetorno(_retorno);
            satRetornoDefault.ValidarRetorno();
            return satRetornoDefault;
        }

        protected override void ValidarRetorno()
        {
           // Any code other than '08000', including an empty one, raises an Exception.
           if (CodigoEeeee != CodigoDeRetornoDeSatEmOperacao)
           {
               throw new Exception(RetornarMensagemLegivelParaOCliente());
           }
        }
    }
}
