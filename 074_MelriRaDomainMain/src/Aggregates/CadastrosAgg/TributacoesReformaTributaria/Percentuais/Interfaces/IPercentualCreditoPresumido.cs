namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesReformaTributaria.Percentuais.Interfaces
{
    /// <summary>
    /// The credit rate is added to its tax rate before the reduction applies, so the sum shrinks by
    /// the same percentage.
    /// </summary>
    public partial interface IPercentualCreditoPresumido
    {
        /// <summary>
        /// Percentual de crédito presumido Ibs.
        /// Aliquota esta somada com aliquota IBS e reduz de acordo com sua formula da reforma tributaria.
        /// Sera deduzido depois de aplicar a redução no sistema, ex: A soma de (IBS + Crédito presumido) podera ser reduzido em 40%.
        /// </summary>
        decimal PercentualCreditoPresumidoIbs { get; }

        /// <summary>
        /// Percentual de crédito presumido Cbs.
        /// Aliquota esta somada com aliquota Cbs e reduz de acordo com sua formula da reforma tributaria.
        /// Sera deduzido depois de aplicar a redução no sistema, ex: A soma de (CBS + Crédito presumido) podera ser reduzido em 40%.
        /// </summary>
        decimal PercentualCreditoPresumidoCbs { get; }
    }
}
