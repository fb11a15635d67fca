namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesReformaTributaria.Percentuais.Interfaces
{
    /// <summary>
    /// Base value and the amounts it yields at the regular rates, before any reduction.
    /// </summary>
    public interface IValorBaseCalculo
    {
        /// <summary>
        /// Percentual da Base de Calculo. Entre 0 e 100.
        /// Gerado sempre 100.00 por ser 100% da base calculo.
        /// </summary>
        decimal PercentualBaseCalculo { get; }

        /// <summary>
        /// Valor da Base de Calculo Ibs. 
        /// Quando o regime é de caracteristica de Imposto regular é necessario a base do Imposto Monofasico (ICMS OPERAÇÃO PROPRIA)
        /// </summary>
        decimal ValorBaseCalculo { get; }

        /// <summary>
        /// Valor da Base calculo de acordo com a porcentagem da regra da aliquota de ibs. 
        /// Gerado porque depende de uma operação que envolva porcentagem.
        /// Ex: Se o valor da base de calculo fosse R$ 100 eo percentual de reducao de IBS 40% teremos como resultado R$ 40, R$ 100 * (0,40) = R$ 40
        /// </summary>
        decimal ValorIbsRegular { get; }
        /// <summary>
        /// Valor da Base calculo de acordo com a porcentagem da regra da aliquota de ibs municipio.
        /// Gerado porque depende de uma operação que envolva porcentagem.
        /// Ex: Se o valor da base de calculo fosse R$ 100 eo percentual de reducao de IBS municipio 40% teremos como resultado R$ 40, R$ 100 * (0,40) = R$ 40
        /// </summary>
        decimal ValorIbsRegularMunicipio { get; }

        /// <summary>
        /// Valor da Base calculo de acordo com a porcentagem da regra da aliquota de cbs. 
        /// Gerado porque depende de uma operação que envolva porcentagem.
        /// Ex: Se o valor da base de calculo fosse R$ 100 eo percentual de reducao de CBS 40% teremos como resultado R$ 40, R$ 100 * (0,40) = R$ 40
        /// </summary>
        decimal ValorCbsRegular { get; }
    }
}
