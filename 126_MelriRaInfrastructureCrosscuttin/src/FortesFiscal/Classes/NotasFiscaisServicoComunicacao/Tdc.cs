/*
 * Produces the "TDC" record line for a title: its identifier, due date, amount and four retained
 * tax values. The object also carries two collections, Bdc and Ddc, which ObterLinha does not
 * write; they are only stored and exposed. It follows the builder pattern of the other records:
 * Criar gives an empty object, then each chained Com call assigns its value and returns a new Tdc
 * from Build.
 */
using System;
using System.Collections.Generic;
using MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.FortesFiscal.Interfaces;

namespace MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.FortesFiscal.Classes.NotasFiscaisServicoComunicacao
{
    public class Tdc : IRegistro
    {
        private Tdc()
        {

        }

        /// <summary>
        /// The parameter order must match Build; the four retained values are all decimals, so a
        /// swap among them would compile unnoticed.
        /// </summary>
        private Tdc(string titulo, DateTime datavencimento, decimal valortitulo, decimal valorcofinsretido, decimal valorpisretido, decimal valorcslretido, decimal valorirpjretido, IEnumerable<Bdc> bdc, IEnumerable<Ddc> ddc)
        {
            Titulo = titulo;
            DataVencimento = datavencimento;
            ValorTitulo = valortitulo;
            ValorCofinsRetido = valorcofinsretido;
            ValorPisRetido = valorpisretido;
            ValorCslRetido = valorcslretido;
            ValorIrpjRetido = valorirpjretido;
            Bdc = bdc;
            Ddc = ddc;
        }

        public string Tipo
        {
            get
            {
                return "TDC";
            }
        }

        public string Titulo { get; protected set; }

        /// <summary>
        /// If ComDataVencimento is never called this stays at DateTime's default value, which is
        /// still passed to FormatarData.
        /// </summary>
        public DateTime DataVencimento { get; protected set; }

        public decimal ValorTitulo { get; protected set; }

        public decimal ValorCofinsRetido { get; protected set; }

        public decimal ValorPisRetido { get; protected set; }

        public decimal ValorCslRetido { get; protected set; }

        public decimal ValorIrpjRetido { get; protected set; }

        /// <summary>
        /// Holds the reference exactly as given. Nothing here enumerates it, so a null stays null
        /// and the sequence is evaluated only by whoever reads it.
        /// </summary>
        public IEnumerable<Bdc> Bdc { get; protected set; }

        public IEnumerable<Ddc> Ddc { get; protected set; }

        /// <summary>
        /// Writes only the title's own scalar fields; Bdc and Ddc play no part in this line.
        /// </summary>
        public string ObterLinha()
        {
            return Tipo +
                   Formatos.FormatarAlfanumerico(Titulo, 20) +
                   Formatos.FormatarData(DataVencimento) +
                   Formatos.FormatarNumerico(ValorTitulo, 2) +
                   Formatos.FormatarNumerico(ValorCofinsRetido, 2) +
                   Formatos.FormatarNumerico(ValorPisRetido, 2) +
                   Formatos.FormatarNumerico(ValorCslRetido, 2) +
                   Formatos.FormatarNumerico(ValorIrpjRetido, 2);
        }

        #region Metodos Set

        /// <summary>
        /// The new object receives the same Bdc and Ddc references, not copies of the sequences, so
        /// every object in a chain shares them.
        /// </summary>
        protected Tdc Build()
        {
            return new Tdc(Titulo, DataVencimento, ValorTitulo, ValorCofinsRetido, ValorPisRetido, ValorCslRetido, ValorIrpjRetido, Bdc, Ddc);
        }

        /// <summary>
        /// Both constructors are private, so every Tdc starts here with null collections, zero
        /// amounts and a default date.
        /// </summary>
        public static Tdc Criar()
        {
            return new Tdc();
        }

        public Tdc ComTitulo(string titulo)
        {
            Titulo = titulo;
            return Build();
        }

        public Tdc ComDataVencimento(DateTime datavencimento)
        {
            DataVencimento = datavencimento;
            return Build();
        }

        public Tdc ComValorTitulo(decimal valortitulo)
        {
            ValorTitulo = valortitulo;
            return Build();
        }

        public Tdc ComValorCofinsRetido(decimal valorcofinsretido)
        {
            ValorCofinsRetido = valorcofinsretido;
            return Build();
        }

        public Tdc ComValorPisRetido(decimal valorpisretido)
        {
            ValorPisRetido = valorpisretido;
            return Build();
        }

        public Tdc ComValorCslRetido(decimal valorcslretido)
        {
            ValorCslRetido = valorcslretido;
            return Build();
        }

        public Tdc ComValorIrpjRetido(decimal valorirpjretido)
        {
            ValorIrpjRetido = valorirpjretido;
            return Build();
        }

        /// <summary>
        /// Replaces the whole sequence reference instead of adding to it; a second call discards
        /// the first.
        /// </summary>
        public Tdc ComBdc(IEnumerable<Bdc> bdc)
        {
            Bdc = bdc;
            return Build();
        }

        public Tdc ComDdc(IEnumerable<Ddc> ddc)
        {
            Ddc = ddc;
            return Build();
        }

        #endregion Metodos Set
    }
}
