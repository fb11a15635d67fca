/*
 * Collects the inputs of an IBS/CBS tax entry for a transport document through chained setters,
 * then builds one of three concrete tax objects according to the situation code. Each Setar method
 * only stores its argument in a private field and returns the same factory, so the calls can be
 * chained in any order and nothing is checked until Criar runs. Criar reads the fields as they
 * stand at that moment and passes a subset of them to the constructor chosen by the code. Fields
 * that are never set keep their type's default value, such as zero for the decimals and false for
 * the flags.
 */
using System;
using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.CsSTIBSCBS.ClassificacoesTributariasIbsCbs;

namespace MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.ConhecimentosTransporteEletronico;

/// <summary>
/// Keeps its state between calls, so an instance reused for several Criar calls carries every value
/// set earlier unless that value is set again.
/// </summary>
public class ImpostoReformaTributariaCteFactory
{
    #region Propriedades
    /// <summary>
    /// Selects the branch in Criar, where only 0, 200 and 410 are handled; if it is never set it
    /// stays 0, so Criar builds the taxed variant instead of failing.
    /// </summary>
    private int codigoSituacaoTributaria;
    private ClassificacaoTributariaIbsCbs classificacaoTributaria = default!;
    private decimal valorBaseCalculo;
    private decimal aliquotaIbs;
    private decimal aliquotaIbsMunicipio;
    private decimal aliquotaCbs;
    private CodigoCreditoPresumidoIbsCbs codigoCredPresIbsCbs;
    private decimal percCredPresIbs;
    private decimal percCredPresCbs;
    private decimal vCredPresIbsSusp;
    private decimal vCredPresIbsMunSusp;
    private decimal vcredpresCBSSusp;
    /// <summary>
    /// Only the 200 branch reads this, and the same holds for the three reduction percentages
    /// below; the other branches ignore them.
    /// </summary>
    private Domain.Main.Aggregates.CadastrosAgg.TributacoesReformaTributaria.Percentuais.PercentualRegular percentualRegular = default!;
    private decimal pRedAliqIbsUF;
    private decimal pRedAliqIbsMun;
    private decimal pRedAliqCbs;
    /// <summary>
    /// All three constructors receive this flag and indicadorDoacao.
    /// </summary>
    private bool vendaGovernamental;
    private bool indicadorDoacao;
    #endregion

    #region "'With' statements"
    public virtual ImpostoReformaTributariaCteFactory SetarCodigoSituacaoTributaria(int codigoSituacaoTributaria) { this.codigoSituacaoTributaria = codigoSituacaoTributaria; return this; }
    public virtual ImpostoReformaTributariaCteFactory SetarClassificacaoTributaria(ClassificacaoTributariaIbsCbs classificacaoTributaria) { this.classificacaoTributaria = classificacaoTributaria; return this; }
    public virtual ImpostoReformaTributariaCteFactory SetarValorBaseCalculo(decimal valorBaseCalculo) { this.valorBaseCalculo = valorBaseCalculo; return this; }
    public virtual ImpostoReformaTributariaCteFactory SetarAliquotaIbs(decimal aliquotaIbs) { this.aliquotaIbs = aliquotaIbs; return this; }
    public virtual ImpostoReformaTributariaCteFactory SetarAliquotaCbs(decimal aliquotaCbs) { this.aliquotaCbs = aliquotaCbs; return this; }
    public virtual ImpostoReformaTributariaCteFactory SetarAliquotaIbsMunicipio(decimal aliquotaIbsMunicipio) { this.aliquotaIbsMunicipio = aliquotaIbsMunicipio; return this; }
    public virtual ImpostoReformaTributariaCteFactory SetarCodigoCreditoPresumidoIbsCbs(CodigoCreditoPresumidoIbsCbs codigoCreditoPresumidoIbsCbs) { this.codigoCredPresIbsCbs = codigoCreditoPresumidoIbsCbs; return this; }
    public virtual ImpostoReformaTributariaCteFactory SetarPercentualCreditoPresumidoIbs(decimal percentualCreditoPresumidoIbs) { this.percCredPresIbs = percentualCreditoPresumidoIbs; return this; }
    public virtual ImpostoReformaTributariaCteFactory SetarPercentualCreditoPresumidoCbs(decimal percentualCreditoPresumidoCbs) { this.percCredPresCbs = percentualCreditoPresumidoCbs; return this; }
    public virtual ImpostoReformaTributariaCteFactory SetarValorCreditoPresumidoIbsCondicaoSuspensiva(decimal valorCreditoPresumidoIbsCondicaoSuspensiva) { this.vCredPresIbsSusp = valorCreditoPresumidoIbsCondicaoSuspensiva; return this; }
    public virtual ImpostoReformaTributariaCteFactory SetarValorCreditoPresumidoIbsMunicipioCondicaoSuspensiva(decimal valorCreditoPresumidoIbsMunicipioCondicaoSuspensiva) { this.vCredPresIbsMunSusp = valorCreditoPresumidoIbsMunicipioCondicaoSuspensiva; return this; }
    public virtual ImpostoReformaTributariaCteFactory SetarValorCreditoPresumidoCbsCondicaoSuspensiva(decimal valorCreditoPresumidoCbsCondicaoSuspensiva) { this.vcredpresCBSSusp = valorCreditoPresumidoCbsCondicaoSuspensiva; return this; }
    public virtual ImpostoReformaTributariaCteFactory SetarPercentualRegular(Domain.Main.Aggregates.CadastrosAgg.TributacoesReformaTributaria.Percentuais.PercentualRegular percentualRegular) { this.percentualRegular = percentualRegular; return this; }
    public virtual ImpostoReformaTributariaCteFactory SetarPercentualReducaoAliquotaIbs(decimal percentualReducaoAliquotaIbs) { this.pRedAliqIbsUF = percentualReducaoAliquotaIbs; return this; }
    public virtual ImpostoReformaTributariaCteFactory SetarPercentualReducaoAliquotaIbsMunicipio(decimal percentualReducaoAliquotaIbsMunicipio) { this.pRedAliqIbsMun = percentualReducaoAliquotaIbsMunicipio; return this; }
    public virtual ImpostoReformaTributariaCteFactory SetarPercentualReducaoAliquotaCbs(decimal percentualReducaoAliquotaCbs) { this.pRedAliqCbs = percentualReducaoAliquotaCbs; return this; }
    public virtual ImpostoReformaTributariaCteFactory SetarVendaGovernamental(bool vendaGovernamental) { this.vendaGovernamental = vendaGovernamental; return this; }
    public virtual ImpostoReformaTributariaCteFactory SetarIndicadorDeDoacao(bool indicadorDeDoacao) { this.indicadorDoacao = indicadorDeDoacao; return this; }
    #endregion

    #region Criar
    public virtual ImpostoReformaTributariaCte Criar()
    {
        // For example, SetarCodigoSituacaoTributaria(410).SetarAliquotaIbs(0.1m).Criar() takes the
        // 410 branch and returns an exemption object, so the rate set earlier is not passed on.
        switch (this.codigoSituacaoTributaria)
        {
            case 0:
                return new ImpostoTributadoReformaTributaria(
                    this.codigoSituacaoTributaria,
                    this.classificacaoTributaria,
                    this.valorBaseCalculo,
                    this.aliquotaIbs,
                    this.aliquotaIbsMunicipio,
                    this.aliquotaCbs,
                    this.codigoCredPresIbsCbs,
                    this.percCredPresIbs,
                    this.percCredPresCbs,
                    this.vCredPresIbsSusp,
                    this.vCredPresIbsMunSusp,
                    this.vcredpresCBSSusp,
                    this.vendaGovernamental,
                    this.indicadorDoacao);

            // Receives the same arguments as the 0 branch, in the same order, plus the regular
            // percentage and the reduction percentages for IBS UF, IBS municipality and CBS.
            case 200:
                return new ImpostoAliquotaReduzidaReformaTributaria(
                    this.codigoSituacaoTributaria,
                    this.classificacaoTributaria,
                    this.valorBaseCalculo,
                    this.aliquotaIbs,
                    this.aliquotaIbsMunicipio,
                    this.aliquotaCbs,
                    this.codigoCredPresIbsCbs,
                    this.percCredPresIbs,
                    this.percCredPresCbs,
                    this.vCredPresIbsSusp,
                    this.vCredPresIbsMunSusp,
                    this.vcredpresCBSSusp,
                    this.percentualRegular,
                    this.pRedAliqIbsUF,
                    this.pRedAliqIbsMun,
                    this.pRedAliqCbs,
                    this.vendaGovernamental,
                    this.indicadorDoacao);
            // Receives only the code, the classification and the two flags, so the base, rates and
            // presumed credit values set on the factory are dropped.
            case 410:
                return new ImpostoIsencaoReformaTributaria(
                    this.codigoSituacaoTributaria,
                    this.classificacaoTributaria,
                    this.vendaGovernamental,
                    this.indicadorDoacao);

            // Any other code, such as 400 or a negative number, raises NotSupportedException with
            // no message, so callers must pass one of the three handled codes.
            default: throw new NotSupportedException();
        }
    }
    #endregion

}
