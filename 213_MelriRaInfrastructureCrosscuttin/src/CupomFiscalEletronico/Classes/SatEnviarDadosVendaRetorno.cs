/*
 * Interprets the reply to the send-sale command. The array holds twelve positions, from the
 * session number and codes through the issued receipt, timestamp, access key, total, buyer
 * document and QR-code signature. Criar gives an empty instance, and ComRetorno builds a validated
 * instance from a pointer or a '|'-separated string. Validation sorts the outcome three ways:
 * success returns, listed failure codes raise FalhaEnviarDadosVendaException with the code, and
 * anything else raises a plain Exception.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using MelriRa.Infrastructure.Crosscutting.DFe.CupomFiscalEletronico.Classes.CupomFiscalEletronico;
using MelriRa.Infrastructure.Crosscutting.DFe.CupomFiscalEletronico.Functions;
using MelriRa.Infrastructure.Crosscutting.DFe.CupomFiscalEletronico.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Exceptions;

namespace MelriRa.Infrastructure.Crosscutting.DFe.CupomFiscalEletronico.Classes
{
    public class SatEnviarDadosVendaRetorno : SatRetornoDefault, ISatEnviarDadosVendaRetorno
    {
        private const string CodigoDeRetornoDeEmissaoComSucesso = "06000";
        /// <summary>
        /// Failure codes that get the dedicated exception; the ReadOnlyCollection wrapper makes Add
        /// or Remove throw NotSupportedException.
        /// </summary>
        public static readonly IList<string> CodigosDeRetornoDeEmissaoComFalha = new ReadOnlyCollection<string>(
            new List<string>
        {
            "06001",
            "06002",
            "06003",
            "06004",
            "06005",
            "06006",
            "06007",
            "06008",
            "06009",
            "06010",
            "06011",
        });
        private string[] _retorno = new string[0];

        public override string NumeroSessao => _retorno.ToStringOrEmpty(0);
        public override string CodigoEeeee => _retorno.ToStringOrEmpty(1);
        public string CodigoCccc => _retorno.ToStringOrEmpty(2);
        public override string Mensagem => _retorno.ToStringOrEmpty(3);
        public override string CodigoReferencia => _retorno.ToStringOrEmpty(4);
        public override string MensagemSefaz => _retorno.ToStringOrEmpty(5);
        /// <summary>
        /// Position 6 is Base64-decoded and projected into a CFeDto on every read; null-propagation
        /// yields null when decoding returns null.
        /// </summary>
        public CFeDto CupomFiscalEletronico =>_retorno.ToStringOrEmptyBase64(6)?.ProjectedAsCFeDto();
        public DateTime DataHora => _retorno.ToDateTimeOrMinValue(7, Formatos.FormatoAnoMesDiaHoraMinutoSegundoSat());
        public string ChaveAcessoCFeSat =>_retorno.ToStringOrEmpty(8);
        public decimal ValorTotalCFeSat => _retorno.ToDecimalOrZero(9);
        public string CnpjCpfCfe =>_retorno.ToStringOrEmpty(10);
        public string AssinaturaQrcode =>_retorno.ToStringOrEmptyBase64(11);

        private SatEnviarDadosVendaRetorno() { }
        public SatEnviarDadosVendaRetorno(string[] retorno)
        {
            _retorno = retorno;

        }
        public static ISatEnviarDadosVendaRetorno Criar() => new SatEnviarDadosVendaRetorno();
        public ISatEnviarDadosVendaRetorno ComRetorno(IntPtr retorno)
        {
            _retorno = TratarRetorno(retorno);
            var enviarDadosVenda = new SatEnviarDadosVendaRetorno(_retorno);
            enviarDadosVenda.ValidarRetorno();
            return enviarDadosVenda;
        }
        public ISatEnviarDadosVendaRetorno ComRetorno(string retorno)
        {
            // Splits on a fixed '|', so the positions above apply to a string such as
            // '1|06000|...'.
            _retorno = retorno.Split('|');
            var enviarDadosVenda = new SatEnviarDadosVendaRetorno(_retorno);
            enviarDadosVenda.ValidarRetorno();
            return enviarDadosVenda;
        }
        protected override void ValidarRetorno()
        {
            if (CodigoEeeee.Equals(CodigoDeRetornoDeEmissaoComSucesso)) return;

            // Any checks whether CodigoEeeee contains a listed code as a substring. '06003'
            // matches and throws FalhaEnviarDadosVendaException carrying '06003', while '06012'
            // matches none and falls through to the generic Exception.
            if (CodigosDeRetornoDeEmissaoComFalha.Any(CodigoEeeee.Contains))
            {
                throw new FalhaEnviarDadosVendaException(CodigoEeeee, RetornarMensagemLegivelParaOCliente());
            }
            throw new Exception(RetornarMensagemLegivelParaOCliente());
        }
    }
}
