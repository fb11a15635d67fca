/*
 * Builds a TributacaoIbsCbs through chained calls: each setter stores a value and returns the same
 * factory. Criar passes the collected description and UF entries to the constructor, together with
 * Ativo, Versao and Id from the base class. The setters may be called in any order before Criar.
 */
using System.Collections.Generic;
using MelriRa.Infrastructure.Crosscutting.Helper;
using System.Runtime.CompilerServices;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesReformaTributaria
{
	public class TributacaoIbsCbsFactory
		: FactoryEntityBase<TributacaoIbsCbsFactory>
	{
		private string _descricao;

		private readonly List<UFTributacaoReformaTributaria> _ufTributacoes = new List<UFTributacaoReformaTributaria>();

		[MethodImpl(MethodImplOptions.NoInlining)]
		public TributacaoIbsCbsFactory()
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual TributacaoIbsCbsFactory SetarDescricao(string descricao)
		{
			_descricao = descricao;
			return this;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual TributacaoIbsCbsFactory AdicionarUfTributacao(UFTributacaoReformaTributaria ufTributacao)
		{
			// A null entry is skipped silently and the list is left unchanged.
			if (HelperObject.IsNull(ufTributacao))
			{
				return this;
			}
			_ufTributacoes.Add(ufTributacao);
			return this;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual TributacaoIbsCbsFactory AdicionarUfTributacoes(IEnumerable<UFTributacaoReformaTributaria> ufTributacao)
		{
			if (HelperObject.IsNull(ufTributacao))
			{
				return this;
			}
			// Only a null collection is skipped; null or duplicate items inside it are added as
			// they are.
			_ufTributacoes.AddRange(ufTributacao);
			return this;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual TributacaoIbsCbs Criar()
		{
			// _descricao is still null here if SetarDescricao was never called.
			return new TributacaoIbsCbs(_descricao, _ufTributacoes, Ativo, Versao, Id);
		}
	}
}
