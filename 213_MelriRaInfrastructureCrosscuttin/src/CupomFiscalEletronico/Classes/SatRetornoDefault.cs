/*
 * Base for SAT response objects. Subclasses supply the pipe-separated fields through the abstract
 * properties, and this class turns a native response pointer into those fields and builds the
 * readable message from them. TratarRetorno reads the native buffer, decodes it as UTF-8 and
 * splits it on '|'. ValidarRetorno is a no-op hook that subclasses override to throw
 * RetornarMensagemLegivelParaOCliente when the code is not their success code.
 */
using MelriRa.Infrastructure.Crosscutting.DFe.CupomFiscalEletronico.Interfaces;
using System;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;

namespace MelriRa.Infrastructure.Crosscutting.DFe.CupomFiscalEletronico.Classes
{
    public abstract class SatRetornoDefault : ISatRetornoDefault
    {
        #region Constantes

        private const string MensagemDefault = "Erro desconhecido.";
        private const string CodigoDefault = "00000";

        #endregion

        #region Propriedades
        public abstract string NumeroSessao { get; }
        public abstract string CodigoEeeee { get; }
        public abstract string Mensagem { get; }
        public abstract string CodigoReferencia { get; }
        public abstract string MensagemSefaz { get; }
        
        /// <summary>
        /// Returns the same combined SAT and Sefaz text whatever the code is; it does not check for
        /// success.
        /// </summary>
        public string MensagemDeOperacaoConcluidaComSucesso 
        {
            get
            {
                return RetornarMensagemLegivelParaOCliente();
            }
        }
        
        protected string MensagemDeRetornoSat
        {
            get
            {
                // Empty fields fall back to defaults, so an empty reply gives "Mensagem SAT: 00000
                // - Erro desconhecido."
                var codigoEeeeeApresentado = string.IsNullOrEmpty(CodigoEeeee) ? CodigoDefault : CodigoEeeee;
                var mensagemApresentada = string.IsNullOrEmpty(Mensagem) ? MensagemDefault : Mensagem;

                return $"Mensagem SAT: {codigoEeeeeApresentado} - {mensagemApresentada}";
            }
        }

        protected string MensagemDeRetornoSefaz
        {
            get
            {
                var mensagemSefaz = string.Empty;

                if(!string.IsNullOrEmpty(CodigoReferencia))
                {
                    mensagemSefaz += CodigoReferencia;
                }

                if(!string.IsNullOrEmpty(MensagemSefaz))
                {
                    mensagemSefaz +=
                        string.IsNullOrEmpty(CodigoReferencia)
                        ? MensagemSefaz
                        : $" - {MensagemSefaz}"
                        ;
                }            

                // CodigoReferencia "1" with MensagemSefaz "ok" gives "\nMensagem Sefaz: 1 - ok",
                // and MensagemSefaz alone gives "\nMensagem Sefaz: ok". With neither field set,
                // this part is an empty string.
                return !string.IsNullOrEmpty(mensagemSefaz)
                    ? $"\nMensagem Sefaz: {mensagemSefaz}"
                    : string.Empty;
            }
        }

        #endregion

        #region Métodos

        protected string RetornarMensagemLegivelParaOCliente()
        {
            return $"{MensagemDeRetornoSat}{MensagemDeRetornoSefaz}";
        }

        protected virtual void ValidarRetorno()
        {
        }

        protected string[] TratarRetorno(IntPtr retorno)
        {
            var retornoAjustado = AjustarRetornoParaOPadraoUtf8(retorno);

            // A reply with no separator is treated as error text, and the whole decoded string
            // becomes the exception message.
            if(!retornoAjustado.Contains(RetornarCaractereSeparador()))
            {
                throw new Exception(retornoAjustado);
            }
             
            return retornoAjustado.Split(RetornarCaractereSeparador());                        
        }

        private string AjustarRetornoParaOPadraoUtf8(IntPtr retorno)
        {
            // The ANSI read detects a null or empty reply and finds the length up to the
            // terminating zero. The raw bytes are then copied and decoded as UTF-8 instead.
            var retornoString = Marshal.PtrToStringAnsi(retorno);
            if(string.IsNullOrEmpty(retornoString))
            {
                throw new Exception("Comando não executado");
            }
            var tamanhoDaStringRecebida = retornoString.Length;
            var vetorAuxiliar = new byte[tamanhoDaStringRecebida];            

            Marshal.Copy(retorno, vetorAuxiliar, 0, tamanhoDaStringRecebida);
            
            return Encoding.UTF8.GetString(vetorAuxiliar);
        }

        protected char RetornarCaractereSeparador()
        {
            return '|';
        }
        #endregion
    }
}
