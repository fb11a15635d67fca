/*
 * Parses the SAT operational-status reply and rejects any reply whose code field is not 10000.
 * Criar gives an empty builder. ComRetorno decodes either a native pointer or an already-received
 * string, builds a new instance from the split fields and validates it, so the object it returns
 * always carries code 10000. StatusSat hands the same array to SatStatus for the device fields.
 */
using MelriRa.Infrastructure.Crosscutting.DFe.CupomFiscalEletronico.Functions;
using MelriRa.Infrastructure.Crosscutting.DFe.CupomFiscalEletronico.Interfaces;
using System;

namespace MelriRa.Infrastructure.Crosscutting.DFe.CupomFiscalEletronico.Classes
{
    public class SatStatusOperacionalRetorno : SatRetornoDefault, ISatStatusOperacionalRetorno
    {
        #region Constantes
        private const string CodigoDeRetornoDeRespostaComSucesso = "10000";
        #endregion

        #region Propriedades
        
        public override string NumeroSessao => SatFunctions.ToStringOrEmpty(_retorno, 0);
        public override string CodigoEeeee => SatFunctions.ToStringOrEmpty(_retorno, 1);
        public override string Mensagem => SatFunctions.ToStringOrEmpty(_retorno, 2);
        public override string CodigoReferencia => SatFunctions.ToStringOrEmpty(_retorno, 3);
        public override string MensagemSefaz => SatFunctions.ToStringOrEmpty(_retorno, 4);
        public ISatStatus StatusSat => SatStatus.Criar().ComRetorno(_retorno);

        #endregion

        #region Participantes

        /// <summary>
        /// Declared here rather than in the base class, so each response type keeps its own field
        /// array, and the overridden properties read it.
        /// </summary>
        private string[] _retorno = new string[0];

        private SatStatusOperacionalRetorno() { }
        public SatStatusOperacionalRetorno(string[] retorno)
        {
            _retorno = retorno;
        }

        #endregion

        #region Métodos

        public static ISatStatusOperacionalRetorno Criar()
        {
            return new SatStatusOperacionalRetorno();
        }

        public ISatStatusOperacionalRetorno ComRetorno(IntPtr retorno)
        {
            _retorno = TratarRetorno(retorno);

            var satStatusOperacionalRetorno = new SatStatusOperacionalRetorno(_retorno);

            satStatusOperacionalRetorno.ValidarRetorno();
            return satStatusOperacionalRetorno;
        }

        public ISatStatusOperacionalRetorno ComRetorno(string retorno)
        {
            // Unlike the pointer overload, this one makes no separator check. Text without '|'
            // becomes a single field, which leaves CodigoEeeee empty, so validation throws
            // "Mensagem SAT: 00000 - Erro desconhecido."
            _retorno = retorno.Split('|');

            var satStatusOperacionalRetorno = new SatStatusOperacionalRetorno(_retorno);

            satStatusOperacionalRetorno.ValidarRetorno();
            return satStatusOperacionalRetorno;
        }

        protected override void ValidarRetorno()
        {
            if(CodigoEeeee != CodigoDeRetornoDeRespostaComSucesso)
            {
              throw new Exception(RetornarMensagemLegivelParaOCliente());
            }
        }

        #endregion

        #region Propriedades

        /// <summary>
        /// Can be false only for objects built through the public constructor, since ComRetorno
        /// throws before returning any reply whose code is not 10000.
        /// </summary>
        public bool EmOperacao => CodigoEeeee == CodigoDeRetornoDeRespostaComSucesso;

        #endregion
    }
}
