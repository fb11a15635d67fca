/*
 * Wraps the reply to the cancel-last-sale command. The reply is split into a string array, and
 * each property reads one position of it on every access. Criar gives an empty instance. Its
 * ComRetorno builds a new instance from a native pointer or a string, validates it, and either
 * returns it or throws.
 */
using System;
using MelriRa.Infrastructure.Crosscutting.DFe.CupomFiscalEletronico.Classes.CupomFiscalEletronico;
using MelriRa.Infrastructure.Crosscutting.DFe.CupomFiscalEletronico.Functions;
using MelriRa.Infrastructure.Crosscutting.DFe.CupomFiscalEletronico.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Exceptions;

namespace MelriRa.Infrastructure.Crosscutting.DFe.CupomFiscalEletronico.Classes
{
    public class SatCancelarUltimaVendaRetorno : SatRetornoDefault, ISatCancelarUltimaVendaRetorno
    {
        private const string CodigoDeRetornoDeVendaCanceladaComSucesso = "07000";

        /// <summary>
        /// Stays empty until ComRetorno or the array constructor assigns it; only the private
        /// constructor used by Criar leaves it this way.
        /// </summary>
        private string[] _retorno = new string[0];

        public override string NumeroSessao => _retorno.ToStringOrEmpty(0);
        public override string CodigoEeeee => _retorno.ToStringOrEmpty(1);
        public string CodigoCccc => _retorno.ToStringOrEmpty(2);
        public override string Mensagem => _retorno.ToStringOrEmpty(3);
        public override string CodigoReferencia => _retorno.ToStringOrEmpty(4);
        public override string MensagemSefaz => _retorno.ToStringOrEmpty(5);
        /// <summary>
        /// Position 6 is Base64-decoded and then projected into a CFeCancDto; the null-conditional
        /// makes the property null when decoding gives null.
        /// </summary>
        public CFeCancDto CupomFiscalEletronicoCancelado =>_retorno.ToStringOrEmptyBase64(6)?.ProjectedAsCFeCancDto();
        /// <summary>
        /// Position 7 is parsed with the SAT date-time pattern from Formatos.
        /// </summary>
        public DateTime DataHora => _retorno.ToDateTimeOrMinValue(7, Formatos.FormatoAnoMesDiaHoraMinutoSegundoSat());
        public string ChaveAcessoCFeSat =>_retorno.ToStringOrEmpty(8);
        public decimal ValorTotalCFeSat => _retorno.ToDecimalOrZero(9);
        public string CnpjCpfCfe =>_retorno.ToStringOrEmpty(10);
        public string AssinaturaQrcode =>_retorno.ToStringOrEmptyBase64(11);

        private SatCancelarUltimaVendaRetorno() { }
        public SatCancelarUltimaVendaRetorno(string[] retorno)
        {
            _retorno = retorno;
        }

        public static ISatCancelarUltimaVendaRetorno Criar() => new SatCancelarUltimaVendaRetorno();
        /// <summary>
        /// Overwrites this instance's array too, but the caller receives a separate instance that
        /// has passed validation; any exception from ValidarRetorno propagates out.
        /// </summary>
        public ISatCancelarUltimaVendaRetorno ComRetorno(IntPtr retorno)
        {
            _retorno = TratarRetorno(retorno);
            var satCancelarUltimaVendaRetorno = new SatCancelarUltimaVendaRetorno(_retorno);
            satCancelarUltimaVendaRetorno.ValidarRetorno();
            return satCancelarUltimaVendaRetorno;
        }
        public ISatCancelarUltimaVendaRetorno ComRetorno(string retorno)
        {
            // The separator comes from the base class, unlike the fixed '|' used by other replies
            // in this folder.
            _retorno = retorno.Split(RetornarCaractereSeparador());
            var satCancelarUltimaVendaRetorno = new SatCancelarUltimaVendaRetorno(_retorno);
            satCancelarUltimaVendaRetorno.ValidarRetorno();
            return satCancelarUltimaVendaRetorno;
        }

        protected override void ValidarRetorno()
        {
            // Position 1 decides success. For example, '07000' passes and the object is returned,
            // while any other value, such as '07001' or an empty string, throws an Exception
            // carrying the base class's readable message.
            if (CodigoEeeee != CodigoDeRetornoDeVendaCanceladaComSucesso)
            {
                throw new Exception(RetornarMensagemLegivelParaOCliente());
            }
        }
    }
}
