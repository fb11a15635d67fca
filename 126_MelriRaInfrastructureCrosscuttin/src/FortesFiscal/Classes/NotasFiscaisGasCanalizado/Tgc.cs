/*
 * Describes one TGC record: a title, its due date, its amount and four withheld tax amounts,
 * rendered in that order after the type code. Each Com* call sets the value on the receiver and
 * returns a new copy from Build, so a chain accumulates values. The Bgc collection is carried
 * along but does not appear in this line, and Fgc holds Tgc records in the same way.
 */
using System;
using System.Collections.Generic;
using MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.FortesFiscal.Interfaces;

namespace MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.FortesFiscal.Classes.NotasFiscaisGasCanalizado
{
    public class Tgc : IRegistro
    {
        private Tgc()
        {
            
        }

        /// <summary>
        /// Only Build calls this; its eight parameters must match Build's argument order, including
        /// the Bgc reference.
        /// </summary>
        private Tgc(string titulo, DateTime datavencimento, decimal valortitulo, decimal valorcofinsretido, decimal valorpisretido, decimal valorcslretido, decimal valorirpjretido, IEnumerable<Bgc> bgc)
        {
            Titulo = titulo;
            DataVencimento = datavencimento;
            ValorTitulo = valortitulo;
            ValorCofinsRetido = valorcofinsretido;
            ValorPisRetido = valorpisretido;
            ValorCslRetido = valorcslretido;
            ValorIrpjRetido = valorirpjretido;
            Bgc = bgc;
        }

        public string Tipo
        {
            get { return "TGC"; }
        }

        public string Titulo { get; protected set; }

        public DateTime DataVencimento { get; protected set; }

        public decimal ValorTitulo { get; protected set; }

        public decimal ValorCofinsRetido { get; protected set; }

        public decimal ValorPisRetido { get; protected set; }

        public decimal ValorCslRetido { get; protected set; }

        public decimal ValorIrpjRetido { get; protected set; }

        public IEnumerable<Bgc> Bgc { get; protected set; }

        /// <summary>
        /// Titulo goes through FormatarAlfanumerico with 20, DataVencimento through FormatarData,
        /// and the five amounts through FormatarNumerico with 2, in property order.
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

        /// <summary>
        /// Passes the same Bgc sequence reference to the copy, so every instance in a chain shares
        /// it.
        /// </summary>
        protected Tgc Build()
        {
            return new Tgc(Titulo, DataVencimento, ValorTitulo, ValorCofinsRetido, ValorPisRetido, ValorCslRetido, ValorIrpjRetido, Bgc);
        }

        public static Tgc Criar()
        {
            return new Tgc();
        }

        public Tgc ComTitulo(string titulo)
        {
            Titulo = titulo;

            return Build();
        }

        public Tgc ComDataVencimento(DateTime datavencimento)
        {
            DataVencimento = datavencimento;

            return Build();
        }

        public Tgc ComValorTitulo(decimal valortitulo)
        {
            ValorTitulo = valortitulo;

            return Build();
        }

        public Tgc ComValorCofinsRetido(decimal valorcofinsretido)
        {
            ValorCofinsRetido = valorcofinsretido;

            return Build();
        }

        public Tgc ComValorPisRetido(decimal valorpisretido)
        {
            ValorPisRetido = valorpisretido;

            return Build();
        }

        public Tgc ComValorCslRetido(decimal valorcslretido)
        {
            ValorCslRetido = valorcslretido;

            return Build();
        }

        public Tgc ComValorIrpjRetido(decimal valorirpjretido)
        {
            ValorIrpjRetido = valorirpjretido;

            return Build();
        }

        /// <summary>
        /// Stores the reference unchanged; an empty sequence and null are both kept as given.
        /// </summary>
        public Tgc ComBgc(IEnumerable<Bgc> bgc)
        {
            Bgc = bgc;

            return Build();
        }
    }
}
