/*
 * Declares the RecebimentoDto service, mirroring IPagamentoAppService in its bases and in its add,
 * update, settlement, reversal, renegotiation, history, lookup and attachment members. Its
 * searches and ObterTotais take no IUsuarioIdentity. It also adds ObterSaldoDevedor,
 * QuitarParcelaBoletoComArquivoRetorno, overdue and pending parcel queries by due date, parcel
 * activation toggling and QuitarParcelasAvista.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using MelriRa.Application.Core.Contracts.CadastrosModulo;
using MelriRa.Application.Main.Dto;
using MelriRa.Application.Main.Dto.Financeiros.Boleto;
using MelriRa.Application.Main.Dto.Financeiros.PagamentosRecebimentos;
using MelriRa.Infrastructure.Crosscutting.Interfaces;

namespace MelriRa.Application.Core.Contracts.FinanceirosModulo
{
	public interface IRecebimentoAppService :
		IPesquisaAvancadaAppService,
		IReferenciaAppService<RecebimentoDto>, 
		IReferenciaAtualizarAppService<RecebimentoDto>
	{
		Task<PaginaEntityDto> PesquisarAtivos(PesquisaDto pesquisa);
		Task<PaginaEntityDto> PesquisarInativos(PesquisaDto pesquisa);
		Task<RecebimentoDto> Adicionar(RecebimentoDto dto, IUsuarioIdentity usuarioIdentity);
		Task<RecebimentoDto> Atualizar(RecebimentoDto dto, IUsuarioIdentity usuarioIdentity);
		Task<TotalDto> ObterTotais(PesquisaDto pesquisaDto);
		QuitadoDto Quitar(QuitacaoDto quitacaoDto, IUsuarioIdentity usuarioIdentity);
		/// <summary>
		/// Takes a pessoaId rather than the pessoaReferencia used by the other person lookups, and
		/// returns a single decimal.
		/// </summary>
		decimal ObterSaldoDevedor(string pessoaId);
		IEnumerable<RecebimentoDto> QuitarComExtratoBancario(QuitacaoDto quitacaoDto, IUsuarioIdentity usuarioIdentity);
		RecebimentoBoletoDto QuitarParcelaBoletoComArquivoRetorno(QuitacaoParcelaRecebimentoBoletoArquivoRetornoDto quitacaoDto, IUsuarioIdentity usuarioIdentity);
		void Estornar(RecebimentoDto dto, IUsuarioIdentity usuarioIdentity);
		void Renegociar(RecebimentoDto dto, IUsuarioIdentity usuarioIdentity);
		IEnumerable<RecebimentoDto> ObterPendentes(string pessoaReferencia);
		/// <summary>
		/// Looks up by a long referencia, whereas ObterPorId takes string ids.
		/// </summary>
		RecebimentoDto ObterPorReferencia(long referencia);

		Task<IEnumerable<HistoricoParcelaDto>> ObterHistoricosParcelaPessoaPorPeriodo(string pessoaReferencia, DateTime dataInicial,
			DateTime dataFinal);
		Task<IEnumerable<HistoricoParcelaDto>> ObterHistoricosParcelaTipoSegmentacaoPorPeriodo(string tipoSegmentacaoReferencia,
			DateTime dataInicial, DateTime dataFinal);
		IEnumerable<RecebimentoRenegociacaoDto> ObterParcelasAtrasadasPorVencimento(DateTime dataInicial,
			DateTime dataFinal);
		/// <summary>
		/// Returns a RecebimentoDto sequence, the same element type that InativarAtivarParcelas
		/// accepts. Both methods take a bool for the direction: inativando here and inativar there.
		/// </summary>
		IEnumerable<RecebimentoDto> ObterParcelasParaInativarAtivar(RecebimentoDto recebimentoDto, bool inativando);
		void InativarAtivarParcelas(IEnumerable<RecebimentoDto> parcelasInativarAtivar, bool inativar, IUsuarioIdentity usuarioIdentity);
		IEnumerable<RecebimentoRenegociacaoDto> ObterParcelasPendentesPorVencimento(DateTime dataInicial,
			DateTime dataFinal);

		IEnumerable<PagamentoRecebimentoDto> ObterPorId(params string[] ids);
		QuitacaoDto ObterQuitacaoDto();
		Task<IEnumerable<AnexoPagamentoRecebimentoDto>> ObterImagens(string recebimentoReferencia);
		Task<IEnumerable<AnexoPagamentoRecebimentoDto>> ObterArquivos(string recebimentoReferencia);
		void SalvarAnexosLista(PagamentoRecebimentoDto dto);

		/// <summary>
		/// Receives the parcels as plain string identifiers rather than DTOs.
		/// </summary>
		void QuitarParcelasAvista(IEnumerable<string> parcelas, IUsuarioIdentity usuarioIdentity);
	}
}
