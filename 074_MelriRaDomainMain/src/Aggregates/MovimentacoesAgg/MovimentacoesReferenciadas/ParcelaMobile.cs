/*
 * Holds one ParcelaMobile's Valor, Vencimento, ContaReferencia and EspeciePagamentoCodigo as plain
 * data. ParcelaMobileFactory builds it through the four-argument constructor.
 */
using System;
using System.Runtime.CompilerServices;
using MongoDB.Bson;

namespace MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.MovimentacoesReferenciadas
{
    public class ParcelaMobile
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public ParcelaMobile(decimal valor, DateTime vencimento, ObjectId contaReferencia, int especiePagamentoCodigo)
        {
            // The four assignments copy the arguments as given, with no checks, so negative or
            // zero amounts, default dates and a default ObjectId are all kept.
            Valor = valor;
            Vencimento = vencimento;
            ContaReferencia = contaReferencia;
            EspeciePagamentoCodigo = especiePagamentoCodigo;
        }

        /// <summary>
        /// The setters are protected, so after construction these values can change only inside
        /// this type or a subclass.
        /// </summary>
        public virtual decimal Valor { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] protected set; }
        public virtual DateTime Vencimento { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] protected set; }
        public virtual ObjectId ContaReferencia { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] protected set; }
        public virtual int EspeciePagamentoCodigo { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] protected set; }

        /// <summary>
        /// Leaves every property at its type default: zero for both numbers, DateTime.MinValue for
        /// Vencimento and a default ObjectId.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public ParcelaMobile()
        {
            
        }
    }
}
