/*
 * Declares the boleto service contract, which inherits no generic contracts and defines its own
 * search, activation, lookup, advance and listing members. Every member takes an IUsuarioIdentity
 * except the id-based and document-based quit lookups. Results mix paged PaginaEntityDto, single
 * BoletoDto and plain or Task-wrapped sequences.
 */
using MelriRa.Application.Main.Dto;
using MelriRa.Application.Main.Dto.Cadastros.Pessoas;
using MelriRa.Application.Main.Dto.Financeiros.Boleto;
using MelriRa.Application.Main.Dto.Financeiros.CentrosCusto;
using MelriRa.Application.Main.Dto.Financeiros.PlanosConta;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace MelriRa.Application.Core.Contracts.FinanceirosModulo
{
    public interface IBoletoAppService
    {
        /// <summary>
        /// pagina and tamanho are short with defaults of 1 and 30, so a call that omits them asks
        /// for page 1 of size 30; PesquisarAtivos has the same filters and defaults.
        /// </summary>
        Task<PaginaEntityDto> PesquisarInativos(string contaReferencia, SituacaoBoleto situacao, SituacaoAntecipacaoBoleto situacaoAntecipacaoBoleto, IUsuarioIdentity usuarioIdentity, string informacao, short pagina = 1, short tamanho = 30);
        Task<PaginaEntityDto> PesquisarAtivos(string contaReferencia, SituacaoBoleto situacao, SituacaoAntecipacaoBoleto situacaoAntecipacaoBoleto, IUsuarioIdentity usuarioIdentity, string informacao, short pagina = 1, short tamanho = 30);
        Task<BoletoDto> Ativar(BoletoDto dto, IUsuarioIdentity usuarioIdentity);
        Task<BoletoDto> Desativar(BoletoDto dto, IUsuarioIdentity usuarioIdentity);
        void AtualizarBoletosProcessados(IEnumerable<BoletoDto> dtos, IUsuarioIdentity usuarioIdentity);
        /// <summary>
        /// Finds the boleto by identificacaoTitulo and account reference, while the next two
        /// members search by id alone or by documento plus nossoNumero, without an identity.
        /// </summary>
        Task<BoletoDto> ObterBoletoParaQuitar(string identificacaoTitulo, string contaReferencia, IUsuarioIdentity usuarioIdentity);
        Task<BoletoDto> ObterBoletoPorIdParaQuitar(string id);
        Task<BoletoDto> ObterBoletoPorDocumentoParaQuitar(string documento, string nossoNumero);
        IEnumerable<BoletoDto> ObterListaBoletos(DateTime dataInicial, DateTime dataFinal, string contaReferencia, SituacaoBoleto situacao, SituacaoAntecipacaoBoleto situacaoAntecipacaoBoleto, IUsuarioIdentity usuarioIdentity);
        /// <summary>
        /// Takes a bool named gerarContasAPagar alongside a PessoaDto, PlanoContaDto and
        /// CentroCustoDto; it is synchronous and returns the BoletoDto.
        /// </summary>
        BoletoDto Antecipar(BoletoDto dto, bool gerarContasAPagar, PessoaDto pessoaBanco, PlanoContaDto planoConta, CentroCustoDto centroCusto, IUsuarioIdentity usuarioIdentity);
        BoletoDto RemoverAntecipacao(BoletoDto dto, IUsuarioIdentity usuarioIdentity);
        /// <summary>
        /// Synchronous and returns BoletoDto items, whereas ObterBoletosImprovavelRemessa is
        /// Task-based and returns BoletoVisualizacaoDto items for the same PesquisaDto input.
        /// </summary>
        IEnumerable<BoletoDto> ObterBoletosPossivelRemessa(PesquisaDto pesquisaDto, IUsuarioIdentity usuarioIdentity);
        Task<IEnumerable<BoletoVisualizacaoDto>> ObterBoletosImprovavelRemessa(PesquisaDto pesquisaDto, IUsuarioIdentity usuarioIdentity);
    }
}
