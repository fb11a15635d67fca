/*
 * One row of an annual trial balance: an account code and description, hierarchy flags, twelve
 * monthly amounts and a stored total. It also exposes read-only values derived from these for a
 * WPF view.
 */
using System.Windows;
using NullGuard;
namespace MelriRa.Application.Main.Dto.Financeiros.Balancetes
{
    [NullGuard(ValidationFlags.All)]
    public class BalanceteAnualItemDto
    {
        private string _descricao = string.Empty;
        private string _codigoUnico = string.Empty;

        public string Descricao
        {
            get => _descricao;
            set => _descricao = value;
        }

        public string CodigoUnico
        {
            get => _codigoUnico;
            set => _codigoUnico = value;
        }

        public bool IsPrincipal { get; set; }
        public bool IsUltimoNivel { get; set; }
        /// <summary>
        /// Starts true, so a newly built row counts as visible until a producer sets it false.
        /// </summary>
        public bool IsVisivelDre { get; set; } = true;
        /// <summary>
        /// Leaf rows (IsUltimoNivel true) render at normal weight, and every row above the last
        /// level renders semi-bold.
        /// </summary>
        public FontWeight FontWeight => IsUltimoNivel ? FontWeights.Normal : FontWeights.SemiBold;
        public decimal ValorJaneiro { get; set; }
        public decimal ValorFevereiro { get; set; }
        public decimal ValorMarco { get; set; }
        public decimal ValorAbril { get; set; }
        public decimal ValorMaio { get; set; }
        public decimal ValorJunho { get; set; }
        public decimal ValorJulho { get; set; }
        public decimal ValorAgosto { get; set; }
        public decimal ValorSetembro { get; set; }
        public decimal ValorOutubro { get; set; }
        public decimal ValorNovembro { get; set; }
        public decimal ValorDezembro { get; set; }
        /// <summary>
        /// Stored on its own and not computed from the monthly values here, so whoever fills the
        /// row must keep it consistent with them.
        /// </summary>
        public decimal Total { get; set; }
        /// <summary>
        /// True only when all twelve months are exactly zero. Total is not checked, so a row with
        /// twelve zero months and a nonzero Total still reports true.
        /// </summary>
        public bool ValoresZerados => ValorJaneiro == decimal.Zero && ValorFevereiro == decimal.Zero &&
                                      ValorMarco == decimal.Zero && ValorAbril == decimal.Zero &&
                                      ValorMaio == decimal.Zero && ValorJunho == decimal.Zero &&
                                      ValorJulho == decimal.Zero && ValorAgosto == decimal.Zero &&
                                      ValorSetembro == decimal.Zero && ValorOutubro == decimal.Zero &&
                                      ValorNovembro == decimal.Zero && ValorDezembro == decimal.Zero;
        /// <summary>
        /// For example, CodigoUnico "1.01" with Descricao "caixa" gives "1.01-CAIXA". The
        /// parameterless ToUpper uses the current culture.
        /// </summary>
        public string CodigoUnicoDescricaoToText => $"{CodigoUnico}-{Descricao.ToUpper()}";
    }
}
