/*
 * Declares the GestaoContratoDto service, whose add, update and reference members come from the
 * Empresa-scoped generic interfaces. On top of those it declares attachment queries, the contract
 * model as raw bytes, Cancelar, Renovar and GerouFaturaFiscal returning the resulting
 * GestaoContratoDto, paged and report queries, numbering and totals. Twelve of the sixteen members
 * declared here take an IUsuarioIdentity.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using MelriRa.Application.Core.Contracts.CadastrosModulo;
using MelriRa.Application.Main.Dto;
using MelriRa.Application.Main.Dto.Auxiliares.Configuracoes;
using MelriRa.Application.Main.Dto.Financeiros.GestaoContratos;
using MelriRa.Application.Main.Dto.Financeiros.PagamentosRecebimentos;
using MelriRa.Infrastructure.Crosscutting.Dto;
using MelriRa.Infrastructure.Crosscutting.Interfaces;

namespace MelriRa.Application.Core.Contracts.FinanceirosModulo
{
	public interface IGestaoContratoAppService :
		IPesquisaAvancadaAppService,
		IAdicionarEmpresaAppService<GestaoContratoDto>,
		IAtualizarEmpresaAppService<GestaoContratoDto>,
		IReferenciaEmpresaAppService<GestaoContratoDto>,
		IReferenciaAtualizarEmpresaAppService<GestaoContratoDto>
	{
		Task<IEnumerable<AnexoContratoDto>> ObterImagens(string contratoEmpresaReferencia);
		Task<IEnumerable<AnexoContratoDto>> ObterArquivos(string contratoEmpresaReferencia);
		Task<byte[]> ObterModeloContrato(string contratoReferencia);
		GestaoContratoDto GerouFaturaFiscal(RecebimentoDto parcelaCriada, string idContrato, IUsuarioIdentity usuarioIdentity);
		/// <summary>
		/// Cancelar and Renovar share one input type, GestaoContratoHistoricoDto, and both return a
		/// GestaoContratoDto.
		/// </summary>
		GestaoContratoDto Cancelar(GestaoContratoHistoricoDto contratoHistoricoDto, IUsuarioIdentity usuarioIdentity);
		GestaoContratoDto Renovar(GestaoContratoHistoricoDto contratoHistoricoDto, IUsuarioIdentity usuarioIdentity);
		/// <summary>
		/// These searches take an IUsuarioIdentity in addition to the PesquisaDto, and they return
		/// a PaginaEntityDto.
		/// </summary>
		Task<PaginaEntityDto> PesquisarAtivos(PesquisaDto pesquisa, IUsuarioIdentity usuarioIdentity);
		Task<PaginaEntityDto> PesquisarInativos(PesquisaDto pesquisa, IUsuarioIdentity usuarioIdentity);
		/// <summary>
		/// The report filters come in as CodigoDescricaoDto values plus a consolidado flag and the
		/// tipoContratoReferencia and tecnicoReferencia strings.
		/// </summary>
		IEnumerable<GestaoContratoRelatorioDto> ObterListaContratos(string pessoaReferencia, DateTime dataInicial, DateTime dataFinal,
			CodigoDescricaoDto tipoFaturamento, CodigoDescricaoDto tipoFiltroData, CodigoDescricaoDto situacao, IUsuarioIdentity usuarioIdentity,
			bool consolidado, string tipoContratoReferencia, string tecnicoReferencia);
		IEnumerable<ContratoValidoDto> ObterContratosValidos(bool isFaturaFiscal, IUsuarioIdentity usuarioIdentity);
		/// <summary>
		/// Filters by int day numbers from diaInicialVencimento to diaFinalVencimento, not by the
		/// DateTime range that ObterListaContratos uses.
		/// </summary>
		IEnumerable<GestaoContratoRelatorioDto> ObterListaContratosPorVencimento(int diaInicialVencimento, int diaFinalVencimento,
			CodigoDescricaoDto tipoFaturamento, CodigoDescricaoDto situacao, IUsuarioIdentity usuarioIdentity,
			bool consolidado, string tipoContratoReferencia);

		IEnumerable<GestaoContratoRelatorioDto> ObterListaContratosSintetico(CodigoDescricaoDto tipoFiltroData, DateTime dataInicial, DateTime dataFinal, CodigoDescricaoDto tipoFaturamento,
			CodigoDescricaoDto codigoDescricaoDto, CodigoDescricaoDto situacaoAtivosInativos, CodigoDescricaoDto situacao, IUsuarioIdentity usuarioIdentity, 
			bool consolidado, string tipoContratoReferencia);

		/// <summary>
		/// Returns an int, while ExisteContratoComNumero takes a long numeroContrato. A sequence
		/// from this call therefore always fits in that long, but not every long number fits in
		/// this int.
		/// </summary>
		int ObterSequenciaContrato(ConfiguracaoDto configuracao, IUsuarioIdentity usuarioIdentity);
		Task<TotalContratoDto> ObterTotais(PesquisaDto pesquisaDto, IUsuarioIdentity usuarioIdentity);
		GestaoContratoDto ObterContratoPorId(string contratoReferencia);
		bool ExisteContratoComNumero(long numeroContrato, string contratoReferencia, IUsuarioIdentity usuarioIdentity);
	}
}
