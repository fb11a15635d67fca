/*
 * Builds one "TST" line for a title: its identifier, due date, value, and four withheld amounts
 * for COFINS, PIS, CSL and IRPJ. It also carries a sequence of Bst objects, which ObterLinha does
 * not write. Values are set through Criar and the chained Com methods, each returning a copy from
 * Build.
 */
using MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.FortesFiscal.Interfaces;
using System;
using System.Collections.Generic;

namespace MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.FortesFiscal.Classes.NotasFiscaisTelecomunicacao
{
    public class Tst: IRegistro
    {
        private Tst() { }

        private Tst(string titulo, DateTime datavencimento, decimal valortitulo, decimal valorcofinsretido, 
            decimal valorpisretido, decimal valorcslretido, decimal valorirpjretido, IEnumerable<Bst> bst)
        {
            Titulo = titulo;
            DataVencimento = datavencimento;
            ValorTitulo = valortitulo;
            ValorCofinsRetido = valorcofinsretido;
            ValorPisRetido = valorpisretido;
            ValorCslRetido = valorcslretido;
            ValorIrpjRetido = valorirpjretido;
            Bst = bst;
        }

        public string Tipo => "TST";
        public string Titulo { get; protected set; }
        public DateTime DataVencimento { get; protected set; }
        public decimal ValorTitulo { get; protected set; }
        public decimal ValorCofinsRetido { get; protected set; }
        public decimal ValorPisRetido { get; protected set; }
        public decimal ValorCslRetido { get; protected set; }
        public decimal ValorIrpjRetido { get; protected set; }
        /// <summary>
        /// Held by reference. Every copy Build makes points at the same sequence, so changes to the
        /// underlying collection show in all of them.
        /// </summary>
        public IEnumerable<Bst> Bst { get; protected set; }

        /// <summary>
        /// Column order is the line layout. A due date never set is DateTime.MinValue when it
        /// reaches FormatarData.
        /// </summary>
        public string ObterLinha()
        {
            var linha = Tipo
                + Formatos.FormatarAlfanumerico(Titulo, 20)
                + Formatos.FormatarData(DataVencimento)
                + Formatos.FormatarNumerico(ValorTitulo, 2)
                + Formatos.FormatarNumerico(ValorCofinsRetido, 2)
                + Formatos.FormatarNumerico(ValorPisRetido, 2)
                + Formatos.FormatarNumerico(ValorCslRetido, 2)
                + Formatos.FormatarNumerico(ValorIrpjRetido, 2);
            return linha;
        }

        /// <summary>
        /// Passes the Bst reference on as is rather than copying its items.
        /// </summary>
        protected Tst Build()
        {
            var objeto = new Tst(Titulo, DataVencimento, ValorTitulo, ValorCofinsRetido, 
                ValorPisRetido, ValorCslRetido, ValorIrpjRetido, Bst);
            return objeto;
        }

        /// <summary>
        /// Starts with null strings and Bst, zero amounts and DateTime.MinValue as due date.
        /// </summary>
        public static Tst Criar()
        {
            var objeto = new Tst();
            return objeto;
        }

        /// <summary>
        /// Assigns here and returns a new copy. The receiver keeps the value too, but later calls
        /// on the copy do not reach it.
        /// </summary>
        public Tst ComTitulo(string titulo)
        {
            Titulo = titulo;
            return Build();
        }

        public Tst ComDataVencimento(DateTime datavencimento)
        {
            DataVencimento = datavencimento;
            return Build();
        }

        public Tst ComValorTitulo(decimal valortitulo)
        {
            ValorTitulo = valortitulo;
            return Build();
        }

        public Tst ComValorCofinsRetido(decimal valorcofinsretido)
        {
            ValorCofinsRetido = valorcofinsretido;
            return Build();
        }

        public Tst ComValorPisRetido(decimal valorpisretido)
        {
            ValorPisRetido = valorpisretido;
            return Build();
        }

        public Tst ComValorCslRetido(decimal valorcslretido)
        {
            ValorCslRetido = valorcslretido;
            return Build();
        }

        public Tst ComValorIrpjRetido(decimal valorirpjretido)
        {
            ValorIrpjRetido = valorirpjretido;
            return Build();
        }

        /// <summary>
        /// Stores the reference without any check, so null is accepted here; ObterLinha never reads
        /// it.
        /// </summary>
        public Tst ComBst(IEnumerable<Bst> bst)
        {
            Bst = bst;
            return Build();
        }
    }
}
