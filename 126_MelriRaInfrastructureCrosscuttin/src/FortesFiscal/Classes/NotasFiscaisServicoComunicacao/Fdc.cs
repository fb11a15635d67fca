/*
 * Builds one FDC invoice line from an invoice number, an amount and a discount, with two fixed
 * codes placed after the number. Values are set through Criar and chained Com* calls, each of
 * which returns a new copy made by Build. The Tdc sequence is carried along with the record but is
 * not written by ObterLinha.
 */
using System.Collections.Generic;
using MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.FortesFiscal.Interfaces;

namespace MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.FortesFiscal.Classes.NotasFiscaisServicoComunicacao
{
    // FDC – FATURAS CAPA DA NOTA FISCAL ESTRANGEIRA
    public class Fdc : IRegistro
    {
        private Fdc()
        {
        }

        /// <summary>
        /// Only Build calls this constructor. TipoOperacao and TipoDocumentoFatura have no stored
        /// value, so only four items are copied.
        /// </summary>
        private Fdc(string numerofatura,
                    decimal valorfatura,
                    decimal valordesconto,
                    IEnumerable<Tdc> tdc)
        {
            this.NumeroFatura = numerofatura;
            this.ValorFatura = valorfatura;
            this.ValorDesconto = valordesconto;
            this.Tdc = tdc;
        }

        // FDC – FATURAS CAPA DA NOTA FISCAL ESTRANGEIRA

        public string Tipo 
        { 
            get { return "FDC"; }
        }

        public string NumeroFatura { get; protected set; }

        public string TipoOperacao 
        { 
            // Always "1"; there is no setter, so every FDC line carries this code.
            get { return "1"; }
        }

        public string TipoDocumentoFatura 
        { 
            // Also always "1", but ObterLinha passes it with size 6 rather than 1.
            get { return "1"; }
        }

        public decimal ValorFatura { get; protected set; }

        public decimal ValorDesconto { get; protected set; }

        public IEnumerable<Tdc> Tdc { get; protected set; }

        /// <summary>
        /// Writes the fields in a fixed order: the type code, the number (size 60), the two
        /// constant codes, then the invoice value and the discount through FormatarNumerico.
        /// </summary>
        public string ObterLinha()
        {
            return this.Tipo + 
                   Formatos.FormatarAlfanumerico(this.NumeroFatura, 60) + 
                   Formatos.FormatarAlfanumerico(this.TipoOperacao, 1) + 
                   Formatos.FormatarAlfanumerico(this.TipoDocumentoFatura, 6) + 
                   Formatos.FormatarNumerico(this.ValorFatura) + 
                   Formatos.FormatarNumerico(this.ValorDesconto);
        }

        protected Fdc Build()
        {
            return new Fdc(this.NumeroFatura, 
                           this.ValorFatura, 
                           this.ValorDesconto, 
                           this.Tdc);
        }

        public static Fdc Criar()
        {
            return new Fdc();
        }

        /// <summary>
        /// Takes a long and stores its text, so 4512 becomes "4512"; until this is called,
        /// NumeroFatura stays null.
        /// </summary>
        public Fdc ComNumeroFatura(long numerofatura)
        {
            this.NumeroFatura = numerofatura.ToString();

            return this.Build();
        }

        public Fdc ComValorFatura(decimal valorfatura)
        {
            this.ValorFatura = valorfatura;

            return this.Build();
        }

        public Fdc ComValorDesconto(decimal valordesconto)
        {
            this.ValorDesconto = valordesconto;

            return this.Build();
        }

        /// <summary>
        /// Stores the reference as given; null is kept.
        /// </summary>
        public Fdc ComTdc(IEnumerable<Tdc> tdc)
        {
            this.Tdc = tdc;

            return this.Build();
        }
    }
}
