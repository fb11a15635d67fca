/*
 * Exposes purchase-side movement reports over WCF, each method wrapping a synchronous
 * application-service query in a task from Task.Factory.StartNew. Most methods append the caller's
 * IUsuarioIdentity as the last argument. ObterEntradasSubstituicaoTributariaPorProduto instead
 * passes only the company id, as the first argument. Nine methods carry a Permissao attribute with
 * SecurityAction.Demand and specific Modulo and Direito values, and the last four carry none.
 */
using MelriRa.Application.Core.Contracts.AuxiliaresModulo;
using MelriRa.Application.Main.Dto.Auxiliares.ArquivosFiscais;
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Application.Main.Dto.Movimentacoes.Relatorios;
using MelriRa.Distributed.Wcf.Core.Attributes;
using MelriRa.Distributed.Wcf.Core.ErrorHandlers;
using MelriRa.Distributed.Wcf.Main.Contracts.AuxiliaresModulo;
using MelriRa.Infrastructure.Crosscutting.Dto;
using MelriRa.Infrastructure.Crosscutting.Dto.Relatorios;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using System;
using System.Collections.Generic;
using System.Security.Permissions;
using System.ServiceModel;
using System.Threading.Tasks;

namespace MelriRa.Distributed.Wcf.Main.Services.AuxiliaresModulo
{
	/// <summary>
	/// PerCall instances mean the fields captured in each StartNew lambda belong to one request
	/// only.
	/// </summary>
	[ServiceBehavior(
		InstanceContextMode = InstanceContextMode.PerCall,
		ConcurrencyMode = ConcurrencyMode.Multiple),
	ApplicationErrorHandler,
	Protected]
	public class MovimentacaoEntradaRelatorioModuleService : IMovimentacaoEntradaRelatorioModuleService
	{
		private readonly IMovimentacaoEntradaRelatorioAppService _movimentacaoEntradaRelatorioAppService;
		private readonly IUsuarioIdentity _usuarioIdentity;

		public MovimentacaoEntradaRelatorioModuleService(IUsuarioIdentity usuarioIdentity,
			IMovimentacaoEntradaRelatorioAppService movimentacaoEntradaRelatorioAppService)
		{
			_usuarioIdentity = usuarioIdentity;
			_movimentacaoEntradaRelatorioAppService = movimentacaoEntradaRelatorioAppService;
		}

		/// <summary>
		/// Modulo differs between reports (60, 52, 41) while Direito stays 36; changing either
		/// value changes which permission is demanded.
		/// </summary>
		[Permissao(SecurityAction.Demand, Modulo = 60, Direito = 36)]
		public Task<IEnumerable<ManifestacaoDestinatarioDto>> ObterManifestacoesDestinatario(DateTime dataInicial, DateTime dataFinal)
		{
			// The lambda captures the parameters and the identity field, so the query runs on the
			// task and its exceptions are carried by the returned task rather than thrown here.
			return Task.Factory.StartNew(() => _movimentacaoEntradaRelatorioAppService.ObterManifestacoesDestinatario(dataInicial, dataFinal, _usuarioIdentity));
		}

		[Permissao(SecurityAction.Demand, Modulo = 52, Direito = 36)]
		public Task<IEnumerable<MovimentacaoCtrcDto>> ObterMovimentacoesCtrc(string pessoaReferencia, DateTime dataInicial, DateTime dataFinal)
		{
			return Task.Factory.StartNew(() => _movimentacaoEntradaRelatorioAppService.ObterMovimentacoesCtrc(pessoaReferencia, dataInicial, dataFinal, _usuarioIdentity));
		}

		/// <summary>
		/// This report and every one down to ObterEntradasSubstituicaoTributariaPorProduto share
		/// the same Modulo 41, Direito 36 demand.
		/// </summary>
		[Permissao(SecurityAction.Demand, Modulo = 41, Direito = 36)]
		public Task<IEnumerable<MovimentacaoPorPessoaDto>> ComprasPorFornecedor(DateTime dataInicial, DateTime dataFinal, int codigoTipoFiltro, bool consolidado)
		{
			return Task.Factory.StartNew(() => _movimentacaoEntradaRelatorioAppService.ComprasPorFornecedor(dataInicial, dataFinal, codigoTipoFiltro, consolidado, _usuarioIdentity));
		}

		/// <summary>
		/// codigoTipoItem, codigoTipoFiltroData and the reference strings pass through without
		/// checks here, so their valid values are set by the application service.
		/// </summary>
		[Permissao(SecurityAction.Demand, Modulo = 41, Direito = 36)]
		public Task<IEnumerable<ItemMovimentadoDto>> ObterItensComprados(DateTime dataInicial, DateTime dataFinal, string pessoaReferencia, int codigoTipoItem, bool consolidado, int codigoTipoFiltroData, string produtoServicoReferencia)
		{
			return Task.Factory.StartNew(() => _movimentacaoEntradaRelatorioAppService.ObterItensComprados(dataInicial, dataFinal, pessoaReferencia, codigoTipoItem, consolidado, codigoTipoFiltroData, produtoServicoReferencia, _usuarioIdentity));
		}

		[Permissao(SecurityAction.Demand, Modulo = 41, Direito = 36)]
		public Task<IEnumerable<ItemMovimentadoDto>> ObterItensCompradosPorMarca(DateTime dataInicial, DateTime dataFinal, string pessoaReferencia, bool consolidado, int codigoTipoFiltroData, string marcaReferencia)
		{
			return Task.Factory.StartNew(() => _movimentacaoEntradaRelatorioAppService.ObterItensCompradosPorMarca(dataInicial, dataFinal, pessoaReferencia, consolidado, codigoTipoFiltroData, marcaReferencia, _usuarioIdentity));
		}

		[Permissao(SecurityAction.Demand, Modulo = 41, Direito = 36)]
		public Task<IEnumerable<ItemMovimentadoDto>> ObterItensCompradosPorLinha(DateTime dataInicial, DateTime dataFinal, string pessoaReferencia, bool consolidado, int codigoTipoFiltroData, string linhaReferencia)
		{
			return Task.Factory.StartNew(() => _movimentacaoEntradaRelatorioAppService.ObterItensCompradosPorLinha(dataInicial, dataFinal, pessoaReferencia, consolidado, codigoTipoFiltroData, linhaReferencia, _usuarioIdentity));
		}

		[Permissao(SecurityAction.Demand, Modulo = 41, Direito = 36)]
		public Task<IEnumerable<MedicamentoControladoMovimentadoDto>> MedicamentosControladosComprados(DateTime dataInicial, DateTime dataFinal, CodigoDescricaoDto classeTerapeuticaDto, bool consolidado, int codigoFiltroData)
		{
			return Task.Factory.StartNew(() => _movimentacaoEntradaRelatorioAppService.MedicamentosControladosComprados(dataInicial, dataFinal, classeTerapeuticaDto, consolidado, codigoFiltroData, _usuarioIdentity));
		}

		[Permissao(SecurityAction.Demand, Modulo = 41, Direito = 36)]
		public Task<FornecedorProdutosComercializadosDto> ProdutosComercializadosPorFornecedor(DateTime dataInicial, DateTime dataFinal, string fornecedorReferencia, CodigoDescricaoDto ordenacao, bool consolidado)
		{
			return Task.Factory.StartNew(() => _movimentacaoEntradaRelatorioAppService.ProdutosComercializadosPorFornecedor(dataInicial, dataFinal, fornecedorReferencia, ordenacao, consolidado, _usuarioIdentity));
		}

		/// <summary>
		/// Unlike the others, this method is async and awaits the task. The application service
		/// receives IdEmpresa as its first argument instead of the identity object, so only the
		/// company id reaches this query.
		/// </summary>
		[Permissao(SecurityAction.Demand, Modulo = 41, Direito = 36)]
		public async Task<IEnumerable<EntradaSubstituicaoTributariaPorProdutoDto>> ObterEntradasSubstituicaoTributariaPorProduto(DateTime dataInicial, DateTime dataFinal, bool mostrarDetalhes)
		{
			return await Task.Factory.StartNew(() => _movimentacaoEntradaRelatorioAppService.ObterEntradasSubstituicaoTributariaPorProduto(
				_usuarioIdentity.IdEmpresa,
				dataInicial,
				dataFinal,
				mostrarDetalhes));
		}

		/// <summary>
		/// No Permissao attribute here or on the three methods below, unlike the reports above.
		/// </summary>
		public Task<DocumentosAuxiliaresPorPeriodoDto> PedidosCompraPendentePorVencimento(DateTime dataInicial, DateTime dataFinal)
		{
			return Task.Factory.StartNew(() => _movimentacaoEntradaRelatorioAppService.PedidosCompraPendentePorVencimento(dataInicial, dataFinal, _usuarioIdentity));
		}

		/// <summary>
		/// The ncms sequence is handed over as received; if it is lazily evaluated, it is
		/// enumerated on the task after this method has returned.
		/// </summary>
		public Task<IEnumerable<DevolucaoIcmsStSimplesNacionalItemDto>> ProdutosCompradosPorNcms(DateTime dataInicial, DateTime dataFinal, IEnumerable<string> ncms)
		{
			return Task.Factory.StartNew(() => _movimentacaoEntradaRelatorioAppService.ProdutosCompradosPorNcms(dataInicial, dataFinal, ncms, _usuarioIdentity));
		}

		public Task<IEnumerable<ItemMovimentadoDto>> ObterItensCompradosComDadosPessoa(DateTime dataInicial, DateTime dataFinal, TipoProdutoServico tipo,
			bool consolidado, int naturezaOperacao, string pessoaReferencia, string produtoServicoReferencia)
		{
			return Task.Factory.StartNew(() => _movimentacaoEntradaRelatorioAppService.ObterItensCompradosComDadosPessoa(dataInicial, dataFinal, tipo, consolidado, naturezaOperacao, pessoaReferencia, produtoServicoReferencia, _usuarioIdentity));
		}

		/// <summary>
		/// Parameters are forwarded in declaration order with the identity appended. Several of
		/// them are int or string and would still compile if swapped, so a new filter must keep
		/// this signature and the application-service call in the same order.
		/// </summary>
		public Task<IEnumerable<ItemMovimentadoDto>> ObterItensCompradosPorPessoa(DateTime dataInicial, DateTime dataFinal, TipoProdutoServico tipo, bool consolidado,
            string pessoaReferencia, int origemMovimentacao, string produtoServicoReferencia, CodigoDescricaoDto situacaoMovimentacao, int naturezaOperacao)
		{
			return Task.Factory.StartNew(() => _movimentacaoEntradaRelatorioAppService.ObterItensCompradosPorPessoa(dataInicial, dataFinal, tipo, consolidado, pessoaReferencia, origemMovimentacao, produtoServicoReferencia, situacaoMovimentacao, naturezaOperacao, _usuarioIdentity));
		}
    }
}
