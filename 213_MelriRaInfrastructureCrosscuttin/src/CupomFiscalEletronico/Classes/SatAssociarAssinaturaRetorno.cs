/*
 * Parses the device's reply to AssociarAssinatura into pipe-separated fields and rejects any reply
 * whose second field is not the registered-signature code. Sat calls Criar() and then ComRetorno
 * on the raw reply. ComRetorno splits the reply, wraps the fields in a fresh instance, validates
 * that instance and returns it. Fields are read by index on each property access.
 */
using System;
using MelriRa.Infrastructure.Crosscutting.DFe.CupomFiscalEletronico.Functions;
using MelriRa.Infrastructure.Crosscutting.DFe.CupomFiscalEletronico.Interfaces;

namespace MelriRa.Infrastructure.Crosscutting.DFe.CupomFiscalEletronico.Classes
{
    public class SatAssociarAssinaturaRetorno : SatRetornoDefault, ISatAssociarAssinaturaRetorno
    {
        #region Propriedades

        /// <summary>
        /// Example: "7|13000|msg|0|" splits into five fields, so NumeroSessao is "7", CodigoEeeee
        /// is "13000" and MensagemSefaz is the empty last field.
        /// </summary>
        public override string NumeroSessao => SatFunctions.ToStringOrEmpty(_retorno, 0);
        public override string CodigoEeeee => SatFunctions.ToStringOrEmpty(_retorno, 1);
        public override string Mensagem => SatFunctions.ToStringOrEmpty(_retorno, 2);
        public override string CodigoReferencia => SatFunctions.ToStringOrEmpty(_retorno, 3);
        public override string MensagemSefaz => SatFunctions.ToStringOrEmpty(_retorno, 4);

        #endregion

        #region Constantes

        private const string CodigoDeRetornoDeAssinaturaDoAcRegistrada = "13000";

        #endregion

        #region Campos

        /// <summary>
        /// Starts empty so the factory instance from Criar() holds an array before ComRetorno
        /// replaces it.
        /// </summary>
        private string[] _retorno = new string[0];

        #endregion

        #region Construtores

        private SatAssociarAssinaturaRetorno()
        {
        }

        public SatAssociarAssinaturaRetorno(string[] retorno)
        {
            _retorno = retorno;
        }

        #endregion

        #region Métodos Abstratos

        public static ISatAssociarAssinaturaRetorno Criar()
        {
            return new SatAssociarAssinaturaRetorno();
        }

        public ISatAssociarAssinaturaRetorno ComRetorno(IntPtr retorno)
        {
            // This also overwrites the builder's own array; the value returned is a separate
            // instance built on the same fields.
            _retorno = TratarRetorno(retorno);

            var satAssociarAssinaturaRetorno = new SatAssociarAssinaturaRetorno(_retorno);
            satAssociarAssinaturaRetorno.ValidarRetorno();

            return satAssociarAssinaturaRetorno;
        }

        public ISatAssociarAssinaturaRetorno ComRetorno(string retorno)
        {
            _retorno = retorno.Split('|');

            var satAssociarAssinaturaRetorno = new SatAssociarAssinaturaRetorno(_retorno);
            satAssociarAssinaturaRetorno.ValidarRetorno();

            return satAssociarAssinaturaRetorno;
        }

        #endregion

        #region Métodos Protegidos

        /// <summary>
        /// Any code other than 13000 throws a plain Exception carrying the base class's
        /// client-readable message, so ComRetorno never returns a failed association.
        /// </summary>
        protected override void ValidarRetorno()
        {
            if (CodigoEeeee != CodigoDeRetornoDeAssinaturaDoAcRegistrada)
            {
                throw new Exception(RetornarMensagemLegivelParaOCliente());
            }
        }

        #endregion
    }
}
