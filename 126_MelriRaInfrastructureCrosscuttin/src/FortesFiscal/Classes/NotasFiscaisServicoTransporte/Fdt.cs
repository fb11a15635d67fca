/*
 * Builds one FDT invoice record and renders it as a text line. Criar starts an empty instance,
 * each Com method sets a value on it and returns a copy made by Build, and ObterLinha joins the
 * type code, the invoice number, two fixed codes and two amounts. The Tdt sequence is carried with
 * the record but is not part of its line.
 */
using System.Collections.Generic;
using MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.FortesFiscal.Interfaces;

namespace MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.FortesFiscal.Classes.NotasFiscaisServicoTransporte
{
    public class Fdt : IRegistro
    {
        private Fdt()
        { }
        private Fdt(string numerofatura, decimal valorfatura, decimal valordesconto, IEnumerable<Tdt> tdt)
        {
            NumeroFatura = numerofatura;
            ValorFatura = valorfatura;
            ValorDesconto = valordesconto;
            Tdt = tdt;        
        }
        public string Tipo => "FDT";
        public string NumeroFatura { get; protected set; }
        /// <summary>
        /// Both codes are fixed at "1" and computed on each read, so neither the constructor nor
        /// Build carries them.
        /// </summary>
        public string TipoOperacao => "1";
        public string TipoDocumentoFatura => "1";
        public decimal ValorFatura { get; protected set; }
        public decimal ValorDesconto { get; protected set; }
        public IEnumerable<Tdt> Tdt { get; protected set; }

        public string ObterLinha()
        {
            return Tipo +
                   Formatos.FormatarAlfanumerico(NumeroFatura, 60) +
                   Formatos.FormatarAlfanumerico(TipoOperacao, 1) +
                   Formatos.FormatarAlfanumerico(TipoDocumentoFatura, 6) +
                   Formatos.FormatarNumerico(ValorFatura, 2) +
                   Formatos.FormatarNumerico(ValorDesconto, 2);
        }


        /// <summary>
        /// Copies only the four stored values; TipoOperacao and TipoDocumentoFatura need no
        /// copying.
        /// </summary>
        protected Fdt Build()
        {
            return new Fdt(NumeroFatura, ValorFatura, ValorDesconto, Tdt);
        }
        public static Fdt Criar()
        {
            return new Fdt();
        }
        /// <summary>
        /// Takes a number but stores its text, so 4521 becomes "4521", which ObterLinha then passes
        /// to FormatarAlfanumerico with 60.
        /// </summary>
        public Fdt ComNumeroFatura(long numerofatura)
        {
            NumeroFatura = numerofatura.ToString();
            return Build();
        }
        public Fdt ComValorFatura(decimal valorfatura)
        {
            ValorFatura = valorfatura;
            return Build();
        }
        public Fdt ComValorDesconto(decimal valordesconto)
        {
            ValorDesconto = valordesconto;
            return Build();
        }
        /// <summary>
        /// Stores the caller's sequence by reference, so the copy and this instance share it.
        /// </summary>
        public Fdt ComTdt(IEnumerable<Tdt> tdt)
        {
            Tdt = tdt;
            return Build();
        }
    }
}
