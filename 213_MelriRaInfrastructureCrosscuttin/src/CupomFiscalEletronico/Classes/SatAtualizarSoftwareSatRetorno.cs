/*
 * Parses the reply to AtualizarSoftwareSAT and throws unless its result code is 14000. Only the
 * IntPtr overload of ComRetorno exists here. The base TratarRetorno turns the pointer into fields,
 * which are wrapped in a new instance, validated and returned. Fields 0 to 4 map to session
 * number, code, message, reference code and SEFAZ message.
 */
using System;
using MelriRa.Infrastructure.Crosscutting.DFe.CupomFiscalEletronico.Functions;
using MelriRa.Infrastructure.Crosscutting.DFe.CupomFiscalEletronico.Interfaces;

namespace MelriRa.Infrastructure.Crosscutting.DFe.CupomFiscalEletronico.Classes
{
    public class SatAtualizarSoftwareSatRetorno : SatRetornoDefault, ISatAtualizarSoftwareSatRetorno
    {
        #region Propriedades

        public override string NumeroSessao => SatFunctions.ToStringOrEmpty(_retorno, 0);
        public override string CodigoEeeee => SatFunctions.ToStringOrEmpty(_retorno, 1);
        public override string Mensagem => SatFunctions.ToStringOrEmpty(_retorno, 2);
        public override string CodigoReferencia => SatFunctions.ToStringOrEmpty(_retorno, 3);
        public override string MensagemSefaz => SatFunctions.ToStringOrEmpty(_retorno, 4);

        #endregion

        #region Constantes

        private const string CodigoDeRetornoDeSoftwareAtualizadoComSucesso = "14000";

        #endregion

        #region Campos

        /// <summary>
        /// Starts empty so the factory instance from Criar() holds an array before ComRetorno fills
        /// it.
        /// </summary>
        private string[] _retorno = new string[0];

        #endregion

        #region Construtores

        private SatAtualizarSoftwareSatRetorno()
        {
        }

        public SatAtualizarSoftwareSatRetorno(string[] retorno)
        {
            _retorno = retorno;
        }

        #endregion

        #region Métodos Abstratos

        public static ISatAtualizarSoftwareSatRetorno Criar()
        {
            return new SatAtualizarSoftwareSatRetorno();
        }

        public ISatAtualizarSoftwareSatRetorno ComRetorno(IntPtr retorno)
        {
            // This overwrites the builder's array as well; validation runs on the new instance
            // that shares these fields.
            _retorno = TratarRetorno(retorno);

            var satBloquearSatRetorno = new SatAtualizarSoftwareSatRetorno(_retorno);
            satBloquearSatRetorno.ValidarRetorno();

            return satBloquearSatRetorno;
        }

        #endregion

        #region Métodos Protegidos

        protected override void ValidarRetorno()
        {
            // Any result other than 14000 throws a plain Exception with the base class's
            // client-readable message, so a returned object always carries 14000.
            if (CodigoEeeee != CodigoDeRetornoDeSoftwareAtualizadoComSucesso)
            {
                throw new Exception(RetornarMensagemLegivelParaOCliente());
            }
        }

        #endregion
    }
}
