/*
 * Declares the CT-e counterpart of the recipient manifestation contract. It offers paged search,
 * document fetching, history appending, an NSU reset and a lookup by access key, with no situation
 * query or period report.
 */
using MelriRa.Application.Main.Dto;
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace MelriRa.Application.Core.Contracts.CadastrosModulo
{
    public interface IManifestacaoDestinatarioCteAppService : IPesquisaAvancadaAppService
    {
        Task<PaginaEntityDto> PesquisarManifestacoesDestinatarioCteAsync(PesquisaDto pesquisaDto, IUsuarioIdentity usuarioIdentity);

        Task<IEnumerable<ManifestacaoDestinatarioCteDto>> ConsultarDocumentos(IUsuarioIdentity usuarioIdentity);

        Task<ManifestacaoDestinatarioCteDto> AdicionarHistoricoAsync(HistoricoManifestacaoDestinatarioCteDto historico, IUsuarioIdentity usuarioIdentity);

        /// <summary>
        /// The reset keeps the NFe-based name even though it is declared on the CT-e contract.
        /// </summary>
        void ZerarNsuNfe(IUsuarioIdentity usuarioIdentity);

        /// <summary>
        /// Takes only the access key, without a caller identity.
        /// </summary>
        Task<ManifestacaoDestinatarioCteDto> VerificarCteJaCadastradoPorChaveAcesso(string chaveAcesso);
    }
}
