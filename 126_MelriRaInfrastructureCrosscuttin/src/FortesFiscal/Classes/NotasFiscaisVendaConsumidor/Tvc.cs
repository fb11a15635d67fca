/*
 * Builds the TVC record: a fixed-layout line for a title with its due date, amount and retained
 * Cofins, Pis, Csl and Irpj values. It uses the same chain: Criar, Com methods that assign on the
 * current instance and return a Build copy, then ObterLinha. ObterLinha writes only the title
 * fields. The Bvc and Xvc collections are held on the record and passed along by Build.
 */
using MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.FortesFiscal.Interfaces;
using System;
using System.Collections.Generic;

namespace MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.FortesFiscal.Classes.NotasFiscaisVendaConsumidor
{
    public class Tvc : IRegistro
    {
        /// <summary>
        /// Positional constructor used only by Build. The collections are stored by reference, so
        /// the record and the caller share the same sequence objects.
        /// </summary>
        private Tvc(string titulo, System.DateTime datavencimento, decimal valortitulo, decimal valorcofinsretido, decimal valorpisretido, decimal valorcslretido, decimal valorirpjretido, IEnumerable<Bvc> bvc, IEnumerable<Xvc> xvc)
        {
            Titulo = titulo;
            DataVencimento = datavencimento;
            ValorTitulo = valortitulo;
            ValorCofinsRetido = valorcofinsretido;
            ValorPisRetido = valorpisretido;
            ValorCslRetido = valorcslretido;
            ValorIrpjRetido = valorirpjretido;
            Bvc = bvc;
            Xvc = xvc;
        }

        private Tvc()
        { }
        public string Tipo => "TVC";
        public string Titulo { get; protected set; }
        public DateTime DataVencimento { get; protected set; }
        public decimal ValorTitulo { get; protected set; }
        public decimal ValorCofinsRetido { get; protected set; }
        public decimal ValorPisRetido { get; protected set; }
        public decimal ValorCslRetido { get; protected set; }
        public decimal ValorIrpjRetido { get; protected set; }
        public IEnumerable<Bvc> Bvc { get; protected set; }
        public IEnumerable<Xvc> Xvc { get; protected set; }

        /// <summary>
        /// Writes the title in a 20-wide text field and the due date through FormatarData, then
        /// five numeric fields, each passed 2. If ComDataVencimento is never called, the DateTime
        /// default is what gets formatted.
        /// </summary>
        public string ObterLinha()
        {
            return
                Tipo +
                Formatos.FormatarAlfanumerico(Titulo, 20) +
                Formatos.FormatarData(DataVencimento) +
                Formatos.FormatarNumerico(ValorTitulo, 2) +
                Formatos.FormatarNumerico(ValorCofinsRetido, 2) +
                Formatos.FormatarNumerico(ValorPisRetido, 2) +
                Formatos.FormatarNumerico(ValorCslRetido, 2) +
                Formatos.FormatarNumerico(ValorIrpjRetido, 2);
        }

        /// <summary>
        /// Carries both collections into the copy, so setting them earlier or later in the chain
        /// gives the same result.
        /// </summary>
        protected Tvc Build()
        {
            return new Tvc(Titulo, DataVencimento, ValorTitulo, ValorCofinsRetido, ValorPisRetido, ValorCslRetido, ValorIrpjRetido, Bvc, Xvc);
        }

        public static Tvc Criar()
        {
            return new Tvc();
        }

        public Tvc ComTitulo(string titulo)
        {
            Titulo = titulo;
            return Build();
        }

        public Tvc ComDataVencimento(DateTime datavencimento)
        {
            DataVencimento = datavencimento;
            return Build();
        }

        public Tvc ComValorTitulo(decimal valortitulo)
        {
            ValorTitulo = valortitulo;
            return Build();
        }

        public Tvc ComValorCofinsRetido(decimal valorcofinsretido)
        {
            ValorCofinsRetido = valorcofinsretido;
            return Build();
        }

        public Tvc ComValorPisRetido(decimal valorpisretido)
        {
            ValorPisRetido = valorpisretido;
            return Build();
        }

        public Tvc ComValorCslRetido(decimal valorcslretido)
        {
            ValorCslRetido = valorcslretido;
            return Build();
        }

        public Tvc ComValorIrpjRetido(decimal valorirpfretido)
        {
            ValorIrpjRetido = valorirpfretido;
            return Build();
        }

        /// <summary>
        /// Stores the sequence reference without copying or enumerating it. A lazy query is
        /// evaluated only when later code reads Bvc.
        /// </summary>
        public Tvc ComBvc(IEnumerable<Bvc> bvc)
        {
            Bvc = bvc;
            return Build();
        }

        /// <summary>
        /// Same as ComBvc: the Xvc sequence is kept as given and not enumerated here.
        /// </summary>
        public Tvc ComXvc(IEnumerable<Xvc> xvc)
        {
            Xvc = xvc;
            return Build();
        }
    }
}
