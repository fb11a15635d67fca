/*
 * Holds typed-in IBS, IBS municipal and CBS rates with their deferral and presumed-credit
 * percentages and amounts, and derives effective rates cut by any government-purchase reduction.
 * SetarItem stores the document item, which is the only input the reduction reads, so the
 * effective rates stay unreduced until an item is set.
 */
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Itens;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesReformaTributaria.Percentuais.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.CsSTIBSCBS.ClassificacoesTributariasIbsCbs;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesReformaTributaria.Percentuais
{
	public class PercentualDiferimentoDigitado : PercentualReformaTributaria, IGrupoIbsCbs510
	{
		protected IItemDocumentoAuxiliar Item;

		public virtual decimal AliquotaIbs { get; protected set; }
		public virtual decimal AliquotaIbsMunicipio { get; protected set; }
		public virtual decimal AliquotaCbs { get; protected set; }
		public virtual decimal PercentualIcmsProgressivo { get; protected set; }
		public virtual decimal PercentualDiferimentoIbs { get; protected set; }
		public virtual decimal PercentualDiferimentoCbs { get; protected set; }
		public virtual decimal PercentualDiferimentoIbsMunicipio { get; protected set; }
		public virtual decimal PercentualCreditoPresumidoIbs { get; protected set; }
		public virtual decimal PercentualCreditoPresumidoCbs { get; protected set; }
        public virtual CodigoCreditoPresumidoIbsCbs CodigoCreditoPresumidoIbsCbs { get; protected set; }
		public virtual decimal ValorBaseCalculo { get; protected set; }
		/// <summary>
		/// Returns a fixed 100 here, so the calculation base is taken in full.
		/// </summary>
		public virtual decimal PercentualBaseCalculo => 100;
		public virtual decimal ValorIbs { get; protected set; }
		public virtual decimal ValorIbsMunicipio { get; protected set; }
		public virtual decimal ValorCbs { get; protected set; }
		public virtual decimal ValorDiferimentoIbs { get; protected set; }
		public virtual decimal ValorDiferimentoIbsMunicipio { get; protected set; }
		public virtual decimal ValorDiferimentoCbs { get; protected set; }
		public virtual decimal ValorCreditoPresumidoIbs { get; protected set; }
		public virtual decimal ValorCreditoPresumidoCbs { get; protected set; }

		/// <summary>
		/// Yields the item's PercentualReducaoAliquota only when To gives an
		/// IItemDocumentoFiscalSaida whose VendaOrgaoGovernamental is true. A null item, a null
		/// conversion, a non-government sale or a null percentage all yield 0.
		/// </summary>
		public virtual decimal PercentualReducaoCompraGovernamental { get { return Item?.To<IItemDocumentoFiscalSaida>()?.VendaOrgaoGovernamental == true ? this.Item?.To<IItemDocumentoFiscalSaida>()?.PercentualReducaoAliquota ?? 0 : 0; } }

		public virtual decimal PercentualReducaoAliquotaIbsMunicipio { get; protected set; }
		public virtual decimal PercentualReducaoAliquotaIbs { get; protected set; }
		public virtual decimal PercentualReducaoAliquotaCbs { get; protected set; }
		/// <summary>
		/// The reduction is a percentage, hence the division by 100. For example, AliquotaIbs 10
		/// with a reduction of 40 gives 10 × (1 − 0.4) = 6.
		/// </summary>
		public virtual decimal PercentualEfetivoIbs => AliquotaIbs * (1 - (PercentualReducaoCompraGovernamental / 100));
		public virtual decimal PercentualEfetivoIbsMunicipio => AliquotaIbsMunicipio * (1 - (PercentualReducaoCompraGovernamental / 100));
		public virtual decimal PercentualEfetivoCbs => AliquotaCbs * (1 - (PercentualReducaoCompraGovernamental / 100));

        public override void SetarItem(IItemDocumentoAuxiliar item)
		{
			base.SetarItem(item);

			// Keeps the item after the base call so the effective-rate properties can read it.
			Item = item;
		}
	}
}
