/*
 * A fluent builder for ParcelaMobile. Each Setar method stores one value in a private field and
 * returns the same factory, so calls can be chained in any order. Criar then builds an instance
 * from whatever the fields hold at that moment, and any value never set passes through at its type
 * default.
 */
using System;
using System.Runtime.CompilerServices;
using MongoDB.Bson;

namespace MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.MovimentacoesReferenciadas
{
    public class ParcelaMobileFactory
    {
        private decimal _valor;
        private DateTime _vencimento;
        private ObjectId _contaReferencia;
        private int _especiePagamentoCodigo;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual ParcelaMobileFactory SetarValor(decimal valor)
        {
            _valor = valor;
            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual ParcelaMobileFactory SetarVencimento(DateTime vencimento)
        {
            _vencimento = vencimento;
            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual ParcelaMobileFactory SetarContaReferencia(string contaReferencia)
        {
            // The TryParse result is ignored. A string it rejects, such as null or text that is
            // not 24 hex digits, leaves the default ObjectId in the field and overwrites any
            // earlier valid value. For example, a valid id followed by SetarContaReferencia("x")
            // ends with the default.
            ObjectId.TryParse(contaReferencia, out _contaReferencia);
            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual ParcelaMobileFactory SetarEspeciePagamentoCodigo(int especiePagamentoCodigo)
        {
            _especiePagamentoCodigo = especiePagamentoCodigo;
            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual ParcelaMobile Criar()
        {
            // Calling Criar again after further Setar calls yields a separate instance with the
            // updated values. Earlier instances keep their own copies.
            return new ParcelaMobile(_valor, _vencimento, _contaReferencia, _especiePagamentoCodigo);
        }
    }
}
