/*
 * Holds one read-only row of twelve monthly decimal amounts plus a total, keyed by a code and
 * description with three boolean flags; every value is set once through the full constructor and
 * only read afterwards.
 */
namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.DemonstrativosResultado
{
    public class BalanceteItemAnual
    {
        /// <summary>
        /// Copies each argument into its property unchanged and validates nothing, so null strings
        /// are kept.
        /// </summary>
        public BalanceteItemAnual(string codigoUnico, string descricao, bool isPrincipal, bool isUltimoNivel,
            decimal valorJaneiro, decimal valorFevereiro, decimal valorMarco, decimal valorAbril, decimal valorMaio, decimal valorJunho,
            decimal valorJulho, decimal valorAgosto, decimal valorSetembro, decimal valorOutubro, decimal valorNovembro, decimal valorDezembro,
            decimal total, bool isVisivelDre)
        {
            CodigoUnico = codigoUnico;
            Descricao = descricao;
            IsPrincipal = isPrincipal;
            IsUltimoNivel = isUltimoNivel;
            ValorJaneiro = valorJaneiro;
            ValorFevereiro = valorFevereiro;
            ValorMarco = valorMarco;
            ValorAbril = valorAbril;
            ValorMaio = valorMaio;
            ValorJunho = valorJunho;
            ValorJulho = valorJulho;
            ValorAgosto = valorAgosto;
            ValorSetembro = valorSetembro;
            ValorOutubro = valorOutubro;
            ValorNovembro = valorNovembro;
            ValorDezembro = valorDezembro;
            // Total is stored as passed, not summed from the months: ten per month with a total of
            // 100 still yields 100.
            Total = total;
            IsVisivelDre = isVisivelDre;
        }

        /// <summary>
        /// Leaves every property at its default: null strings, false flags and zero amounts.
        /// </summary>
        public BalanceteItemAnual()
        {
        }

        /// <summary>
        /// Get-only auto-properties can be assigned only in a constructor, but being virtual, a
        /// derived class may override them.
        /// </summary>
        public virtual string CodigoUnico { get; }
        public virtual string Descricao { get; }
        public virtual bool IsPrincipal { get; }
        public virtual bool IsUltimoNivel { get; }
        public virtual decimal ValorJaneiro { get; }
        public virtual decimal ValorFevereiro { get; }
        public virtual decimal ValorMarco { get; }
        public virtual decimal ValorAbril { get; }
        public virtual decimal ValorMaio { get; }
        public virtual decimal ValorJunho { get; }
        public virtual decimal ValorJulho { get; }
        public virtual decimal ValorAgosto { get; }
        public virtual decimal ValorSetembro { get; }
        public virtual decimal ValorOutubro { get; }
        public virtual decimal ValorNovembro { get; }
        public virtual decimal ValorDezembro { get; }
        public virtual decimal Total { get; }
        public virtual bool IsVisivelDre { get; }
    }
}
