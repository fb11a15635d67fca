/*
 * Parses the reply to an activation-code change and accepts only code 18000. The pointer overload
 * of ComRetorno decodes and splits the native reply through TratarRetorno, then hands the array to
 * the array overload. That overload builds a new instance and validates it, and any other code
 * throws the readable SAT and Sefaz message. Only the five common header fields are exposed.
 */
using MelriRa.Infrastructure.Crosscutting.DFe.CupomFiscalEletronico.Functions;
using MelriRa.Infrastructure.Crosscutting.DFe.CupomFiscalEletronico.Interfaces;
using System;

namespace MelriRa.Infrastructure.Crosscutting.DFe.CupomFiscalEletronico.Classes
{
    public class SatTrocarCodigoDeAtivacaoRetorno : SatRetornoDefault, ISatTrocarCodigoDeAtivacaoRetorno
    {
        #region Constantes
        private const string CodigoDeRetornoDeCodigoDeAtivacaoAlteradoComSucesso = "18000";
        #endregion

        #region Propriedades    
        
        public override string NumeroSessao => SatFunctions.ToStringOrEmpty(_retorno, 0);
        public override string CodigoEeeee => SatFunctions.ToStringOrEmpty(_retorno, 1);
        public override string Mensagem => SatFunctions.ToStringOrEmpty(_retorno, 2);
        public override string CodigoReferencia => SatFunctions.ToStringOrEmpty(_retorno, 3);
        public override string MensagemSefaz => SatFunctions.ToStringOrEmpty(_retorno, 4);

        #endregion

        #region Participantes

        private string[] _retorno = new string[0];

        private SatTrocarCodigoDeAtivacaoRetorno() { }
        public SatTrocarCodigoDeAtivacaoRetorno(string[] retorno)
        {
            _retorno = retorno;
        }

        public static ISatTrocarCodigoDeAtivacaoRetorno Criar()
        {
            return new SatTrocarCodigoDeAtivacaoRetorno();
        }

        public ISatTrocarCodigoDeAtivacaoRetorno ComRetorno(IntPtr retorno)
        {
            // Sends pointer replies through the array overload, so both overloads validate replies
            // the same way.
            return ComRetorno(TratarRetorno(retorno));
        }

        public ISatTrocarCodigoDeAtivacaoRetorno ComRetorno(string[] retorno)
        {
            // The array is stored on the builder too, but callers should use the returned,
            // validated instance.
            _retorno = retorno;

            var satTrocarCodigoDeAtivacaoRetorno = new SatTrocarCodigoDeAtivacaoRetorno(_retorno);

            satTrocarCodigoDeAtivacaoRetorno.ValidarRetorno();
            return satTrocarCodigoDeAtivacaoRetorno;
        }

        protected override void ValidarRetorno()
        {
            // For example, "5|18000|..." passes, while "5|18001|..." or a reply with an empty code
            // field throws.
            if(CodigoEeeee != CodigoDeRetornoDeCodigoDeAtivacaoAlteradoComSucesso)
            {
              throw new Exception(RetornarMensagemLegivelParaOCliente());
            }
        }
        #endregion
    }
}
