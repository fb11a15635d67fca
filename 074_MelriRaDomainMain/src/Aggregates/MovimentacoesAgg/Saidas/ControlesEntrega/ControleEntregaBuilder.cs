/*
 * Collects the values for a ControleEntrega through chained setters and builds the entity in one
 * call to Criar. Each Setar method only stores its argument in a private field and returns the
 * same builder, so calls can come in any order, and a later call for the same field overwrites the
 * earlier one. Criar reads all fields at that moment. Nothing is checked here, and a field never
 * set reaches the ControleEntrega constructor as its default value: null, zero or a default
 * ObjectId.
 */
#region

using System.Collections.Generic;
using System.Runtime.CompilerServices;
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.PessoasHistorico;
using MongoDB.Bson;

#endregion

namespace MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Saidas.ControlesEntrega
{
	public class ControleEntregaBuilder : FactoryEntityBase<ControleEntregaBuilder>
	{
		/// <summary>
		/// Builder state read only by Criar; each field is written by exactly one setter.
		/// </summary>
		private ObjectId _empresaReferencia;
		private PessoaHistorico _cliente;
		private int _numero;
		private IEnumerable<ControleEntregaItem> _itens;
		private string _nomeUsuario;
		private string _movimentacoesReferenciadas;
		private string _observacao;
		private string _referenciaMovimentacoesReferenciadas;
		private string _resumoFinanceiroMovimentacoesReferenciadas;

		public ControleEntregaBuilder()
		{
		}

		#region Setters e Getters

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual ControleEntregaBuilder SetarEmpresaReferencia(ObjectId empresaReferencia)
		{
			_empresaReferencia = empresaReferencia;
			return this;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual ControleEntregaBuilder SetarNumero(int numero)
		{
			_numero = numero;
			return this;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual ControleEntregaBuilder SetarCliente(PessoaHistorico cliente)
		{
			_cliente = cliente;
			return this;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual ControleEntregaBuilder SetarItens(IEnumerable<ControleEntregaItem> itens)
		{
			// The sequence is stored by reference, not copied, so changes the caller makes to that
			// collection before Criar runs are part of what Criar passes on.
			_itens = itens;
			return this;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual ControleEntregaBuilder SetarNomeUsuario(string nomeUsuario)
		{
			_nomeUsuario = nomeUsuario;
			return this;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual ControleEntregaBuilder SetarMovimentacoesReferenciadas(string movimentacoesReferenciadas)
		{
			_movimentacoesReferenciadas = movimentacoesReferenciadas;
			return this;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual ControleEntregaBuilder SetarReferenciaMovimentacoesReferenciadas(string referenciaMovimentacoesReferenciadas)
		{
			_referenciaMovimentacoesReferenciadas = referenciaMovimentacoesReferenciadas;
			return this;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual ControleEntregaBuilder SetarResumoFinanceiroMovimentacoesReferenciadas(string resumoFinanceiroMovimentacoesReferenciadas)
		{
			_resumoFinanceiroMovimentacoesReferenciadas = resumoFinanceiroMovimentacoesReferenciadas;
			return this;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual ControleEntregaBuilder SetarObservacao(string observacao)
		{
			_observacao = observacao;
			return this;
		}

		#endregion

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual ControleEntrega Criar()
		{
			// Arguments are positional and ordered differently from the fields (cliente, numero,
			// itens, then empresaReferencia), so a new field must be inserted at the matching
			// constructor position. Ativo, Versao and Id come from FactoryEntityBase rather than
			// from setters here. Calling Criar again builds another entity from the same values.
			return new ControleEntrega(_cliente, _numero, _itens, _empresaReferencia, _nomeUsuario, _movimentacoesReferenciadas, _observacao, _referenciaMovimentacoesReferenciadas, _resumoFinanceiroMovimentacoesReferenciadas, Ativo, Versao, Id);
		}
	}
}
