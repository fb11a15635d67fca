/*
 * Declares the Locacao service contract on top of the reference update contract. Creation, update,
 * DAV/OS generation and sequence numbering take an IUsuarioIdentity. Most queries and reports take
 * the company as a plain idEmpresa string together with date ranges and integer situation codes.
 * Report-style queries return LocacaoRelatorioDto from the crosscutting reports namespace, while
 * operational queries return LocacaoDto. Some members are asynchronous and others are synchronous,
 * so callers must await only the Task-returning ones.
 */
using MelriRa.Application.Main.Dto;
using MelriRa.Application.Main.Dto.Cadastros.Locacoes;
using MelriRa.Application.Main.Dto.Cadastros.Objetos;
using MelriRa.Application.Main.Dto.Cadastros.Pessoas;
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Infrastructure.Crosscutting.Dto.Relatorios;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace MelriRa.Application.Core.Contracts.CadastrosModulo
{
    public interface ILocacaoAppService : IReferenciaAtualizarAppService<LocacaoDto>
    {
        /// <summary>
        /// The parameter is named idEmpresa but typed IUsuarioIdentity, so callers pass the full
        /// identity object, not a company id string.
        /// </summary>
        Task<LocacaoDto> AdicionarLocacao(LocacaoDto locacao, IUsuarioIdentity idEmpresa);
        Task<LocacaoDto> AtualizarLocacao(LocacaoDto locacao, IUsuarioIdentity idEmpresa);
        /// <summary>
        /// The situation filter is a raw int rather than an enum, so callers must supply the
        /// numeric code the implementation expects.
        /// </summary>
        Task<IEnumerable<LocacaoDto>> ObterLocacoesAtivas(PesquisaDto pesquisa, int situacaoLocacao, string idEmpresa);
        /// <summary>
        /// Images and other files are fetched through separate members, ObterImagens and
        /// ObterArquivos, but both return AnexoLocacaoDto.
        /// </summary>
        Task<IEnumerable<AnexoLocacaoDto>> ObterImagens(string locacacaoReferencia);
        Task<IEnumerable<AnexoLocacaoDto>> ObterArquivos(string locacaoReferencia);
        IEnumerable<LocacaoRelatorioDto> ObterLocacoesPorObjeto(DateTime dataInicial, DateTime dataFinal, int situacao, string objetoReferencia, string idEmpresa);
        IEnumerable<LocacaoDto> ObterLocacoesEmAtividadePorObjeto(string objetoReferencia, string idEmpresa);
        Task<IEnumerable<LocacaoRelatorioDto>> ObterPrevisaoInicioLocacao(DateTime dataInicial, DateTime dataFinal, string idEmpresa);
        Task<IEnumerable<LocacaoRelatorioDto>> ObterPrevisaoDevolucaoLocacao(DateTime dataInicial, DateTime dataFinal, string idEmpresa);
        Task<IEnumerable<LocacaoRelatorioDto>> ObterLocacoesPorDataRelatorio(DateTime dataInicial, DateTime dataFinal, int situacaoLocacao, string pessoaRefencia, string idEmpresa);
        IEnumerable<LocacaoDto> ObterLocacoesFinalizadas(DateTime dataInicial, DateTime dataFinal, string idEmpresa);
        IEnumerable<LocacaoDto> ObterLocacoesPorPessoaData(DateTime dataInicial, DateTime dataFinal, string pessoaReferencia, int situacao, string idEmpresa);
        LocacaoDto ObterLocacaoReferencia(string locacaoReferencia, string idEmpresa);
        /// <summary>
        /// Receives the person, items and objects separately from the LocacaoDto. Callers therefore
        /// assemble these collections themselves before asking for the resulting MovimentacaoDto.
        /// </summary>
        Task<MovimentacaoDto> GerarDavOsLocacao(LocacaoDto locacaoDto, PessoaDto pessoa, IEnumerable<ItemDto> itens, IEnumerable<ObjetoDto> objetos, IUsuarioIdentity usuarioIdentity);
        /// <summary>
        /// Returns the sequence synchronously as an int, scoped by the caller's identity.
        /// </summary>
        int ObterSequenciaLocacao(IUsuarioIdentity usuarioIdentity);
    }
}
