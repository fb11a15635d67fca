/*
 * Builds an FGC line for an invoice: its number, two fixed codes, and the invoice and discount
 * amounts. It follows the same chain as the other records, where each Com* call sets the receiver
 * and returns a copy from Build. The Tgc collection is carried along but is not written into this
 * line; Cgc holds one of these objects.
 */
using System.Collections.Generic;
using MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.FortesFiscal.Interfaces;

namespace MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.FortesFiscal.Classes.NotasFiscaisGasCanalizado
{
    public class Fgc : IRegistro
    {
        private Fgc()
        {
        }

        private Fgc(string numerofatura, decimal valorfatura, decimal valordesconto, IEnumerable<Tgc> tgc)
        {
            NumeroFatura = numerofatura;
            ValorFatura = valorfatura;
            ValorDesconto = valordesconto;
            Tgc = tgc;
        }

        public string Tipo
        {
            get { return "FGC"; }
        }

        public string NumeroFatura { get; protected set; }

        /// <summary>
        /// TipoOperacao and TipoDocumentoFatura are both the constant 1 for every instance.
        /// </summary>
        public string TipoOperacao
        {
            get { return "1"; }
        }

        public string TipoDocumentoFatura
        {
            get { return "1"; }
        }

        public decimal ValorFatura { get; protected set; }

        public decimal ValorDesconto { get; protected set; }

        public IEnumerable<Tgc> Tgc { get; protected set; }

        /// <summary>
        /// The invoice number goes through FormatarAlfanumerico with 60, the two fixed codes with 1
        /// and 6, and both amounts through FormatarNumerico with 2.
        /// </summary>
        public string ObterLinha()
        {
            return Tipo +
                   Formatos.FormatarAlfanumerico(NumeroFatura, 60) +
                   Formatos.FormatarAlfanumerico(TipoOperacao, 1) +
                   Formatos.FormatarAlfanumerico(TipoDocumentoFatura, 6) +
                   Formatos.FormatarNumerico(ValorFatura, 2) +
                   Formatos.FormatarNumerico(ValorDesconto, 2);
        }

        protected Fgc Build()
        {
            return new Fgc(NumeroFatura, ValorFatura, ValorDesconto, Tgc);
        }

        public static Fgc Criar()
        {
            return new Fgc();
        }

        /// <summary>
        /// Accepts a long and stores its decimal text, so NumeroFatura stays null only until this
        /// is called.
        /// </summary>
        public Fgc ComNumeroFatura(long numerofatura)
        {
            NumeroFatura = numerofatura.ToString();

            return Build();
        }

        public Fgc ComValorFatura(decimal valorfatura)
        {
            ValorFatura = valorfatura;

            return Build();
        }

        public Fgc ComValorDesconto(decimal valordesconto)
        {
            ValorDesconto = valordesconto;

            return Build();
        }

        public Fgc ComTgc(IEnumerable<Tgc> tgc)
        {
            Tgc = tgc;

            return Build();
        }
    }
}
