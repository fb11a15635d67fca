/*
 * Builds the TDT line of the fixed-width fiscal export: a title with its due date, its amount and
 * the retained COFINS, PIS, CSL and IRPJ values. Creation follows the same pattern as the other
 * records: Criar gives an empty instance, and each Com* call sets a value on it and returns a copy
 * made by Build. ObterLinha writes only the type code and these seven fields; the Bdt and Ddt
 * collections are carried along but are not part of this line.
 */
using System;
using System.Collections.Generic;
using MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.FortesFiscal.Interfaces;

namespace MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.FortesFiscal.Classes.NotasFiscaisServicoTransporte
{
    public class Tdt : IRegistro
    {
        private Tdt()
        {
        }

        /// <summary>
        /// Called only by Build. The Bdt and Ddt arguments are stored as the same references, so
        /// every copy in a chain shares one collection object.
        /// </summary>
        private Tdt(string titulo, DateTime datavencimento, decimal valortitulo, decimal valorcofinsretido, decimal valorpisretido, decimal valorcslretido, decimal valorirpjretido, IEnumerable<Bdt> bdt, IEnumerable<Ddt> ddt)
        {
            Titulo = titulo;
            DataVencimento = datavencimento;
            ValorTitulo = valortitulo;
            ValorCofinsRetido = valorcofinsretido;
            ValorPisRetido = valorpisretido;
            ValorCslRetido = valorcslretido;
            ValorIrpjRetido = valorirpjretido;
            Bdt = bdt;
            Ddt = ddt;
        }

        public string Tipo { get { return "TDT"; } }

        public string Titulo { get; protected set; }

        public DateTime DataVencimento { get; protected set; }

        public decimal ValorTitulo { get; protected set; }

        public decimal ValorCofinsRetido { get; protected set; }

        public decimal ValorPisRetido { get; protected set; }
        
        public decimal ValorCslRetido { get; protected set; }

        public decimal ValorIrpjRetido { get; protected set; }

        /// <summary>
        /// Null until ComBdt is called; ObterLinha does not read it, and the same holds for Ddt.
        /// </summary>
        public IEnumerable<Bdt> Bdt { get; protected set; }

        public IEnumerable<Ddt> Ddt { get; protected set; }

        /// <summary>
        /// The order of terms is the layout. The due date goes through FormatarData and all five
        /// amounts through FormatarNumerico.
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
        /// Protected, unlike the private Build in Snt. A new field must be added here and to the
        /// constructor, or Com* calls drop it.
        /// </summary>
        protected Tdt Build()
        {
            return new Tdt(Titulo,
                            DataVencimento,
                            ValorTitulo,
                            ValorCofinsRetido,
                            ValorPisRetido,
                            ValorCslRetido,
                            ValorIrpjRetido,
                            Bdt,
                            Ddt);
        }

        public static Tdt Criar()
        {
            return new Tdt();
        }

        public Tdt ComTitulo(string titulo)
        {
            Titulo = titulo;

            return Build();
        }

        public Tdt ComDataVencimento(DateTime datavencimento)
        {
            DataVencimento = datavencimento;

            return Build();
        }

        public Tdt ComValorTitulo(decimal valortitulo)
        {
            ValorTitulo = valortitulo;

            return Build();
        }

        public Tdt ComValorCofinsRetido(decimal valorcofinsretido)
        {
            ValorCofinsRetido = valorcofinsretido;

            return Build();
        }

        public Tdt ComValorPisRetido(decimal valorpisretido)
        {
            ValorPisRetido = valorpisretido;

            return Build();
        }

        public Tdt ComValorCslRetido(decimal valorcslretido)
        {
            ValorCslRetido = valorcslretido;
            return Build();
        }

        public Tdt ComValorIrpjRetido(decimal valorirpjretido)
        {
            ValorIrpjRetido = valorirpjretido;

            return Build();
        }

        /// <summary>
        /// Stores the given sequence itself, not a copy. A lazily evaluated sequence is only
        /// enumerated when something iterates Bdt.
        /// </summary>
        public Tdt ComBdt(IEnumerable<Bdt> bdt)
        {
            Bdt = bdt;

            return Build();
        }

        public Tdt ComDdt(IEnumerable<Ddt> ddt)
        {
            Ddt = ddt;

            return Build();
        }
    }
}
