namespace MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PagamentosRecebimentos
{
   /// <summary>
   /// Com o valor total da parcela.
   /// </summary>
   public class TotalParcelas
   {
      /// <summary>
      /// Construtor do total de parcela.
      /// </summary>
      /// <param name="totalQuitado">Total quitado.</param>
      /// <param name="totalPendente">Total pendente.</param>
      public TotalParcelas(decimal totalQuitado, decimal totalPendente)
      {
         // TotalAtrasado starts at zero and only grows through the two methods below.
         TotalQuitado = totalQuitado;
         TotalPendente = totalPendente;
      }

      /// <summary>
      /// Construtor para uso exclusivo do serializador do mongodb.
      /// </summary>
      public TotalParcelas()
      {
      }

      #region propriedades

      /// <summary>
      /// Total quitado dessa parcela.
      /// </summary>
      public virtual decimal TotalQuitado { get; protected set; }

      /// <summary>
      /// Total atrasado dessa parcela.
      /// </summary>
      public virtual decimal TotalAtrasado { get; protected set; }

      /// <summary>
      /// Total pendente dessa parcela.
      /// </summary>
      public virtual decimal TotalPendente { get; protected set; }

      /// <summary>
      /// Total em aberto - TotalAtrasado + TotalPendente.
      /// </summary>
      public virtual decimal TotalEmAberto => TotalAtrasado + TotalPendente;

      #endregion

      #region metodos

      /// <summary>
      /// Método que incrementa o total atrasado.
      /// </summary>
      /// <param name="totalAtrasado">TotaL atrasado.</param>
      public virtual void AdicionarTotalAtrasado(decimal totalAtrasado)
      {
         // Moving an amount to overdue also takes it out of pending, so TotalEmAberto stays the
         // same. Example: pending 300, overdue 0, add 100 gives pending 200, overdue 100, open
         // still 300.
         TotalAtrasado += totalAtrasado;
         TotalPendente -= totalAtrasado;
      }

      /// <summary>
      /// Método que incrementa o total atrasado apenas com juros e multa.
      /// </summary>
      /// <param name="totalAtrasadoJuroMulta">Total atrasado incluso juros e multa.</param>
      public virtual void AdicionarTotalAtrasadoJuroMulta(decimal totalAtrasadoJuroMulta)
      {
         // Unlike AdicionarTotalAtrasado, pending is not reduced here, so interest and fines raise
         // TotalEmAberto. Example: overdue 100 plus 15 gives overdue 115 and open grows by 15.
         TotalAtrasado += totalAtrasadoJuroMulta;
      }

      #endregion
   }
}
