/*
 * Models an FDS invoice record for the service-output export and renders it as one text line. It
 * is filled like Dss: Criar() gives an empty object, and each value Com* method sets one value and
 * returns a copy made by Build(). ComTds instead sets the TDS collection on the same instance and
 * returns it. ObterLinha writes the type, the invoice number, two fixed codes and the two amounts,
 * and leaves out the Tds children.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;
using MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.FortesFiscal.Interfaces;

namespace MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.FortesFiscal.Classes.SaidasServicos
{
    public class Fds : IRegistro
    {
        #region Construtor

        private Fds()
        {
        }

        private Fds(string numerofatura, 
            decimal valorfatura, 
            decimal valordesconto,
            IEnumerable<Tds> tds)
        {
            NumeroFatura = numerofatura;
            ValorFatura = valorfatura;
            ValorDesconto = valordesconto;
            this.Tds = tds;
        }
        #endregion

        #region Propriedades

        public string Tipo { get { return "FDS"; } }

        public string NumeroFatura { get; protected set; }

        /// <summary>
        /// Texto fixo "2"
        /// </summary>
        public string TipoOperacao { get { return "2"; } }

        /// <summary>
        /// Texto fixo "1"
        /// </summary>
        public string TipoDocumentoFatura { get { return "1"; } }

        public decimal ValorFatura { get; protected set; }

        /// <summary>
        /// valor da soma total dos descontos no arquivo - somente registro TDS
        /// </summary>
        public decimal ValorDesconto { get; protected set; }

        /// <summary>
        /// Registro TDS
        /// </summary>
        public IEnumerable<Tds> Tds { get; protected set; }

        #endregion

        #region Metodos
        public string ObterLinha()
        {
            var stringBuilder = new StringBuilder();
            // TipoOperacao and TipoDocumentoFatura are constants, so only the number and the two
            // amounts vary between lines. The fixed "1" is passed a width of 6.
            stringBuilder.Append(Tipo +
                Formatos.FormatarAlfanumerico(NumeroFatura, 60) +
                Formatos.FormatarAlfanumerico(TipoOperacao, 1) +
                Formatos.FormatarAlfanumerico(TipoDocumentoFatura, 6) +
                Formatos.FormatarNumerico(ValorFatura, 2) +
                Formatos.FormatarNumerico(ValorDesconto, 2));
            return stringBuilder.ToString();
        }
        #endregion

        #region Metodos construtores

        /// <summary>
        /// Copies all four values, including the same Tds reference, so a collection set earlier by
        /// ComTds carries over to later copies.
        /// </summary>
        protected Fds Build()
        {
            return new Fds(NumeroFatura, ValorFatura, ValorDesconto, Tds);
        }

        public static Fds Criar()
        {
            return new Fds();
        }

        public Fds ComNumeroFatura(string numerofatura)
        {
            NumeroFatura = numerofatura;
            return Build();
        }

        public Fds ComValorFatura(decimal valorfatura)
        {
            ValorFatura = valorfatura;
            return Build();
        }

        public Fds ComValorDesconto(decimal valordesconto)
        {
            ValorDesconto = valordesconto;
            return Build();
        }

        /// <summary>
        /// Unlike the other Com* methods, this returns the current instance instead of a Build()
        /// copy.
        /// </summary>
        public Fds ComTds(IEnumerable<Tds> tds)
        {
            Tds = tds;
            return this;
        }
        #endregion
    }
}
