/*
 * Computes the ICMS exemption (desoneração) amounts for a rate with base reduction, tax
 * substitution and interstate deferral, both for ordinary ICMS and for the substitution portion.
 * Each amount is recalculated from the bound Item and the inherited percentages on every read.
 * SetarItem can deduct the ordinary amount from the item's taxes.
 */
using System;

using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesEstadual.Percentuais.Interfaces;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Itens;
using MelriRa.Domain.Main.Services.MovimentacoesSer;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Model.MotivosDesoneracaoICMS;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesEstadual.Percentuais
{
	public class PercentualTributadoComReducaoBaseCalculoESubstituicaoTributariaDesoneradoEDiferimentoInterestadual : PercentualTributadoComReducaoBaseCalculoESubstituicaoTributariaEDiferimentoInterestadual, IPercentualDesonerado, IPercentualDesoneradoSubstituicaoTributaria
	{
		public virtual MotivoDesoneracaoICMS MotivoDesoneracaoIcms { get; protected set; }

		public virtual MotivoDesoneracaoICMS MotivoDesoneracaoIcmsSt { get; protected set; }

		public virtual int IndicadorDesoneracao { get; protected set; }

		public virtual TipoBaseCalculoDesonerado TipoBaseCalculoDesonerado { get; protected set; }

		public virtual decimal ValorICMSDesonerado
		{
			get
			{
				// A missing motive, or one with code 0, means no exemption, so the amount is zero.
				if (MotivoDesoneracaoIcms == null || MotivoDesoneracaoIcms.Codigo.Equals(0))
				{
					return 0M;
				}

				var valorBaseCalculo = Item != null ? Item.ValorParaCalculoBaseImposto : 0M;

				// Example: base 100, ICMS plus poverty-fund rate 20, reduction 50 gives 100 × (1 −
				// 0.2 × 0.5) = 90. Dividing by 1 − 0.2 gives 112.5, and the result is 112.5 − 100
				// = 12.5.
				var valorDesonerado = valorBaseCalculo * (1 - (PercentualIcms + PercentualFundoCombatePobrezaInterno) / 100 * (1 - PercentualReducaoBaseCalculo / 100));
				var valorDiferimento = valorDesonerado / (1 - (PercentualIcms + PercentualFundoCombatePobrezaInterno) / 100);

				var diferencial = ((valorDiferimento) - (valorBaseCalculo));

				return HelperDecimal.ArredondarParaDuasCasasDecimais(diferencial);
			}
		}

		private decimal ValorBaseCalculoSubstituicaoTributaria
		{
			get
			{
				var valorBaseCalculoSt = Item != null ? Item.ValorParaCalculoBaseImpostoSt : 0M;

				// Applies the MVA as a 100 + MVA percentage to the item's ST base.
				return CalculoService.CalcularBaseCalculoImposto(valorBaseCalculoSt, 100 + PercentualMva);
			}
		}

		public virtual decimal ValorICMSDesoneradoSt
		{
			get
			{
				if (MotivoDesoneracaoIcmsSt == null || MotivoDesoneracaoIcmsSt.Codigo.Equals(0))
				{
					return 0M;
				}

				var valorDesoneradoSemMva = ValorBaseCalculoSubstituicaoTributaria;

				// Same formula as ValorICMSDesonerado, but on the MVA-adjusted ST base and with
				// the ST reduction percent.
				var valorDesonerado = valorDesoneradoSemMva * (1 - (PercentualIcms + PercentualFundoCombatePobrezaInterno) / 100 * (1 - PercentualReducaoBaseCalculoSt / 100));

				var valorDiferimento = valorDesonerado / (1 - (PercentualIcms + PercentualFundoCombatePobrezaInterno) / 100);

				var diferencial = ((valorDiferimento) - (valorDesoneradoSemMva));

				return HelperDecimal.ArredondarParaDuasCasasDecimais(diferencial);
			}
		}

		public override void SetarItem(IItemDocumentoAuxiliarProduto item)
		{
			base.SetarItem(item);

			// Negated so that the exempted ICMS lowers the item's tax total. It runs only after
			// base.SetarItem has handled the item.
			if (item.DescontarValorIcmsDesonerado)
				item.AdicionarImposto(ValorICMSDesonerado * -1);
		}
	}
}
