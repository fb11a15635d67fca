/*
 * Builds a TributacaoIs fluently: the setters store a description and UF tributação entries in
 * fields, each returning the factory for chaining, and Criar combines them with Ativo, Versao and
 * Id from the base factory.
 */
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesReformaTributaria
{
    public class TributacaoIsFactory : FactoryEntityBase<TributacaoIsFactory>
    {
        private string _descricao;
        /// <summary>
        /// Accumulates entries across calls; nothing here removes or deduplicates them, so adding
        /// the same entry twice keeps both.
        /// </summary>
        private readonly List<UFTributacaoReformaTributaria> _ufTributacoes;

        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        public TributacaoIsFactory()
        {
            _ufTributacoes = new List<UFTributacaoReformaTributaria>();
        }

        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        public virtual TributacaoIsFactory SetarDescricao(string descricao)
        {
            _descricao = descricao;
            return this;
        }

        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        public virtual TributacaoIsFactory AdicionarUfTributacao(UFTributacaoReformaTributaria ufTributacao)
        {
            // An argument for which IsNull is true is ignored, and the chain continues unchanged.
            if (ufTributacao.IsNull())
            {
                return this;
            }

            _ufTributacoes.Add(ufTributacao);
            return this;
        }

        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        public virtual TributacaoIsFactory AdicionarUfTributacoes(IEnumerable<UFTributacaoReformaTributaria> ufTributacao)
        {
            // Only the sequence itself is checked; its elements are appended as given, in order.
            if (ufTributacao.IsNull())
            {
                return this;
            }

            _ufTributacoes.AddRange(ufTributacao);
            return this;
        }

        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        public virtual TributacaoIs Criar()
        {
            // Can run before any setter, passing a null description and an empty list.
            return new TributacaoIs(_descricao, _ufTributacoes, Ativo, Versao, Id);
        }
    }
}
