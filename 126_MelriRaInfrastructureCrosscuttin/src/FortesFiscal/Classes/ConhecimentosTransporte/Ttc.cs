/*
 * Holds a TTC record for one payment title: its number, due date and amount, the COFINS, PIS, CSL
 * and IRPJ values retained, and a sequence of Btc records attached to it. ObterLinha writes only
 * the title's own fields as a pipe-delimited line; the Btc sequence is carried for the caller and
 * is not written here. Records are set up through Criar and chained Com methods, which update the
 * current instance and return a copy with every field, Btc included.
 */
using System;
using System.Collections.Generic;
using MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.FortesFiscal.Interfaces;

namespace MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.FortesFiscal.Classes.ConhecimentosTransporte
{
    public class Ttc : IRegistro
    {
        private Ttc()
        {
        }

        private Ttc(string titulo, DateTime datavencimento, decimal valortitulo, decimal valorcofinsretido, decimal valorpisretido, decimal valorcslretido, decimal valorirpjretido, IEnumerable<Btc> btc)
        {
            Titulo = titulo;
            DataVencimento = datavencimento;
            ValorTitulo = valortitulo;
            ValorCofinsRetido = valorcofinsretido;
            ValorPisRetido = valorpisretido;
            ValorCslRetido = valorcslretido;
            ValorIrpjRetido = valorirpjretido;
            Btc = btc;
        }

        public string Tipo => "TTC";

        public string Titulo { get; protected set; }

        public DateTime DataVencimento { get; protected set; }

        public decimal ValorTitulo { get; protected set; }

        public decimal ValorCofinsRetido { get; protected set; }

        public decimal ValorPisRetido { get; protected set; }

        public decimal ValorCslRetido { get; protected set; }

        public decimal ValorIrpjRetido { get; protected set; }

        public IEnumerable<Btc> Btc { get; protected set; }

        public string ObterLinha()
        {
            // The title is cut to 20 characters. A due date never set stays DateTime.MinValue and
            // is written as an empty field, so a title without a date reads
            // "TTC|<titulo>||<valor>...". The four retained amounts follow in COFINS, PIS, CSL,
            // IRPJ order, each with two decimal places.
            return $""
                       + $"{Tipo}"
                       + $"{Titulo.FormatarAlfanumerico(20)}"
                       + $"{DataVencimento.FormatarData()}"
                       + $"{ValorTitulo.FormatarNumerico()}"
                       + $"{ValorCofinsRetido.FormatarNumerico()}"
                       + $"{ValorPisRetido.FormatarNumerico()}"
                       + $"{ValorCslRetido.FormatarNumerico()}"
                       + $"{ValorIrpjRetido.FormatarNumerico()}"
                ;
        }

        protected Ttc Build()
        {
            // The copy keeps the same Btc sequence object. All the retained amounts are decimals,
            // so the argument order has to match the constructor exactly.
            return new Ttc(Titulo, DataVencimento, ValorTitulo, ValorCofinsRetido, ValorPisRetido, ValorCslRetido, ValorIrpjRetido, Btc);

        }
        public static Ttc Criar()
        {
            return new Ttc();
        }

        public Ttc ComTitulo(string titulo)
        {
            Titulo = titulo;
            return Build();
        }

        public Ttc ComDataVencimento(DateTime datavencimento)
        {
            DataVencimento = datavencimento;
            return Build();
        }

        public Ttc ComValorTitulo(decimal valortitulo)
        {
            ValorTitulo = valortitulo;
            return Build();
        }

        public Ttc ComValorCofinsRetido(decimal valorcofinsretido)
        {
            ValorCofinsRetido = valorcofinsretido;
            return Build();
        }

        public Ttc ComValorPisRetido(decimal valorpisretido)
        {
            ValorPisRetido = valorpisretido;
            return Build();
        }

        public Ttc ComValorCslRetido(decimal valorcslretido)
        {
            ValorCslRetido = valorcslretido;
            return Build();
        }

        /// <summary>
        /// The parameter name differs from the property, but the value is stored in
        /// ValorIrpjRetido.
        /// </summary>
        public Ttc ComValorIrpjRetido(decimal valorirpfretido)
        {
            ValorIrpjRetido = valorirpfretido;
            return Build();
        }

        public Ttc ComBtc(IEnumerable<Btc> btc)
        {
            Btc = btc;
            return Build();
        }
    }
}
