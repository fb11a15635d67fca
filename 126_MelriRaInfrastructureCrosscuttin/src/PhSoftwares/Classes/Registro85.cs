/*
 * Links a nozzle to a product code and a tank number and renders the link as one fixed-width line.
 * As with the sibling records, Criar yields a blank instance. Each Com method sets its property on
 * the receiver and returns a new copy built from all three values.
 */
using MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.PhSoftwares.Interfaces;

namespace MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.PhSoftwares.Classes
{
    /// <summary>
    /// Registro associa o bico ao produto e tanque.
    /// </summary>
    public class Registro85 : IRegistro
    {
        #region Construtores
        private Registro85()
        { }
        private Registro85(int numerobico, string codigoproduto, int numerotanque)
        {
            this.NumeroBico = numerobico;
            this.CodigoProduto = codigoproduto;
            this.NumeroTanque = numerotanque;
        }

        #endregion
        
        #region Propriedades
        public string Tipo { get { return "85"; } }
        /// <summary>
        /// Stays at 0 until ComNumeroBico is called, and that 0 is then passed to the numeric
        /// formatter like any other value.
        /// </summary>
        public int NumeroBico { get; protected set; }
        public string CodigoProduto { get; protected set; }
        public int NumeroTanque { get; protected set; }
        #endregion

        #region Métodos
        public static Registro85 Criar()
        {
            return new Registro85();
        }
        public Registro85 ComNumeroBico(int numerobico)
        {
            this.NumeroBico = numerobico;
            return Build();
        }
        public Registro85 ComCodigoProduto(string codigoproduto)
        {
            this.CodigoProduto = codigoproduto;
            return Build();
        }
        public Registro85 ComNumeroTanque(int numerotanque)
        {
            this.NumeroTanque = numerotanque;
            return Build();
        }
        protected Registro85 Build()
        {
            return new Registro85(this.NumeroBico, this.CodigoProduto, this.NumeroTanque);
        }
        /// <summary>
        /// The line holds the type, the nozzle number in 10 positions, the product code in 14, the
        /// tank number in 10 and 220 blanks: 2+10+14+10+220 = 256.
        /// </summary>
        public string ObterLinha()
        {
            var linha = string.Empty;
            linha += this.Tipo;
            linha += Formatos.FormatarNumerico(this.NumeroBico, 10);
            linha += Formatos.FormatarAlfanumerico(this.CodigoProduto, 14);
            linha += Formatos.FormatarNumerico(this.NumeroTanque, 10);
            linha += Formatos.FormatarAlfanumerico("", 220);
            return linha;
        }

        #endregion

    }
}
