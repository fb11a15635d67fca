/*
 * Works out IBS and CBS for the item it is bound to in a chain of computed properties. The item's
 * value goes through CalcularBaseCalculoImposto with PercentualBaseCalculo to give
 * ValorBaseCalculo. That result goes through the same method again with each tax's own reduction
 * percentage, and CalcularValorImposto then applies AliquotaIbs or AliquotaCbs. Nothing is stored,
 * so each read recomputes from the current item and percentages. SetarItem must run first, or the
 * chain starts from zero.
 */
using System;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesReformaTributaria.Percentuais.Interfaces;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Itens;
using MelriRa.Domain.Main.Services.MovimentacoesSer;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesReformaTributaria.Percentuais
{
   /// <summary>
   /// PercentualReducaoBaseCalculo do Ibs, Cbs, IbsMunicipal, Aliquota Integral
   /// </summary>
   public class PercentualReducaoBaseCalculo : PercentualReformaTributaria, IGrupoIbsCbs222, IPercentualTributado, IValorBaseCalculo, IPercentualIcmsProgressivo,
                                                                            IPercentualReformaTributariaDigitado, IPercentualEstornoCredito, IPercentualReducaoBaseCalculo
   {
      #region Propriedades

      protected IItemDocumentoAuxiliar Item;

      public virtual decimal AliquotaIbs { get; protected set; }
      public virtual decimal AliquotaCbs { get; protected set; }
      public virtual decimal PercentualIcmsProgressivo { get; protected set; }
      public virtual decimal PercentualReducaoBaseCalculoIbs { get; protected set; }
      public virtual decimal PercentualReducaoBaseCalculoCbs { get; protected set; }
      /// <summary>
      /// With no item set, the chain starts from decimal.Zero instead of throwing.
      /// </summary>
      public virtual decimal ValorBaseCalculo => (Item?.ValorParaCalculoBaseImpostoReformaTributaria ?? decimal.Zero).CalcularBaseCalculoImposto(PercentualBaseCalculo);
      /// <summary>
      /// The IBS and CBS bases branch from the same ValorBaseCalculo and differ only in their
      /// reduction percentage.
      /// </summary>
      public virtual decimal ValorBaseCalculoIbs => ValorBaseCalculo.CalcularBaseCalculoImposto(PercentualReducaoBaseCalculoIbs);
      public virtual decimal ValorBaseCalculoCbs => ValorBaseCalculo.CalcularBaseCalculoImposto(PercentualReducaoBaseCalculoCbs);
      public virtual decimal ValorIbs => ValorBaseCalculoIbs.CalcularValorImposto(AliquotaIbs);
      public virtual decimal ValorCbs => ValorBaseCalculoCbs.CalcularValorImposto(AliquotaCbs);
      /// <summary>
      /// This is fixed at 100 and has no setter, so it can only be changed by overriding it.
      /// </summary>
      public virtual decimal PercentualBaseCalculo => 100;

      #endregion

      #region Métodos

      /// <summary>
      /// Apenas para exibição na consulta de Tributacoes por Produtos
      /// </summary>
      public override string ToString()
      {
         return String.Format("{0}", base.ToString());
      }

      /// <summary>
      /// The base call runs first, then the item is kept here, and this is the reference
      /// ValorBaseCalculo reads.
      /// </summary>
      public override void SetarItem(IItemDocumentoAuxiliar item)
      {
         base.SetarItem(item);
         Item = item;
      }

      #endregion

      #region Construtor

      /// <summary>
      /// Rates, reductions and PercentualIcmsProgressivo start at zero and can only be set through
      /// their protected setters.
      /// </summary>
      public PercentualReducaoBaseCalculo()
         : base()
      {
      }

      #endregion
   }
}
