/*
 * Reads the reply to the session-number query and accepts it only when position 1 is '11000'.
 * Unlike its siblings, the native-pointer overload only converts the pointer and hands the array
 * to the string[] overload. Both entry points therefore share one build-and-validate path.
 */
using System;
using MelriRa.Infrastructure.Crosscutting.DFe.CupomFiscalEletronico.Functions;
using MelriRa.Infrastructure.Crosscutting.DFe.CupomFiscalEletronico.Interfaces;

namespace MelriRa.Infrastructure.Crosscutting.DFe.CupomFiscalEletronico.Classes
{
    public class SatConsultarNumeroSessaoRetorno : SatRetornoDefault, ISatConsultarNumeroSessaoRetorno
    {
        private const string CodigoDeRetornoDeSessaoProcessada = "11000";

        public override string NumeroSessao => _retorno.ToStringOrEmpty(0);
        public override string CodigoEeeee => _retorno.ToStringOrEmpty(1);
        public override string Mensagem => _retorno.ToStringOrEmpty(2);
        public override string CodigoReferencia => _retorno.ToStringOrEmpty(3);
        public override string MensagemSefaz => _retorno.ToStringOrEmpty(4);
        private string[] _retorno = new string[0];
        private SatConsultarNumeroSessaoRetorno() { }
        public SatConsultarNumeroSessaoRetorno(string[] retorno)
        {
            _retorno = retorno;
        }
        public static ISatConsultarNumeroSessaoRetorno Criar() => new SatConsultarNumeroSessaoRetorno();
        public ISatConsultarNumeroSessaoRetorno ComRetorno(IntPtr retorno)
        {
            return ComRetorno(TratarRetorno(retorno));
        }

        /// <summary>
        /// Accepts a reply that is already split. It stores the array on this instance as well and
        /// returns a fresh instance that has passed ValidarRetorno.
        /// </summary>
        public ISatConsultarNumeroSessaoRetorno ComRetorno(string[] retorno)
        {
            _retorno = retorno;
            var satConsultarNumeroSessaoRetorno = new SatConsultarNumeroSessaoRetorno(_retorno);
            satConsultarNumeroSessaoRetorno.ValidarRetorno();
            return satConsultarNumeroSessaoRetorno;
        }
        protected override void ValidarRetorno()
        {
            // Code '11000' returns normally; any other code throws an Exception with the readable
            // message from the base class.
            if (CodigoEeeee != CodigoDeRetornoDeSessaoProcessada)
            {
                throw new Exception(RetornarMensagemLegivelParaOCliente());
            }
        }
    }
}
