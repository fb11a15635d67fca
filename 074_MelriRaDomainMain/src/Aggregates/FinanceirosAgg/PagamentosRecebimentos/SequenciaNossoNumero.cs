#region

using MongoDB.Bson;
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Resources;
using MelriRa.Infrastructure.Crosscutting.Attribute;
using MelriRa.Infrastructure.Crosscutting.Validation;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.Contas;

#endregion

namespace MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PagamentosRecebimentos
{
   /// <summary>
   /// Aggregate de sequencia do nosso numero que é geradas na emissao de boleto.
   /// </summary>
   [CollectionName("SequenciasNossoNumero")]
   public class SequenciaNossoNumero : EntityBase
   {
      #region Construtores

      /// <summary>
      /// Construtor Padrão.
      /// </summary>
      /// <param name="conta">Conta de boleto que será gerado a sequencia.</param>
      /// <param name="contador">Contador do nosso numero.</param>
      /// <param name="id">Id da sequencia.</param>
      public SequenciaNossoNumero(AgenciaBoleto conta, long contador, ObjectId id = new ObjectId())
      {
         // The null check runs before conta.Id is read, so a missing account fails with the domain
         // message instead of a null reference.
         AssertionConcern.AssertArgumentNotNull(conta, string.Format(Messages.exception_NaoPodeSerNulo, "conta", GetType().Name));
         Id = id;
         // Only the account's id is stored, so the sequence holds no reference to the account
         // object itself.
         ContaReferencia = conta.Id;
         // Zero is the only rejected value; negative counters pass this check. The default
         // ObjectId for id means an empty id unless one is supplied.
         AssertionConcern.AssertArgumentFalse(contador == 0, string.Format(Messages.exception_Invalido, "contador", GetType().Name));
         Contador = contador;
      }

      /// <summary>
      /// Construtor para uso exclusivo do serializador do mongodb.
      /// </summary>
      public SequenciaNossoNumero()
      {
      }

      #endregion

      #region Propriedades

      /// <summary>
      /// Contador do nosso numero.
      /// </summary>
      public virtual long Contador { get; protected set; }

      /// <summary>
      /// Id da conta de boleto.
      /// </summary>
      public virtual ObjectId ContaReferencia { get; protected set; }

      #endregion
   }
}
