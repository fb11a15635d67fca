/*
 * Models a TFA record carrying Titulo, DataVencimento, ValorTitulo and the withheld COFINS, PIS,
 * CSL and IRPJ amounts, and holds the Bfa collection nested beneath it. Creation follows Criar,
 * then ComX calls that assign on the current instance and return a copy from Build. ObterLinha
 * writes the TFA code, Titulo with width 20, the date, then the five decimals. The Bfa children
 * are left to be written separately.
 */
using MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.FortesFiscal.Interfaces;
using System;
using System.Collections.Generic;

namespace MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.FortesFiscal.Classes.NotasFiscaisAguaCanalizada
{
    public class Tfa: IRegistro
    {
        #region Construtores

        private Tfa()
        { }

        /// <summary>
        /// Five adjacent decimal parameters are positional, so Build must pass them in exactly this
        /// order; a swap would still compile.
        /// </summary>
        private Tfa(string titulo, DateTime datavencimento, decimal valortitulo, decimal valorcofinsretido, decimal valorpisretido, decimal valorcslretido,
            decimal valorirpjretido, IEnumerable<Bfa>bfa)
        {
            Titulo = titulo;
            DataVencimento = datavencimento;
            ValorTitulo = valortitulo;
            ValorCofinsRetido = valorcofinsretido;
            ValorPisRetido = valorpisretido;
            ValorCslRetido = valorcslretido;
            ValorIrpjRetido = valorirpjretido;
            Bfa = bfa;
        }

        #endregion

        #region Propriedades

        public string Tipo { get { return "TFA"; } }
        public string Titulo { get; protected set; }
        public DateTime DataVencimento { get; protected set; }
        public decimal ValorTitulo { get; protected set; }
        /// <summary>
        /// The withheld amounts are stored independently of those in the Bfa children. Nothing here
        /// sums or compares them.
        /// </summary>
        public decimal ValorCofinsRetido { get; protected set; }
        public decimal ValorPisRetido { get; protected set; }
        public decimal ValorCslRetido { get; protected set; }
        public decimal ValorIrpjRetido {  get; protected set; }
        public IEnumerable<Bfa>Bfa { get; protected set; }
        #endregion

        #region Métodos

        /// <summary>
        /// Each decimal is passed to FormatarNumerico with 2, and the order of the terms fixes the
        /// column layout.
        /// </summary>
        public string ObterLinha()
        {
            return Tipo +
                Formatos.FormatarAlfanumerico(Titulo, 20) +
                Formatos.FormatarData(DataVencimento) +
                Formatos.FormatarNumerico(ValorTitulo, 2) +
                Formatos.FormatarNumerico(ValorCofinsRetido, 2) +
                Formatos.FormatarNumerico(ValorPisRetido, 2) +
                Formatos.FormatarNumerico(ValorCslRetido,2) +
                Formatos.FormatarNumerico(ValorIrpjRetido, 2);
        }

        #endregion

        #region Implementação Builder

        public static Tfa Criar()
        {
            return new Tfa();
        }

        /// <summary>
        /// Rebuilds from all eight settable properties. A property left out here would revert to
        /// its default in the returned copy.
        /// </summary>
        protected Tfa Build()
        {
            return new Tfa(Titulo, DataVencimento, ValorTitulo, ValorCofinsRetido, ValorPisRetido, ValorCslRetido, ValorIrpjRetido, Bfa);
        }

        /// <summary>
        /// Assigns on the current object and then returns a copy, so the receiver holds the new
        /// title as well; later calls on the copy no longer affect it.
        /// </summary>
        public Tfa ComTitulo(string titulo)
        {
            Titulo = titulo;
            
            return Build();
        }

        public Tfa ComDataVencimento(DateTime datavencimento)
        {
            DataVencimento = datavencimento;

            return Build();
        }

        public Tfa ComValorTitulo(decimal valortitulo)
        {
            ValorTitulo = valortitulo;

            return Build();
        }

        public Tfa ComValorCofinsRetido(decimal valorcofinsretido)
        {
            ValorCofinsRetido = valorcofinsretido;

            return Build();
        }

        public Tfa ComValorPisRetido(decimal valorpisretido)
        {
            ValorPisRetido = valorpisretido;

            return Build();
        }

        public Tfa ComValorCslRetido(decimal valorcslretido)
        {
            ValorCslRetido = valorcslretido;

            return Build();
        }

        public Tfa ComValorIrpjRetido(decimal valorirpjretido)
        {
            ValorIrpjRetido = valorirpjretido;

            return Build();
        }

        /// <summary>
        /// Stores only the reference to the sequence, so this Tfa and every later copy share the
        /// same Bfa collection.
        /// </summary>
        public Tfa ComBfa(IEnumerable<Bfa> bfa)
        {
            Bfa = bfa;

            return Build();
        }
        #endregion
    }
}
