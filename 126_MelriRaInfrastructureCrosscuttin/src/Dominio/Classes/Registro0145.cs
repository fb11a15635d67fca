/*
 * Holds a balance for one product on a date, with final quantity, unit value and final value, and
 * renders it as a 0145 line. It follows the same chain as the other records: Criar, then Com calls
 * that each store a value and return a Build copy. The figures match 0140, but the product code is
 * added ahead of the date. Unlike 0140, none of the setters clamps negative input.
 */
using System;

using MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.Dominio.Interfaces;

namespace MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.Dominio.Classes
{
    public class Registro0145 : IRegistro
    {
        #region Constructors
        private Registro0145()
        {
        }

        /// <summary>
        /// The parameter order here has to match the argument order in Build; the three decimals
        /// share a type, so a mismatch would compile without error.
        /// </summary>
        private Registro0145(string codigoProduto, DateTime datasaldo, decimal quantidadefinal, decimal valorunitario, decimal valorfinal)
        {
            CodigoProduto = codigoProduto;
            DataSaldo = datasaldo;
            QuantidadeFinal = quantidadefinal;
            ValorUnitario = valorunitario;
            ValorFinal = valorfinal;
        }
        #endregion

        #region Properties
        public string Tipo
        {
            get { return "0145"; }
        }

        public string CodigoProduto { get; protected set; }

        public DateTime DataSaldo { get; protected set; }

        public decimal QuantidadeFinal { get; protected set; }

        public decimal ValorUnitario { get; protected set; }

        public decimal ValorFinal { get; protected set; }
        #endregion

        #region Methods
        public static Registro0145 Criar()
        {
            return new Registro0145();
        }

        protected Registro0145 Build()
        {
            return new Registro0145(
                CodigoProduto,
                DataSaldo,
                QuantidadeFinal,
                ValorUnitario,
                ValorFinal);
        }

        public Registro0145 ComCodigoProduto(string codigoProduto)
        {
            CodigoProduto = codigoProduto;
            return Build();
        }

        public Registro0145 ComDataSaldo(DateTime datasaldo)
        {
            DataSaldo = datasaldo;
            return Build();
        }

        public Registro0145 ComQuantidadeFinal(decimal quantidadefinal)
        {
            // Stored as given, so a negative quantity reaches the line as it is.
            QuantidadeFinal = quantidadefinal;
            return Build();
        }

        public Registro0145 ComValorUnitario(decimal valorunitario)
        {
            ValorUnitario = valorunitario;
            return Build();
        }

        public Registro0145 ComValorFinal(decimal valorfinal)
        {
            // Also stored unchecked, so a negative final value is not turned into zero here.
            ValorFinal = valorfinal;
            return Build();
        }

        public string ObterLinha()
        {
            // Same formatting as 0140: the product code comes before the date, the quantity and
            // final value use 3, and the unit value uses 5.
            return Formatos.FormatarAlfanumerico(Tipo, 0) +
                Formatos.FormatarAlfanumerico(CodigoProduto, 0) +
                Formatos.FormatarData(DataSaldo, "dd/MM/yyyy") +
                Formatos.FormatarNumerico(QuantidadeFinal, 3) +
                Formatos.FormatarNumerico(ValorUnitario, 5) +
                Formatos.FormatarNumerico(ValorFinal, 3) +
                Formatos.Delimitador;
        }
        #endregion
    }
}
