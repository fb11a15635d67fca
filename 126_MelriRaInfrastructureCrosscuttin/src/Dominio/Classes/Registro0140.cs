/*
 * Holds a balance for a given date, with final quantity, unit value and final value, and renders
 * it as a 0140 line. Values come through chained Com calls from Criar. Each call updates the
 * current object and returns a copy from Build. Two of the setters replace negative input with
 * zero before storing it, so the line never shows a negative quantity or final value.
 */
using System;

using MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.Dominio.Interfaces;

namespace MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.Dominio.Classes
{
    public class Registro0140 : IRegistro
    {
        #region Constructors
        private Registro0140()
        {
        }

        /// <summary>
        /// Assigns without checks; the non-negative rule lives only in ComQuantidadeFinal and
        /// ComValorFinal.
        /// </summary>
        private Registro0140(DateTime datasaldo, decimal quantidadefinal, decimal valorunitario, decimal valorfinal)
        {
            DataSaldo = datasaldo;
            QuantidadeFinal = quantidadefinal;
            ValorUnitario = valorunitario;
            ValorFinal = valorfinal;
        }
        #endregion

        #region Properties
        public string Tipo
        {
            get { return "0140"; }
        }

        public DateTime DataSaldo { get; protected set; }

        public decimal QuantidadeFinal { get; protected set; }

        public decimal ValorUnitario { get; protected set; }

        public decimal ValorFinal { get; protected set; }
        #endregion

        #region Methods
        public static Registro0140 Criar()
        {
            return new Registro0140();
        }

        protected Registro0140 Build()
        {
            return new Registro0140(
                DataSaldo,
                QuantidadeFinal,
                ValorUnitario,
                ValorFinal);
        }

        public Registro0140 ComDataSaldo(DateTime datasaldo)
        {
            DataSaldo = datasaldo;
            return Build();
        }

        public Registro0140 ComQuantidadeFinal(decimal quantidadefinal)
        {
            // A negative quantity is stored as 0; for example, -2.5 becomes 0, while 0 and 4.75
            // are kept unchanged.
            QuantidadeFinal = (quantidadefinal < 0) ? 0 : quantidadefinal;
            return Build();
        }

        public Registro0140 ComValorUnitario(decimal valorunitario)
        {
            // Unlike the quantity and the final value, the unit value is not clamped, so a
            // negative number passes through.
            ValorUnitario = valorunitario;
            return Build();
        }

        public Registro0140 ComValorFinal(decimal valorfinal)
        {
            // A negative value is stored as 0, for example -10.00 becomes 0.
            ValorFinal = (valorfinal < 0) ? 0 : valorfinal;
            return Build();
        }

        public string ObterLinha()
        {
            // The quantity and the final value use 3 in FormatarNumerico and the unit value uses
            // 5; the date uses dd/MM/yyyy.
            return Formatos.FormatarAlfanumerico(Tipo, 0) +
                Formatos.FormatarData(DataSaldo, "dd/MM/yyyy") +
                Formatos.FormatarNumerico(QuantidadeFinal, 3) +
                Formatos.FormatarNumerico(ValorUnitario, 5) +
                Formatos.FormatarNumerico(ValorFinal, 3) +
                Formatos.Delimitador;
        }
        #endregion
    }
}
