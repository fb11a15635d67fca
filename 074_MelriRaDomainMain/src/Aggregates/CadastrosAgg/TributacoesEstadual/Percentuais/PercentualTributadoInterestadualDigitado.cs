/*
 * Holds typed-in percentages for an interstate operation and derives the tax difference owed
 * between the origin and destination states, plus the fund amount on the base. ValInter computes
 * that difference once. ValorICMSUFDestinatario and ValorICMSUFRemetente then split it by
 * PercentualPartilha and its complement, so the two shares come from the same figure.
 */
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesEstadual.Percentuais.Interfaces;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesEstadual.Percentuais
{
    using MovimentacoesAgg.FormulasDifal;
    using MovimentacoesAgg.Itens;
    using Aggregates.MovimentacoesAgg;
    using Infrastructure.Crosscutting.Helper;
    using Services.MovimentacoesSer;

    public class PercentualTributadoInterestadualDigitado : PercentualTributadoDigitado, IPercentualInterestadual, IPercentualInterno, IPercentualFundoCombatePobreza
    {
	    #region PERCENTUAL

	    public virtual decimal PercentualFundoCombatePobreza { get; protected set; }

	    public virtual decimal PercentualInterno { get; protected set; }

	    #endregion

	    #region BASE

	    public virtual decimal BaseCalculoFundoCombatePobreza
		=> ValorBaseCalculo;

	    public virtual decimal ValorBaseCalculoUFDestinatario
	    {
		get
		{
		    // A null item or formula falls back to DifalPorFora, where the destination base is
		    // just the ordinary base.
		    if (Item?.FormulaDifal?.Is<DifalPorFora>() ?? true)
			return ValorBaseCalculo;

		    decimal valorInterestadual = CalculoService.CalcularValorImposto(ValorBaseCalculo, PercentualICMSInterestadual);

		    // The base is netted of interstate tax and grossed up by the internal rate: if
		    // interstate tax is 120, base 1000 at 18 gives 880 / 0.82 = 1073.17.
		    return HelperDecimal.ArredondarParaDuasCasasDecimais((ValorBaseCalculo - valorInterestadual) / (1 - PercentualInterno / 100));
		}
	    }

	    #endregion

	    #region PERCENTUAL

	    public virtual decimal PercentualICMSInterestadual
		=> PercentualInterestadualService.ObterPercentualInterestadual(Item);

	    public virtual decimal PercentualPartilha
		=> PercentualInterestadualService.ObterPercentualPartilha(Item.DataHora);

	    public virtual decimal ValorICMSFundoCombatePobreza
		=> CalculoService.CalcularValorImposto(ValorBaseCalculo, PercentualFundoCombatePobreza);

	    public virtual decimal ValorICMSUFDestinatario
		=> CalculoService.CalcularValorImposto(ValInter, PercentualPartilha);

	    private decimal ValInter
	    {
		get
		{
		    // A zero or negative internal rate leaves nothing to split, so both state shares
		    // become zero.
		    if (PercentualInterno <= 0)
			return 0;

		    if (Item?.FormulaDifal?.Is<DifalPorFora>() ?? true)
			return CalculoService.CalcularValorImposto(ValorBaseCalculo, PercentualInterno - PercentualICMSInterestadual);

		    decimal valorInterestadual = CalculoService.CalcularValorImposto(ValorBaseCalculo, PercentualICMSInterestadual);

		    // This uses the grossed-up destination base, not the plain base.
		    return CalculoService.CalcularValorImposto(ValorBaseCalculoUFDestinatario, PercentualInterno) - valorInterestadual;
		}
	    }

	    public virtual decimal ValorICMSUFRemetente
		=> CalculoService.CalcularValorImposto(ValInter, 100 - PercentualPartilha);

	    #endregion
    }
}
