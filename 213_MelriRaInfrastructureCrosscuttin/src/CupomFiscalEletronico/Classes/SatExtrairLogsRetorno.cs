/*
 * Reads the reply to the log-extraction command and accepts it only when position 1 is '15000'.
 * The sixth field is a Base64 payload decoded on each ArquivoLogs read. ComRetorno converts the
 * native pointer, builds a new instance from the array and validates it.
 */
using System;
using MelriRa.Infrastructure.Crosscutting.DFe.CupomFiscalEletronico.Functions;
using MelriRa.Infrastructure.Crosscutting.DFe.CupomFiscalEletronico.Interfaces;

namespace MelriRa.Infrastructure.Crosscutting.DFe.CupomFiscalEletronico.Classes
{
    public class SatExtrairLogsRetorno : SatRetornoDefault, ISatExtrairLogsRetorno
    {
        private const string CodigoDeRetornoDeTransferenciaCompleta = "15000";

        public override string NumeroSessao => _retorno.ToStringOrEmpty(0);
        public override string CodigoEeeee => _retorno.ToStringOrEmpty(1);
        public override string Mensagem => _retorno.ToStringOrEmpty(2);
        public override string CodigoReferencia => _retorno.ToStringOrEmpty(3);
        public override string MensagemSefaz => _retorno.ToStringOrEmpty(4);
        /// <summary>
        /// Decoded from position 5 each time it is read; nothing is cached between reads.
        /// </summary>
        public string ArquivoLogs =>_retorno.ToStringOrEmptyBase64(5);

        private string[] _retorno = new string[0];
        private SatExtrairLogsRetorno() { }
        public SatExtrairLogsRetorno(string[] retorno)
        {
            _retorno = retorno;
        }
        public static ISatExtrairLogsRetorno Criar() => new SatExtrairLogsRetorno();
        public ISatExtrairLogsRetorno ComRetorno(IntPtr retorno)
        {
            _retorno = TratarRetorno(retorno);
            var satExtrairLogsRetorno = new SatExtrairLogsRetorno(_retorno);
            satExtrairLogsRetorno.ValidarRetorno();
            return satExtrairLogsRetorno;
        }

        protected override void ValidarRetorno()
        {
            // For example, '3|15000|...' returns normally, while any other code throws an
            // Exception with the base class's readable message.
            if (CodigoEeeee != CodigoDeRetornoDeTransferenciaCompleta)
            {
                throw new Exception(RetornarMensagemLegivelParaOCliente());
            }
        }
    }
}
