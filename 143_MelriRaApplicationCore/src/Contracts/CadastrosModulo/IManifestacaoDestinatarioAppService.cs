/*
 * Declares the contract for recipient manifestation records of NF-e documents. Through it, callers
 * page through records, fetch documents for the caller's identity and append history entries. They
 * can also query a single document's situation by access key, reset the stored NSU, look a note up
 * by key and build a period report. Paging comes from the inherited advanced-search contract plus
 * a dedicated asynchronous search.
 */
using MelriRa.Application.Main.Dto;
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Infrastructure.Crosscutting.Dto.Relatorios;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace MelriRa.Application.Core.Contracts.CadastrosModulo
{
    public interface IManifestacaoDestinatarioAppService : IPesquisaAvancadaAppService
    {
        Task<PaginaEntityDto> PesquisarManifestacoesDestinatarioAsync(PesquisaDto pesquisaDto, IUsuarioIdentity usuarioIdentity);

        Task<IEnumerable<ManifestacaoDestinatarioDto>> ConsultarDocumentos(IUsuarioIdentity usuarioIdentity);

        Task<ManifestacaoDestinatarioDto> AdicionarHistoricoAsync(HistoricoManifestacaoDestinatarioDto historico, IUsuarioIdentity usuarioIdentity);

        /// <summary>
        /// Besides the record id and access key, this takes an IBGE code and a CNPJ as separate
        /// arguments rather than reading them from the identity.
        /// </summary>
        Task<ManifestacaoDestinatarioDto> ConsultarSituacao(string id, string chaveAcesso, int codigoIbge, string cnpj, IUsuarioIdentity usuarioIdentity);

        void ZerarNsuNfe(IUsuarioIdentity usuarioIdentity);

        /// <summary>
        /// Takes only the access key, with no IUsuarioIdentity, so any company scoping must come
        /// from the implementation itself.
        /// </summary>
        Task<ManifestacaoDestinatarioDto> VerificarNotaJaCadastradaPorChaveAcesso(string chaveAcesso);

        /// <summary>
        /// The consolidado flag selects between report variants; the call is synchronous, unlike
        /// most other members here.
        /// </summary>
        IEnumerable<ManifestacaoDestinatarioRelatorioDto> ObterManifestacoesDestinatarioPorPeriodo(DateTime dataInicial, DateTime dataFinal, bool consolidado, IUsuarioIdentity usuarioIdentity);
    }
}
