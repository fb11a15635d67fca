/*
 * Models an FFA record carrying NumeroFatura, ValorFatura and ValorDesconto, with TipoOperacao and
 * TipoDocumentoFatura fixed to "1", and holds the Tfa collection nested beneath it. Creation
 * follows Criar, then ComX calls that assign on the current object and return a copy from Build.
 * ObterLinha writes only this record's own fields after the FFA code.
 */
using System.Collections.Generic;
using MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.FortesFiscal.Interfaces;

namespace MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.FortesFiscal.Classes.NotasFiscaisAguaCanalizada
{
    public class Ffa : IRegistro
    {
        #region Construtores

        private Ffa()
        { }

        private Ffa(string numerofatura, decimal valorfatura, decimal valordesconto, IEnumerable<Tfa>tfa)
        {
            NumeroFatura = numerofatura;
            ValorFatura = valorfatura;
            ValorDesconto = valordesconto;
            Tfa = tfa;
        }

        #endregion

        #region Propriedades
        public string Tipo { get { return "FFA"; } }
        public string NumeroFatura { get; protected set; }
        /// <summary>
        /// Both values are constant and have no setter; TipoDocumentoFatura's single character is
        /// passed with width 6.
        /// </summary>
        public string TipoOperacao { get { return "1"; } }
        public string TipoDocumentoFatura { get { return "1"; } }
        public decimal ValorFatura { get; protected set; }
        public decimal ValorDesconto { get; protected set; }
        public IEnumerable<Tfa>Tfa { get; protected set; }
        #endregion

        #region Métodos

        public string ObterLinha()
        {
            return Tipo +
                Formatos.FormatarAlfanumerico(NumeroFatura, 60) +
                Formatos.FormatarAlfanumerico(TipoOperacao, 1) +
                Formatos.FormatarAlfanumerico(TipoDocumentoFatura, 6) +
                Formatos.FormatarNumerico(ValorFatura, 2) +
                Formatos.FormatarNumerico(ValorDesconto, 2);
        }

        #endregion

        #region Implementação do Builder

        /// <summary>
        /// Copies the three settable values and the Tfa reference into a new instance, so every
        /// copy shares the same Tfa sequence.
        /// </summary>
        protected Ffa Build()
        {
            return new Ffa(NumeroFatura, ValorFatura, ValorDesconto, Tfa);
        }

        public static Ffa Criar()
        {
            return new Ffa();
        }

        /// <summary>
        /// Takes a long and stores its plain decimal text. ObterLinha later passes that text to
        /// FormatarAlfanumerico with width 60.
        /// </summary>
        public Ffa ComNumeroFatura(long numerofatura)
        {
            NumeroFatura = numerofatura.ToString();

            return Build();
        }

        public Ffa ComValorFatura(decimal valorfatura)
        {
            ValorFatura = valorfatura;

            return Build();
        }

        public Ffa ComValorDesconto(decimal valordesconto)
        {
            ValorDesconto = valordesconto;

            return Build();
        }

        /// <summary>
        /// Assigns on the current object and returns a copy; both refer to the same Tfa sequence,
        /// which is not written by ObterLinha.
        /// </summary>
        public Ffa ComTfa(IEnumerable<Tfa>tfa)
        {
            Tfa = tfa;
            
            return Build();
        }

        #endregion

    }
}
