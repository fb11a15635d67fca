/*
 * Parses the SAT end-to-end test reply. TratarRetorno decodes and splits the native reply, and a
 * new instance is built from the fields. ValidarRetorno then throws the readable SAT and Sefaz
 * message unless the code at index 1 is 09000. Results that pass expose the common header plus the
 * test's timestamp, document number and access key.
 */
using MelriRa.Infrastructure.Crosscutting.DFe.CupomFiscalEletronico.Functions;
using MelriRa.Infrastructure.Crosscutting.DFe.CupomFiscalEletronico.Interfaces;
using System;

namespace MelriRa.Infrastructure.Crosscutting.DFe.CupomFiscalEletronico.Classes
{
    public class SatTesteFimAFimRetorno : SatRetornoDefault, ISatTesteFimAFimRetorno
    {
        #region Constantes
        private const string CodigoDeRetornoDeTesteEmitidoComSucesso = "09000";
        #endregion

        #region Propriedades
        public override string NumeroSessao => SatFunctions.ToStringOrEmpty(_retorno, 0);
        public override string CodigoEeeee => SatFunctions.ToStringOrEmpty(_retorno, 1);
        public override string Mensagem => SatFunctions.ToStringOrEmpty(_retorno, 2);
        public override string CodigoReferencia => SatFunctions.ToStringOrEmpty(_retorno, 3);
        public override string MensagemSefaz => SatFunctions.ToStringOrEmpty(_retorno, 4);        
        /// <summary>
        /// Index 5 is not read by this class; the fields here come from indexes 6 to 8.
        /// </summary>
        public DateTime DataHora => SatFunctions.ToDateTimeOrMinValue(_retorno, 6, Formatos.FormatoAnoMesDiaHoraMinutoSegundoSat());
        public string NumeroDocumentoFiscal => SatFunctions.ToStringOrEmpty(_retorno, 7);
        public string ChaveAcessoCFeSat => SatFunctions.ToStringOrEmpty(_retorno, 8);
        #endregion

        #region Participantes


        private string[] _retorno = new string[0];

        private SatTesteFimAFimRetorno() { }
        public SatTesteFimAFimRetorno(string[] retorno)
        {
            _retorno = retorno;
        }

        public static ISatTesteFimAFimRetorno Criar()
        {
            return new SatTesteFimAFimRetorno();
        }

        public ISatTesteFimAFimRetorno ComRetorno(IntPtr retorno)
        {
            // Also overwrites the builder's own array, but the validated result is the new
            // instance.
            _retorno = TratarRetorno(retorno);

            var satTesteFimAFimRetorno = new SatTesteFimAFimRetorno(_retorno);

            satTesteFimAFimRetorno.ValidarRetorno();
            return satTesteFimAFimRetorno;
        }

        protected override void ValidarRetorno()
        {
            // A reply whose second field is 09000 passes. Any other code, including an empty one,
            // throws before the caller sees the object.
            if(CodigoEeeee != CodigoDeRetornoDeTesteEmitidoComSucesso)
            {
              throw new Exception(RetornarMensagemLegivelParaOCliente());
            }
        }
        #endregion
    }
}
