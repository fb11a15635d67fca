/*
 * Lays out one row of a per-account yearly table: a reference and description, then one
 * SaldoContaAnualMesDto per calendar month, each carrying real, projected and projected-from-today
 * decimal amounts. The twelve month slots are separate fields rather than a collection, so code
 * filling or reading them must address each month by its property name.
 */
namespace MelriRa.Application.Main.Dto.Financeiros.FluxosCaixa
{
    public class SaldoContaAnualItemDto
    {
        /// <summary>
        /// Text fields default to empty strings, but the month fields below have no initializer and
        /// stay null until assigned.
        /// </summary>
        private string contaReferencia = string.Empty;
        private string descricao = string.Empty;
        /// <summary>
        /// Readers must null-check any month the producer skipped; for example, a row filled only
        /// for January through June returns null from ValorJulho onward.
        /// </summary>
        private SaldoContaAnualMesDto valorJaneiro;
        private SaldoContaAnualMesDto valorFevereiro;
        private SaldoContaAnualMesDto valorMarco;
        private SaldoContaAnualMesDto valorAbril;
        private SaldoContaAnualMesDto valorMaio;
        private SaldoContaAnualMesDto valorJunho;
        private SaldoContaAnualMesDto valorJulho;
        private SaldoContaAnualMesDto valorAgosto;
        private SaldoContaAnualMesDto valorSetembro;
        private SaldoContaAnualMesDto valorOutubro;
        private SaldoContaAnualMesDto valorNovembro;
        private SaldoContaAnualMesDto valorDezembro;

        public string ContaReferencia
        {
            get => contaReferencia;
            set => contaReferencia = value;
        }

        public string Descricao
        {
            get => descricao;
            set => descricao = value;
        }

        /// <summary>
        /// Each month property reads and writes its own field directly; setting one month never
        /// touches another.
        /// </summary>
        public SaldoContaAnualMesDto ValorJaneiro
        {
            get => valorJaneiro;
            set => valorJaneiro = value;
        }

        public SaldoContaAnualMesDto ValorFevereiro
        {
            get => valorFevereiro;
            set => valorFevereiro = value;
        }

        public SaldoContaAnualMesDto ValorMarco
        {
            get => valorMarco;
            set => valorMarco = value;
        }

        public SaldoContaAnualMesDto ValorAbril
        {
            get => valorAbril;
            set => valorAbril = value;
        }

        public SaldoContaAnualMesDto ValorMaio
        {
            get => valorMaio;
            set => valorMaio = value;
        }

        public SaldoContaAnualMesDto ValorJunho
        {
            get => valorJunho;
            set => valorJunho = value;
        }

        public SaldoContaAnualMesDto ValorJulho
        {
            get => valorJulho;
            set => valorJulho = value;
        }

        public SaldoContaAnualMesDto ValorAgosto
        {
            get => valorAgosto;
            set => valorAgosto = value;
        }

        public SaldoContaAnualMesDto ValorSetembro
        {
            get => valorSetembro;
            set => valorSetembro = value;
        }

        public SaldoContaAnualMesDto ValorOutubro
        {
            get => valorOutubro;
            set => valorOutubro = value;
        }

        public SaldoContaAnualMesDto ValorNovembro
        {
            get => valorNovembro;
            set => valorNovembro = value;
        }

        public SaldoContaAnualMesDto ValorDezembro
        {
            get => valorDezembro;
            set => valorDezembro = value;
        }
    }

    /// <summary>
    /// All three amounts default to zero, so an unset value cannot be told apart from a real zero
    /// balance.
    /// </summary>
    public class SaldoContaAnualMesDto
    {
        public decimal ValorReal { get; set; }

        public decimal ValorProjetado { get; set; }

        /// <summary>
        /// No relation between this value and ValorProjetado is enforced here; both are stored as
        /// given.
        /// </summary>
        public decimal ValorProjetadoAPartirDaDataAtual { get; set; }
    }
}
