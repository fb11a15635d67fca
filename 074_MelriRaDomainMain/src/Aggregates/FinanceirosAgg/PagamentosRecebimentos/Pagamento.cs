#region

using System;
using System.Collections.Generic;
using System.Linq;
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PagamentosRecebimentos.Parcelas;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.Contas;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PagamentosRecebimentos.Parcelas.Pagamentos;

#endregion

namespace MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PagamentosRecebimentos
{
   /// <summary>
   /// Payment made of ParcelaPagamento installments; settlement logic lives in the base class.
   /// </summary>
   public class Pagamento : PagamentoRecebimento<ParcelaPagamento>
   {
      #region Construtores

      /// <summary>
      /// Construtor do aggregate pagamento.
      /// </summary>
      /// <param name="parcelas">Parcelas do pagamento.</param>
      public Pagamento(IEnumerable<ParcelaPagamento> parcelas)
         : base(parcelas)
      {
      }

      /// <summary>
      /// Construtor para uso exclusivo do serializador do mongodb.
      /// </summary>
      public Pagamento()
      {
      }

      #endregion

      /// <summary>
      /// Método para quitar as parcelas á vista.
      /// </summary>
      /// <param name="nomeUsuario">Nome do usuário que está quitando as parcelas.</param>
      /// <param name="emitidaPdvOffline">Flag que indica se a venda foi emitida no pdv off-line.</param>
      public override void QuitarParcelasAVista(string nomeUsuario, bool emitidaPdvOffline = false)
      {
         // emitidaPdvOffline is ignored; both flags are always passed as false for a payment.
         ExecutarProcessoQuitarParcelasAVista(nomeUsuario, false, false);
      }

      /// <summary>
      /// Método que retorna a data de vencimento de uma conta.
      /// </summary>
      /// <returns>Data de vencimento.</returns>
      public virtual DateTime ObterDataVencimento()
      {
         // Uses the first installment in collection order, not the earliest due date. An empty
         // Parcelas makes FirstOrDefault return null and the property access throws.
         return Parcelas.FirstOrDefault().Vencimento;
      }
   }
}
