/*
 * Assembles an ArquivoEfph export through one shared builder instance. Callers get it with
 * GetInstance, supply inputs and lookup delegates through the chained Com... methods, then call
 * Build. Build passes those inputs to a fixed sequence of record builders (10, 20 for entries, 20
 * for exits, 75, 78, 80, 83). It then returns the file object held in a static field since the
 * builder was constructed. Because the instance and the file are both static, values set by
 * earlier callers persist until Dispose clears them, after which GetInstance starts over with a
 * new file.
 */
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Abastecimentos;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.ArquivosContabilidade;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.LivrosMovimentacaoCombustivel;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.PostosCombustiveis;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesEstadual;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesFederal;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Entradas;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Entradas.CsTRCs;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.RegistrosPafEcf;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Saidas;
using MelriRa.Domain.Main.Services.AuxiliaresSer.ArquivosInventario;
using MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.PhSoftwares.Classes;
using MongoDB.Bson;
using System;
using System.Collections.Generic;
using System.Linq;

namespace MelriRa.Domain.Main.Services.AuxiliaresSer.ArquivosContabilidade.Efph.Builders
{
	public class ArquivoEfphBuilder
	{
		#region Campos

		/// <summary>
		/// Created by the constructor and returned unchanged by both Arquivo and Build. Dispose
		/// sets it to null, so an old builder returns null from both until GetInstance constructs a
		/// new one.
		/// </summary>
		private static ArquivoEfph _Arquivo;

		/// <summary>
		/// Cached builder handed out by GetInstance. It is null only before the first call and
		/// after Dispose.
		/// </summary>
		private static ArquivoEfphBuilder _Instance;

		#endregion Campos

		#region Construtores

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private ArquivoEfphBuilder()
		{
			// The constructor is private, so this runs only when GetInstance finds no cached
			// instance, and it replaces any earlier file object.
			_Arquivo = MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.PhSoftwares.Classes.ArquivoEfph.Criar();
		}

		#endregion Construtores

		#region Propriedades

		/// <summary>
		/// Must be set before Build. Build reads DataInicial and calls ObterEmpresa on it at the
		/// very first record, so a null value makes Build throw before any record is created.
		/// </summary>
		public virtual ParametrosArquivoContabilidade Parametros { get; protected set; }

		/// <summary>
		/// Mixed list of entry and exit movements. Build enumerates it three times, filtering by
		/// IMovimentacaoEntrada or IMovimentacaoSaida, so it must not be null, and a lazily
		/// evaluated sequence is re-run on each pass.
		/// </summary>
		public virtual IEnumerable<Movimentacao> Movimentacoes { get; protected set; }

		public virtual IEnumerable<MovimentacaoCtrc> MovimentacoesCrtc { get; protected set; }

		public virtual IEnumerable<RegistroPafEcf> RegistrosPafEcf { get; protected set; }

		/// <summary>
		/// Lookup delegates like this one are never invoked in this class. Build only forwards them
		/// to the record builders that accept them.
		/// </summary>
		public virtual Func<ObjectId, Movimentacao> ActionObterMovimentacaoPorId { get; protected set; }

		public virtual Func<ObjectId, ProdutoServico> ActionObterProdutoServicoPorId { get; protected set; }

		public virtual Inventario Inventario { get; protected set; }

		public virtual Func<ObjectId, TributacaoFederal> ActionObterTributacaoFederalPorId { get; protected set; }

		public virtual Func<ObjectId, TributacaoEstadual> ActionObterTributacaoEstadualPorId { get; protected set; }

		public virtual Func<IEnumerable<string>, IEnumerable<Pessoa>> ActionObterPessoasPorListaId { get; protected set; }

		public virtual Func<string, Pessoa> ActionObterPessoaPorId { get; protected set; }

		public virtual IEnumerable<Folha> FolhasLmc { get; protected set; }

		public virtual IEnumerable<Tanque> Tanques { get; protected set; }

		public virtual IEnumerable<DescontinuidadeEncerranteSubstituicaoPlaca> DescontinuidadesEncerranteSubstituicaoPlaca { get; protected set; }

		#endregion Propriedades

		#region Metodos

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public static ArquivoEfphBuilder GetInstance()
		{
			// Returns the cached builder when one exists, so its properties still hold whatever a
			// previous caller set until they are overwritten or Dispose runs.
			return _Instance ?? (_Instance = new ArquivoEfphBuilder());
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public virtual ArquivoEfph Arquivo()
		{
			// Gives access to the file without running Build. It is the same object Build later
			// returns.
			return _Arquivo;
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public virtual ArquivoEfphBuilder ComFolhasLcm(IEnumerable<Folha> folhas)
		{
			FolhasLmc = folhas;
			// Each Com... setter stores its argument as given, without checks, and returns this
			// for chaining. Calling one again replaces the earlier value.
			return this;
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public virtual ArquivoEfphBuilder ComTanques(IEnumerable<Tanque> tanques)
		{
			Tanques = tanques;
			return this;
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public virtual ArquivoEfphBuilder ComDescontinuidadesSubstituicaoPlaca(IEnumerable<DescontinuidadeEncerranteSubstituicaoPlaca> descontinudades)
		{
			DescontinuidadesEncerranteSubstituicaoPlaca = descontinudades;
			return this;
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public virtual ArquivoEfphBuilder ComParametros(ParametrosArquivoContabilidade parametros)
		{
			Parametros = parametros;
			return this;
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public virtual ArquivoEfphBuilder ComMovimentacoes(IEnumerable<Movimentacao> movimentacoes)
		{
			Movimentacoes = movimentacoes;
			return this;
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public virtual ArquivoEfphBuilder ComMovimentacoesCtrc(IEnumerable<MovimentacaoCtrc> movimentacoesCtrc)
		{
			MovimentacoesCrtc = movimentacoesCtrc;
			return this;
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public virtual ArquivoEfphBuilder ComRegistrosPafEcf(IEnumerable<RegistroPafEcf> registrosPafEcf)
		{
			RegistrosPafEcf = registrosPafEcf;
			return this;
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public virtual ArquivoEfphBuilder ComActionObterMovimentacaoPorId(Func<ObjectId, Movimentacao> action)
		{
			ActionObterMovimentacaoPorId = action;
			return this;
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public virtual ArquivoEfphBuilder ComActionObterProdutoServicoPorId(Func<ObjectId, ProdutoServico> action)
		{
			ActionObterProdutoServicoPorId = action;
			return this;
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public virtual ArquivoEfphBuilder ComInventario(Inventario inventario)
		{
			Inventario = inventario;
			return this;
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public virtual ArquivoEfphBuilder ComActionObterTributacaoFederalPorId(Func<ObjectId, TributacaoFederal> action)
		{
			ActionObterTributacaoFederalPorId = action;
			return this;
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public virtual ArquivoEfphBuilder ComActionObterTributacaoEstadualPorId(Func<ObjectId, TributacaoEstadual> action)
		{
			ActionObterTributacaoEstadualPorId = action;
			return this;
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public virtual ArquivoEfphBuilder ComActionObterPessoasPorListaId(Func<IEnumerable<string>, IEnumerable<Pessoa>> action)
		{
			ActionObterPessoasPorListaId = action;
			return this;
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public virtual ArquivoEfphBuilder ComActionObterPessoaPorId(Func<string, Pessoa> action)
		{
			ActionObterPessoaPorId = action;
			return this;
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public virtual ArquivoEfph Build()
		{
			// Records are produced in this fixed order. The header uses Parametros.DataInicial as
			// its reference date and the company returned by Parametros.ObterEmpresa().
			Registro10Builder.Criar()
				.ComDataReferencia(Parametros.DataInicial)
				.ComEmpresa(Parametros.ObterEmpresa())
				.CriarRegistro10();

			Registro20MovimentacaoEntradaBuilder.Criar()
				.ComMovimentacoes(Movimentacoes.Where(movimentacao => movimentacao is IMovimentacaoEntrada))
				.ComParametros(Parametros)
				.ComActionObterMovimentacaoPorId(ActionObterMovimentacaoPorId)
				.ComActionObterProdutoServicoPorId(ActionObterProdutoServicoPorId)
				.CriarRegistro20E();

			Registro20MovimentacaoSaidaBuilder.Criar()
				.ComMovimentacoes(Movimentacoes.Where(movimentacao => movimentacao is IMovimentacaoSaida))
				.ComParametros(Parametros)
				.ComRegistrosPafEcf(RegistrosPafEcf)
				.ComActionObterMovimentacaoPorId(ActionObterMovimentacaoPorId)
				.ComActionObterProdutoServicoPorId(ActionObterProdutoServicoPorId)
				.CriarRegistro20S();

			// Inventory records depend on Inventario, Parametros and the federal tax lookup only.
			Registro75Builder.Criar()
				.ComInventario(Inventario)
				.ComActionObterTributacaoFederalPorId(ActionObterTributacaoFederalPorId)
				.ComParametros(Parametros)
				.CriarRegistros75();

			Registro78Builder.Criar()
				.ComMovimentacoes(Movimentacoes.Where(movimentacao => movimentacao is IMovimentacaoSaida))
				.CriarRegistro78();

			// LMC sheets with their encerrante discontinuities feed record 80, and the tanks feed
			// record 83 next. Both are passed through even when unset.
			Registro80Builder.Criar()
				.ComFolhasLmc(FolhasLmc)
				.ComDescontinuidadesEncerranteSubstituicaoPlaca(DescontinuidadesEncerranteSubstituicaoPlaca)
				.CriarRegistros80();

			Registro83Builder.Criar()
				.ComTanques(Tanques)
				.CriarRegistros83();

			// None of the record builders above is handed _Arquivo here. The result is the static
			// file created by the constructor, returned as is.
			return _Arquivo;
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public virtual void Dispose()
		{
			// Clearing both fields makes the next GetInstance call create a new builder with a new
			// file and unset properties. A caller still holding the old builder gets null from
			// Arquivo and Build.
			_Arquivo = null;
			_Instance = null;
		}

		#endregion Metodos
	}
}
