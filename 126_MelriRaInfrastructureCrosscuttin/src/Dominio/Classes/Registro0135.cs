/*
 * Holds a date and a unit value and renders them as a 0135 line. Criar returns an empty object;
 * ComData and ComValorUnitario each store their value and return a copy made by Build. ObterLinha
 * writes the type, the date as dd/MM/yyyy and the unit value.
 */
using System;
using MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.Dominio.Interfaces;

namespace MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.Dominio.Classes
{
    public class Registro0135 : IRegistro
    {
        #region Constructors
        private Registro0135()
        {
        }

        private Registro0135(DateTime data, decimal valorunitario)
        {
            Data = data;
            ValorUnitario = valorunitario;
        }
        #endregion

        #region Properties

        public string Tipo
        {
            get { return "0135"; }
        }

        /// <summary>
        /// Stays DateTime.MinValue when ComData is never called, and that value is still formatted.
        /// </summary>
        public DateTime Data { get; protected set; }
        public decimal ValorUnitario { get; protected set; }
        #endregion

        #region Methods

        public static Registro0135 Criar()
        {
            return new Registro0135();
        }

        protected Registro0135 Build()
        {
            return new Registro0135(
                Data,
                ValorUnitario);
        }

        public Registro0135 ComData(DateTime data)
        {
            Data = data;
            return Build();
        }

        public Registro0135 ComValorUnitario(decimal valorunitario)
        {
            ValorUnitario = valorunitario;
            return Build();
        }

        public string ObterLinha()
        {
            // The unit value is passed to FormatarNumerico with 6, the highest figure used among
            // these records.
            return Formatos.FormatarAlfanumerico(Tipo, 0) +
                Formatos.FormatarData(Data, "dd/MM/yyyy") +
                Formatos.FormatarNumerico(ValorUnitario, 6) +
                Formatos.Delimitador;
        }
        #endregion
    }
}
