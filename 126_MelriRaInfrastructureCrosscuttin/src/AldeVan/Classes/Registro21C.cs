/*
 * Models a record of type "21C" holding a value, two accounting codes, a history text and debit
 * and credit cost centres, and renders it as one text line. Both constructors are private, so
 * instances come only from Criar. Each Com* method sets a property on the current object and
 * returns a new copy made by Build. ObterLinha formats the properties in a fixed order and ends
 * with blank filler.
 */
using MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.PhSoftwares.Interfaces;

namespace MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.PhSoftwares.Classes
{
    public class Registro21C : IRegistro
    {
        #region PrivateConstructors

        /// <summary>
        /// Private, so Criar is the only public way to obtain an empty instance.
        /// </summary>
        private Registro21C() { }

        private Registro21C(decimal valor, string codigocontabil1, string codigocontabil2, string historico,
            string centrocustosdebito, string centrocustoscredito)
        {
            Valor = valor;
            CodigoContabil1 = codigocontabil1;
            CodigoContabil2 = codigocontabil2;
            Historico = historico;
            CentroCustosDebito = centrocustosdebito;
            CentroCustosCredito = centrocustoscredito;
        }

        #endregion

        #region PublicProperties

        public string Tipo => "21C";
        
        public decimal Valor { get; protected set; }

        public string CodigoContabil1 { get; protected set; }

        public string CodigoContabil2 { get; protected set; }

        public string Historico { get; protected set; }

        public string CentroCustosDebito { get; protected set; }

        public string CentroCustosCredito { get; protected set; }

        #endregion

        #region PublicMethods

        public static Registro21C Criar()
        {
            return new Registro21C();
        }

        /// <summary>
        /// Not an override of any base, unlike the other record types. Every property must be
        /// listed both here and in the private constructor, or its value is lost at the next Com*
        /// call.
        /// </summary>
        protected Registro21C Build()
        {
            return new Registro21C(Valor, CodigoContabil1, CodigoContabil2, Historico, CentroCustosDebito,
                CentroCustosCredito);
        }

        /// <summary>
        /// Assigns on the current instance and returns the copy, so both objects hold the value.
        /// </summary>
        public Registro21C ComValor(decimal valor)
        {
            Valor = valor;
            return Build();
        }

        public Registro21C ComCodigoContabil1(string codigocontabil1)
        {
            CodigoContabil1 = codigocontabil1;
            return Build();
        }

        public Registro21C ComCodigoContabil2(string codigocontabil2)
        {
            CodigoContabil2 = codigocontabil2;
            return Build();
        }

        public Registro21C ComHistorico(string historico)
        {
            Historico = historico;
            return Build();
        }

        public Registro21C ComCentroCustosDebito(string centrocustosdebito)
        {
            CentroCustosDebito = centrocustosdebito;
            return Build();
        }

        public Registro21C ComCentroCustosCredito(string centrocustoscredito)
        {
            CentroCustosCredito = centrocustoscredito;
            return Build();
        }

		public string ObterLinha()
		{
			// Valor goes through the decimal overload of FormatarNumerico with 2 and 13. The text
			// fields are fitted to widths 6, 6, 40, 4 and 4, and a blank 180-character block ends
			// the line.
			return string.Empty +
				Tipo +
				Formatos.FormatarNumerico(Valor,2,13) +				
				Formatos.FormatarAlfanumerico(CodigoContabil1,6,true, ' ') +
				Formatos.FormatarAlfanumerico(CodigoContabil2,6,true, ' ') +
				Formatos.FormatarAlfanumerico(Historico,40,true, ' ') +
				Formatos.FormatarAlfanumerico(CentroCustosDebito,4,true, ' ') +
				Formatos.FormatarAlfanumerico(CentroCustosCredito,4,true, ' ') +
				Formatos.FormatarAlfanumerico("", 180, true, ' ');
		}
		#endregion
    }
}
