using System;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesReformaTributaria.Percentuais.Interfaces;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Itens;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesReformaTributaria.Percentuais
{
   /// <summary>
   /// Adjustment record for a competence period. It carries the period and the IBS and CBS amounts
   /// for that period as stored values, not derived from the item.
   /// </summary>
   public class PercentualAjuste : PercentualReformaTributaria, IGrupoIbsCbs811, IPercentualReformaTributariaDigitado,
                                                                IAjusteDeCompetencia, IPercentualEstornoCredito
   {
      #region Propriedades

      protected IItemDocumentoAuxiliar Item;
      /// <summary>
      /// Ano e mês da competência
      /// </summary>
      public virtual DateTime AnoMesCompetencia { get; protected set; }
      /// <summary>
      /// Valor do ibs na competência
      /// </summary>
      public virtual decimal ValorIbsCompetencia { get; protected set; }
      /// <summary>
      /// Valor do cbs na competência
      /// </summary>
      public virtual decimal ValorCbsCompetencia { get; protected set; }

      #endregion

      #region Metodos

      /// <summary>
      /// Apenas para exibição na consulta de Tributacoes por Produtos
      /// </summary>
      public override string ToString()
      {
         return String.Format("{0}", base.ToString());
      }

      /// <summary>
      /// The base class gets the item first, then the local copy is kept so this class can reach
      /// the item through its own field.
      /// </summary>
      public override void SetarItem(IItemDocumentoAuxiliar item)
      {
         base.SetarItem(item);
         Item = item;
      }

      #endregion

      #region Construtor

      public PercentualAjuste()
         : base()
      {
      }

      #endregion
   }
}
