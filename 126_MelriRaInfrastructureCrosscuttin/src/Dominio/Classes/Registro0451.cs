/*
 * Holds one accounting entry and renders it as a 0451 line: debit account, credit account, amount,
 * history code and history description. Callers start from Criar and chain the Com methods in any
 * order. Each call stores its value and returns a new object built from the current state.
 * ObterLinha writes the five fields after the type, with the amount as the only numeric column.
 */
using MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.Dominio.Interfaces;

namespace MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.Dominio.Classes
{
    public class Registro0451 : IRegistro
    {
        #region Constructors
        private Registro0451() { }
        /// <summary>
        /// Four of the five parameters are strings; Build must list them in this same order, or the
        /// debit and credit accounts, for example, could be swapped without any compile error.
        /// </summary>
        private Registro0451(string contadebito, string contacredito, decimal valor, string codigohistorico, string descricaohistorico)
        {
            ContaDebito = contadebito;
            ContaCredito = contacredito;
            Valor = valor;
            CodigoHistorico = codigohistorico;
            DescricaoHistorico = descricaohistorico;
        }
        #endregion

        #region Properties
        public string Tipo
        {
            get { return "0451"; }
        }
        public string ContaDebito { get; protected set; }
        public string ContaCredito { get; protected set; }
        /// <summary>
        /// No sign check is made, so a negative amount is stored and formatted as given.
        /// </summary>
        public decimal Valor { get; protected set; }
        public string CodigoHistorico { get; protected set; }
        public string DescricaoHistorico { get; protected set; }
        #endregion
        
        #region Methods
        public static Registro0451 Criar()
        {
            return new Registro0451();
        }

        /// <summary>
        /// Returns a copy of all five values; each Com method returns this copy.
        /// </summary>
        protected Registro0451 Build()
        {
            return new Registro0451(
                ContaDebito,
                ContaCredito,
                Valor,
                CodigoHistorico,
                DescricaoHistorico);
        }

        public Registro0451 ComContaDebito(string contadebito)
        {
            ContaDebito = contadebito;
            return Build();
        }

        public Registro0451 ComContaCredito(string contacredito)
        {
            ContaCredito = contacredito;
            return Build();
        }

        public Registro0451 ComValor(decimal valor)
        {
            Valor = valor;
            return Build();
        }

        public Registro0451 ComCodigoHistorico(string codigohistorico)
        {
            CodigoHistorico = codigohistorico;
            return Build();
        }

        public Registro0451 ComDescricaoHistorico(string descricaohistorico)
        {
            DescricaoHistorico = descricaohistorico;
            return Build();
        }

        public string ObterLinha()
        {
            // Debit comes before credit; the amount goes through FormatarNumerico with 2, followed
            // by the history code and description.
            return Formatos.FormatarAlfanumerico(Tipo, 0) +
                Formatos.FormatarAlfanumerico(ContaDebito, 0) +
                Formatos.FormatarAlfanumerico(ContaCredito, 0) +
                Formatos.FormatarNumerico(Valor, 2) +
                Formatos.FormatarAlfanumerico(CodigoHistorico, 0) +
                Formatos.FormatarAlfanumerico(DescricaoHistorico, 0) +
                Formatos.Delimitador;
        }
        #endregion
    }
}
