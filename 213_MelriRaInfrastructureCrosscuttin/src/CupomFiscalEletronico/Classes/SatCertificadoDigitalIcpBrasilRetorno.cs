/*
 * Parses the reply to the certificate transmission into five positions and treats only code
 * '05000' as success. Criar returns an empty instance. ComRetorno converts the native pointer
 * through the base class, builds a new instance from the resulting array and validates it before
 * returning it.
 */
using System;
using MelriRa.Infrastructure.Crosscutting.DFe.CupomFiscalEletronico.Functions;
using MelriRa.Infrastructure.Crosscutting.DFe.CupomFiscalEletronico.Interfaces;

namespace MelriRa.Infrastructure.Crosscutting.DFe.CupomFiscalEletronico.Classes
{
    public class SatCertificadoDigitalIcpBrasilRetorno : SatRetornoDefault, ISatCertificadoDigitalIcpBrasilRetorno
    {
        /// <summary>
        /// Unlike the sibling replies, this field has no initializer, so an instance from Criar
        /// holds null until ComRetorno assigns it.
        /// </summary>
        private string[] _retorno;
        private const string CodigoDeRetornoDeCertificadoTransmitidoComSucesso = "05000";
        public override string NumeroSessao => _retorno.ToStringOrEmpty(0);
        public override string CodigoEeeee => _retorno.ToStringOrEmpty(1);
        public override string Mensagem => _retorno.ToStringOrEmpty(2);
        public override string CodigoReferencia => _retorno.ToStringOrEmpty(3);
        public override string MensagemSefaz => _retorno.ToStringOrEmpty(4);
        private SatCertificadoDigitalIcpBrasilRetorno() { }
        public SatCertificadoDigitalIcpBrasilRetorno(string[] retorno)
        {
            _retorno = retorno;

        }
        public static ISatCertificadoDigitalIcpBrasilRetorno Criar() => new SatCertificadoDigitalIcpBrasilRetorno();
        public ISatCertificadoDigitalIcpBrasilRetorno ComRetorno(IntPtr retorno)
        {
            _retorno = TratarRetorno(retorno);
            var enviarDadosVenda = new SatCertificadoDigitalIcpBrasilRetorno(_retorno);
            enviarDadosVenda.ValidarRetorno();
            return enviarDadosVenda;
        }
        protected override void ValidarRetorno()
        {
            // Code '05000' at position 1 returns normally; anything else throws an Exception with
            // the base class's readable message.
            if (CodigoEeeee != CodigoDeRetornoDeCertificadoTransmitidoComSucesso)
            {
                throw new Exception(RetornarMensagemLegivelParaOCliente());
            }
        }
    }
}
