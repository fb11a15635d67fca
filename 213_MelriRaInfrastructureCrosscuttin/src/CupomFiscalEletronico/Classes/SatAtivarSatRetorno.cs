/*
 * Parses the reply to AtivarSAT into pipe-separated fields read by index. Positions 0 to 4 follow
 * the same layout as the other replies, and a sixth field is read through the Base64 reader.
 * ComRetorno splits or converts the raw reply, builds a fresh instance around the fields and
 * returns it after ValidarRetorno.
 */
using System;
using MelriRa.Infrastructure.Crosscutting.DFe.CupomFiscalEletronico.Functions;
using MelriRa.Infrastructure.Crosscutting.DFe.CupomFiscalEletronico.Interfaces;

namespace MelriRa.Infrastructure.Crosscutting.DFe.CupomFiscalEletronico.Classes
{
    public class SatAtivarSatRetorno : SatRetornoDefault, ISatAtivarSatRetorno
    {
        #region Campos

        /// <summary>
        /// This field is left unset by Criar(); only ComRetorno or the public constructor gives it
        /// fields.
        /// </summary>
        private string[] _retorno;

        #endregion

        #region Propriedades

        public override string NumeroSessao => SatFunctions.ToStringOrEmpty(_retorno, 0);
        public override string CodigoEeeee => SatFunctions.ToStringOrEmpty(_retorno, 1);
        public override string Mensagem => SatFunctions.ToStringOrEmpty(_retorno, 2);
        public override string CodigoReferencia => SatFunctions.ToStringOrEmpty(_retorno, 3);
        public override string MensagemSefaz => SatFunctions.ToStringOrEmpty(_retorno, 4);

        /// <summary>
        /// Field 5 is read with ToStringOrEmptyBase64 rather than ToStringOrEmpty, unlike every
        /// other field here.
        /// </summary>
        public string CsrArquivo => SatFunctions.ToStringOrEmptyBase64(_retorno, 5);

        #endregion

        #region Construtores

        private SatAtivarSatRetorno() { }

        public SatAtivarSatRetorno(string[] retorno)
        {
            _retorno = retorno;
        }

        #endregion

        #region Métodos Abstratos

        public static ISatAtivarSatRetorno Criar()
        {
            return new SatAtivarSatRetorno();
        }

        /// <summary>
        /// The pointer is turned into fields by the base TratarRetorno. The new instance, not this
        /// builder, is the one returned.
        /// </summary>
        public ISatAtivarSatRetorno ComRetorno(IntPtr retorno)
        {
            _retorno = TratarRetorno(retorno);

            var satAtivarSatRetorno = new SatAtivarSatRetorno(_retorno);
            satAtivarSatRetorno.ValidarRetorno();

            return satAtivarSatRetorno;
        }

        public ISatAtivarSatRetorno ComRetorno(string retorno)
        {
            _retorno = retorno.Split('|');

            var satAtivarSatRetorno = new SatAtivarSatRetorno(_retorno);
            satAtivarSatRetorno.ValidarRetorno();

            return satAtivarSatRetorno;
        }

        #endregion

        #region Métodos Protegidos

        /// <summary>
        /// This makes no check, so any result code is returned and the caller must inspect
        /// CodigoEeeee itself.
        /// </summary>
        protected override void ValidarRetorno()
        {
        }

        #endregion
    }
}
