/*
 * Parses the reply to BloquearSAT and throws unless its result code is 16000. Sat calls Criar()
 * and then ComRetorno. The IntPtr overload converts the reply through the base TratarRetorno, and
 * the string overload splits it on '|'. Either way a fresh instance wraps the fields and is
 * validated before it is returned. Fields 0 to 4 are session number, code, message, reference code
 * and SEFAZ message.
 */
using System;
using MelriRa.Infrastructure.Crosscutting.DFe.CupomFiscalEletronico.Functions;
using MelriRa.Infrastructure.Crosscutting.DFe.CupomFiscalEletronico.Interfaces;

namespace MelriRa.Infrastructure.Crosscutting.DFe.CupomFiscalEletronico.Classes
{
    public class SatBloquearSatRetorno : SatRetornoDefault, ISatBloquearSatRetorno
    {
        #region Propriedades

        public override string NumeroSessao => SatFunctions.ToStringOrEmpty(_retorno, 0);
        public override string CodigoEeeee => SatFunctions.ToStringOrEmpty(_retorno, 1);
        public override string Mensagem => SatFunctions.ToStringOrEmpty(_retorno, 2);
        public override string CodigoReferencia => SatFunctions.ToStringOrEmpty(_retorno, 3);
        public override string MensagemSefaz => SatFunctions.ToStringOrEmpty(_retorno, 4);

        #endregion

        #region Constantes

        private const string CodigoDeRetornoDeSatBloqueadoComSucesso = "16000";

        #endregion

        #region Campos

        /// <summary>
        /// Starts empty so the builder from Criar() holds an array before ComRetorno replaces it.
        /// </summary>
        private string[] _retorno = new string[0];

        #endregion

        #region Construtores

        private SatBloquearSatRetorno()
        {
        }

        public SatBloquearSatRetorno(string[] retorno)
        {
            _retorno = retorno;
        }

        #endregion

        #region Métodos Abstratos

        public static ISatBloquearSatRetorno Criar()
        {
            return new SatBloquearSatRetorno();
        }

        public ISatBloquearSatRetorno ComRetorno(IntPtr retorno)
        {
            _retorno = TratarRetorno(retorno);

            var satBloquearSatRetorno = new SatBloquearSatRetorno(_retorno);
            satBloquearSatRetorno.ValidarRetorno();

            return satBloquearSatRetorno;
        }

        public ISatBloquearSatRetorno ComRetorno(string retorno)
        {
            // Example: "9|16000|msg|0|" yields five fields, so CodigoEeeee is "16000" and the
            // reply passes validation.
            _retorno = retorno.Split('|');

            var satBloquearSatRetorno = new SatBloquearSatRetorno(_retorno);
            satBloquearSatRetorno.ValidarRetorno();

            return satBloquearSatRetorno;
        }

        #endregion

        #region Métodos Protegidos

        protected override void ValidarRetorno()
        {
            // Any other code, including an empty one, throws a plain Exception built from
            // RetornarMensagemLegivelParaOCliente.
            if (CodigoEeeee != CodigoDeRetornoDeSatBloqueadoComSucesso)
            {
                throw new Exception(RetornarMensagemLegivelParaOCliente());
            }
        }

        #endregion
    }
}
