/*
 * Builds a TCF record and renders it as one line. It uses the same chain as the other records:
 * Criar gives a default instance, and each Com* method writes the value on this instance and
 * returns a copy from Build. ObterLinha writes the title, the due date, the title value and four
 * retained amounts. The Bcf sequence travels with the record but never appears in its line.
 */
using MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.FortesFiscal.Interfaces;
using System;
using System.Collections.Generic;

namespace MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.FortesFiscal.Classes.CuponsFiscais
{
    public class Tcf : IRegistro
    {
        private Tcf()
        {

        }

        /// <summary>
        /// Called only by Build. Five decimal parameters sit next to each other, so an argument
        /// passed in the wrong position still compiles.
        /// </summary>
        private Tcf(
            string titulo, 
            DateTime datavencimento, 
            decimal valortitulo, 
            decimal valorcofinsretido, 
            decimal valorpisretido, 
            decimal valorcslretido, 
            decimal valorirpjretido, 
            IEnumerable<Bcf> bcf)
        {
            Titulo = titulo;
            DataVencimento = datavencimento;
            ValorTitulo = valortitulo;
            ValorCofinsRetido = valorcofinsretido; 
            ValorPisRetido = valorpisretido; 
            ValorCslRetido= valorcslretido; 
            ValorIrpjRetido= valorirpjretido; 
            Bcf = bcf;
        }

        public string Tipo => "TCF";

        public string Titulo { get; protected set; }

        public DateTime DataVencimento { get; protected set; }

        public decimal ValorTitulo { get; protected set; }

        public decimal ValorCofinsRetido { get; protected set; }

        public decimal ValorPisRetido { get; protected set; }

        public decimal ValorCslRetido { get; protected set; }

        public decimal ValorIrpjRetido { get; protected set; }

        /// <summary>
        /// Child records kept with this one. Build passes the same reference on, so every copy in a
        /// chain shares one sequence. ObterLinha does not write it.
        /// </summary>
        public IEnumerable<Bcf> Bcf { get; protected set; }

        /// <summary>
        /// Field order is type, title, due date, title value, then COFINS, PIS, CSL and IRPJ
        /// retained. If ComDataVencimento was never called, the date written is the DateTime
        /// default.
        /// </summary>
        public string ObterLinha()
        {
            return Tipo + Formatos.FormatarAlfanumerico(Titulo, 20) + Formatos.FormatarData(DataVencimento) + Formatos.FormatarNumerico(ValorTitulo, 2) + Formatos.FormatarNumerico(ValorCofinsRetido, 2) +
                   Formatos.FormatarNumerico(ValorPisRetido, 2) + Formatos.FormatarNumerico(ValorCslRetido, 2) +
                   Formatos.FormatarNumerico(ValorIrpjRetido, 2);
        }

        /// <summary>
        /// Must list every property in constructor order; anything left out is reset on the next
        /// Com* call.
        /// </summary>
        protected Tcf Build()
        {
            return new Tcf(Titulo, DataVencimento, ValorTitulo, ValorCofinsRetido, ValorPisRetido, ValorCslRetido, ValorIrpjRetido, Bcf);
        }

        public static Tcf Criar()
        {
            return new Tcf();
        }

        /// <summary>
        /// Like every Com* method, it changes this instance and returns a copy, so earlier
        /// references see the change too.
        /// </summary>
        public Tcf ComTitulo(string titulo)
        {
            Titulo = titulo;
            return Build();
        }

        public Tcf ComDataVencimento(DateTime datavencimento)
        {
            DataVencimento = datavencimento;
            return Build();
        }

        public Tcf ComValorTitulo(decimal valortitulo)
        {
            ValorTitulo = valortitulo;
            return Build();
        }

        public Tcf ComValorCofinsRetido(decimal valorcofinsretido)
        {
            ValorCofinsRetido = valorcofinsretido;
            return Build();
        }

        public Tcf ComValorPisRetido(decimal valorpisretido)
        {
            ValorPisRetido = valorpisretido;
            return Build();
        }

        public Tcf ComValorCslRetido(decimal valorcslretido)
        {
            ValorCslRetido = valorcslretido;
            return Build();
        }

        public Tcf ComValorIrpjRetido(decimal valorirpfretido)
        {
            ValorIrpjRetido = valorirpfretido;
            return Build();
        }

        /// <summary>
        /// Stores the reference as given, without copying or checking it.
        /// </summary>
        public Tcf ComBcf(IEnumerable<Bcf> bcf)
        {
            Bcf = bcf;
            return Build();
        }
    }
}
