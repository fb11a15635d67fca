/*
 * Maps the reply to the network configuration command. Positions 0 to 4 are the session number,
 * return code, message, reference code and Sefaz message, read from the array on each access.
 * ComRetorno turns the native pointer into that array, wraps it in a new instance and validates
 * it, so an object it returns has code '12000'.
 */
using System;
using MelriRa.Infrastructure.Crosscutting.DFe.CupomFiscalEletronico.Functions;
using MelriRa.Infrastructure.Crosscutting.DFe.CupomFiscalEletronico.Interfaces;

namespace MelriRa.Infrastructure.Crosscutting.DFe.CupomFiscalEletronico.Classes
{
    public class SatConfigurarInterfaceRedeRetorno : SatRetornoDefault, ISatConfigurarInterfaceRedeRetorno
    {
        private const string CodigoDeRetornoDeRedeConfiguracaoComSucesso = "12000";

        public override string NumeroSessao => _retorno.ToStringOrEmpty(0);
        public override string CodigoEeeee => _retorno.ToStringOrEmpty(1);
        public override string Mensagem => _retorno.ToStringOrEmpty(2);
        public override string CodigoReferencia => _retorno.ToStringOrEmpty(3);
        public override string MensagemSefaz => _retorno.ToStringOrEmpty(4);

        /// <summary>
        /// Declared below the properties that read it; the empty initializer matters only for the
        /// private constructor used by Criar.
        /// </summary>
        private string[] _retorno = new string[0];
        private SatConfigurarInterfaceRedeRetorno() { }
        public SatConfigurarInterfaceRedeRetorno(string[] retorno)
        {
            _retorno = retorno;
        }
        public static ISatConfigurarInterfaceRedeRetorno Criar() => new SatConfigurarInterfaceRedeRetorno();
        public ISatConfigurarInterfaceRedeRetorno ComRetorno(IntPtr retorno)
        {
            _retorno = TratarRetorno(retorno);
            var satConfigurarInterfaceRedeRetorno = new SatConfigurarInterfaceRedeRetorno(_retorno);
            satConfigurarInterfaceRedeRetorno.ValidarRetorno();
            return satConfigurarInterfaceRedeRetorno;
        }

        protected override void ValidarRetorno()
        {
            // Example: a reply '9|12000|...' passes, while '9|12001|...' throws.
            if (CodigoEeeee != CodigoDeRetornoDeRedeConfiguracaoComSucesso)
            {
                throw new Exception(RetornarMensagemLegivelParaOCliente());
            }
        }
    }
}
