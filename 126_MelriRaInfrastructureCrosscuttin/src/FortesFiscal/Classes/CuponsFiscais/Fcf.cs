/*
 * Models a record tagged "FCF" that carries an invoice number, two decimal amounts and a sequence
 * of Tcf records. ObterLinha writes the tag, the number, two fixed codes and the amounts, but not
 * the Tcf items. Instances are built like the other records: Criar gives an empty one, and each
 * ComX call assigns its value on the current instance and returns a new copy from Build.
 */
namespace MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.FortesFiscal.Classes.CuponsFiscais
{
    using MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.FortesFiscal.Interfaces;
    using System;
    using System.Collections.Generic;

    public class Fcf : IRegistro
    {
        private Fcf()
        {
        }

        private Fcf(String numerofatura, Decimal valorfatura, Decimal valordesconto, IEnumerable<Tcf> tcf)
        {
            NumeroFatura = numerofatura;
            ValorFatura = valorfatura;
            ValorDesconto = valordesconto;
            Tcf = tcf;
        }

        #region Campos

        public String Tipo { get { return "FCF"; } }
        public String NumeroFatura { get; protected set; }
        /// <summary>
        /// Constant values that are never stored, so Build and the constructor do not need to carry
        /// them. Every FCF line therefore has "2" and "1" in these positions.
        /// </summary>
        public String TipoOperacao { get { return "2"; } }
        public String TipoDocumentoFatura { get { return "1"; } }
        public Decimal ValorFatura { get; protected set; }
        public Decimal ValorDesconto { get; protected set; }
        /// <summary>
        /// Held by reference for other code. ObterLinha does not write these items.
        /// </summary>
        public IEnumerable<Tcf> Tcf { get; protected set; }
        #endregion

        #region Metodos
        public String ObterLinha()
        {
            // The order of the terms is the layout of the line. The number is passed with 60 and
            // the two constants with 1 and 6.
            return String.Empty
                       + Tipo
                       + Formatos.FormatarAlfanumerico(NumeroFatura, 60)
                       + Formatos.FormatarAlfanumerico(TipoOperacao, 1)
                       + Formatos.FormatarAlfanumerico(TipoDocumentoFatura, 6)
                       + Formatos.FormatarNumerico(ValorFatura, 2)
                       + Formatos.FormatarNumerico(ValorDesconto, 2);
        }

        /// <summary>
        /// Copies the three stored values and the Tcf reference. The two constant properties need
        /// no copying.
        /// </summary>
        protected Fcf Build()
        {
            return new Fcf(NumeroFatura, ValorFatura, ValorDesconto, Tcf);
        }

        public static Fcf Criar()
        {
            return new Fcf();
        }

        public Fcf ComNumeroFatura(String numerofatura)
        {
            NumeroFatura = numerofatura;
            return Build();
        }

        public Fcf ComValorFatura(Decimal valorfatura)
        {
            ValorFatura = valorfatura;
            return Build();
        }

        public Fcf ComValorDesconto(Decimal valordesconto)
        {
            ValorDesconto = valordesconto;
            return Build();
        }

        public Fcf ComTcf(IEnumerable<Tcf> tcf)
        {
            Tcf = tcf;
            return Build();
        }
        #endregion
    }
}
