/*
 * Holds a competence adjustment entered by hand, on top of the shared tax-reform percentage data:
 * the year and month of the competence and the IBS and CBS amounts for it. No value is computed
 * from an item here, and the protected setters mean only this class or a subclass can assign them.
 */
using System;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesReformaTributaria.Percentuais.Interfaces;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Itens;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesReformaTributaria.Percentuais
{
   public class PercentualAjusteDigitado : PercentualReformaTributaria, IGrupoIbsCbs811, IPercentualReformaTributariaDigitado,
                                                                         IAjusteDeCompetencia, IPercentualEstornoCredito
   {
      #region Propriedades

      protected IItemDocumentoAuxiliarProduto Item;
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

      #region Construtor

      /// <summary>
      /// A new instance has AnoMesCompetencia at DateTime.MinValue and both competence amounts at
      /// zero until they are assigned.
      /// </summary>
      public PercentualAjusteDigitado()
         : base()
      {
      }

      #endregion
   }
}
