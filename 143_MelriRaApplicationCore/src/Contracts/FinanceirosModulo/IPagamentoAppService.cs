/*
 * Declares the PagamentoDto service on top of the search and reference interfaces. It declares its
 * own async Adicionar and Atualizar, each taking an IUsuarioIdentity, and adds Quitar,
 * QuitarComExtratoBancario, Estornar, Renegociar, totals, history by person or by segmentation
 * type, pending lookups and attachments.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using MelriRa.Application.Core.Contracts.CadastrosModulo;
using MelriRa.Application.Main.Dto;
using MelriRa.Application.Main.Dto.Financeiros.PagamentosRecebimentos;
using MelriRa.Infrastructure.Crosscutting.Interfaces;

namespace MelriRa.Application.Core.Contracts.FinanceirosModulo
{
	public interface IPagamentoAppService :
		IPesquisaAvancadaAppService,
		IReferenciaAppService<PagamentoDto>,
		IReferenciaAtualizarAppService<PagamentoDto>
	{
		Task<PaginaEntityDto> PesquisarAtivos(PesquisaDto pesquisa, IUsuarioIdentity usuarioIdentity);
		Task<PaginaEntityDto> PesquisarInativos(PesquisaDto pesquisa, IUsuarioIdentity usuarioIdentity);
		Task<PagamentoDto> Adicionar(PagamentoDto dto, IUsuarioIdentity usuarioIdentity);
		Task<PagamentoDto> Atualizar(PagamentoDto dto, IUsuarioIdentity usuarioIdentity);
		/// <summary>
		/// Quitar returns one QuitadoDto, while QuitarComExtratoBancario takes the same QuitacaoDto
		/// and returns a PagamentoDto sequence.
		/// </summary>
		QuitadoDto Quitar(QuitacaoDto quitacaoDto, IUsuarioIdentity usuarioIdentity);
		IEnumerable<PagamentoDto> QuitarComExtratoBancario(QuitacaoDto quitacaoDto, IUsuarioIdentity usuarioIdentity);
		Task<TotalDto> ObterTotais(PesquisaDto pesquisaDto, IUsuarioIdentity usuarioIdentity);
		void Estornar(PagamentoDto dto, IUsuarioIdentity usuarioIdentity);
		Task<IEnumerable<HistoricoParcelaDto>> ObterHistoricosParcelaPessoaPorPeriodo(string pessoaReferencia, DateTime dataInicial,
			DateTime dataFinal);
		Task<IEnumerable<HistoricoParcelaDto>> ObterHistoricosParcelaTipoSegmentacaoPorPeriodo(string tipoSegmentacaoReferencia,
			DateTime dataInicial, DateTime dataFinal);
		/// <summary>
		/// Because ids is params, callers can pass one id, several ids, or none at all. The result
		/// uses the shared PagamentoRecebimentoDto type, which SalvarAnexosLista also accepts.
		/// </summary>
		IEnumerable<PagamentoRecebimentoDto> ObterPorId(params string[] ids);
		QuitacaoDto ObterQuitacaoDto();
		Task<IEnumerable<AnexoPagamentoRecebimentoDto>> ObterImagens(string pagamentoReferencia);
		Task<IEnumerable<AnexoPagamentoRecebimentoDto>> ObterArquivos(string pagamentoReferencia);
		void SalvarAnexosLista(PagamentoRecebimentoDto dto);
		/// <summary>
		/// Keyed by pessoaReferencia only, with no IUsuarioIdentity, unlike the other queries in
		/// this contract.
		/// </summary>
		IEnumerable<PagamentoDto> ObterPendentes(string pessoaReferencia);
		void Renegociar(PagamentoDto dto, IUsuarioIdentity usuarioIdentity);
	}
}
