/*
 * Models a TCP line of the Fortes Fiscal export for a payable title: title text, due date, title
 * value and retained COFINS, PIS, CSL and IRPJ amounts, rendered by ObterLinha after the TCP tag.
 * Criar returns an empty instance, and each Com method sets a value on it and returns a copy from
 * Build. A collection of Bcp items travels with the record but is not part of the line this class
 * produces.
 */
using System;
using System.Collections.Generic;
using MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.FortesFiscal.Interfaces;

namespace MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.FortesFiscal.Classes.CuponsFiscaisEletronicos
{
    public class Tcp : IRegistro
    {

        /// <summary>
        /// Used by Criar. DataVencimento stays at DateTime's default and Bcp stays null until set.
        /// </summary>
        private Tcp()
        {
            
        }

        /// <summary>
        /// Full-state constructor used by Build; keep its parameter order in step with Build's
        /// argument order.
        /// </summary>
        private Tcp(string titulo, DateTime datavencimento, decimal valortitulo, decimal valorcofinsretido, decimal valorpisretido,
            decimal valorcslretido, decimal valorirpjretido, IEnumerable<Bcp> bcp)
        {
            Titulo = titulo;
            DataVencimento = datavencimento;
            ValorTitulo = valortitulo;
            ValorCofinsRetido = valorcofinsretido;
            ValorPisRetido = valorpisretido;
            ValorCslRetido = valorcslretido;
            ValorIrpjRetido = valorirpjretido;
            Bcp = bcp;
        }

        public string Tipo
        {
            get { return "TCP"; }
        }

        public string Titulo { get; protected set; }

        public DateTime DataVencimento { get; protected set; }

        public decimal ValorTitulo { get; protected set; }

        public decimal ValorCofinsRetido { get; protected set; }

        public decimal ValorPisRetido { get; protected set; }

        public decimal ValorCslRetido { get; protected set; }

        public decimal ValorIrpjRetido { get; protected set; }

        /// <summary>
        /// Kept and copied by Build but not written by ObterLinha. Build passes the same enumerable
        /// reference, so every copy shares one collection.
        /// </summary>
        public IEnumerable<Bcp> Bcp { get; protected set; }

        /// <summary>
        /// Fields go out in fixed order: the title in 20 characters, the due date through
        /// FormatarData, and each amount with two decimals.
        /// </summary>
        public string ObterLinha()
        {
            return Tipo 
                + Titulo.FormatarAlfanumerico(20)
                + DataVencimento.FormatarData()
                + ValorTitulo.FormatarNumerico(2)
                + ValorCofinsRetido.FormatarNumerico(2)
                + ValorPisRetido.FormatarNumerico(2)
                + ValorCslRetido.FormatarNumerico(2)
                + ValorIrpjRetido.FormatarNumerico(2);
        }

        /// <summary>
        /// Copies every property into a new Tcp; each Com method ends with this call.
        /// </summary>
        protected Tcp Build()
        {
            return new Tcp(Titulo, DataVencimento, ValorTitulo, ValorCofinsRetido, ValorPisRetido, ValorCslRetido, ValorIrpjRetido, Bcp);
        }

        public static Tcp Criar()
        {
            return new Tcp();
        }

        public Tcp ComTitulo(string titulo)
        {
            Titulo = titulo;
            return Build();
        }

        public Tcp ComDataVencimento(DateTime datavencimento)
        {
            DataVencimento = datavencimento;
            return Build();
        }

        public Tcp ComValorTitulo(decimal valortitulo)
        {
            ValorTitulo = valortitulo;
            return Build();
        }

        public Tcp ComValorCofinsRetido(decimal valorcofinsretido)
        {
            ValorCofinsRetido = valorcofinsretido;
            return Build();
        }

        public Tcp ComValorPisRetido(decimal valorpisretido)
        {
            ValorPisRetido = valorpisretido;
            return Build();
        }

        public Tcp ComValorCslRetido(decimal valorcslretido)
        {
            ValorCslRetido = valorcslretido;
            return Build();
        }

        public Tcp ComValorIrpjRetido(decimal valorirpjretido)
        {
            ValorIrpjRetido = valorirpjretido;
            return Build();
        }

        /// <summary>
        /// Stores the given sequence as is without enumerating it, so a deferred query runs only
        /// when a caller reads Bcp.
        /// </summary>
        public Tcp ComBcp(IEnumerable<Bcp> bcp)
        {
            Bcp = bcp;
            return Build();
        }
    }
}
