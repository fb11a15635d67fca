/*
 * Declares invalidation handling with active and inactive searches. It covers asynchronous add and
 * update of InutilizacaoDto, a synchronous Inutilizar by id, and signed XML production. A returned
 * XML can update the situation of either an invalidation record or a movement.
 */
using MelriRa.Application.Core.Contracts.CadastrosModulo;
using MelriRa.Application.Main.Dto.Auxiliares.Inutilizacoes;
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using System.Threading.Tasks;

namespace MelriRa.Application.Core.Contracts.AuxiliaresModulo
{
    public interface IInutilizacaoAppService: IPesquisaAtivosEmpresaAppService, IPesquisaInativosEmpresaAppService
    {
        Task<InutilizacaoDto> Adicionar(InutilizacaoDto dto, IUsuarioIdentity usuarioIdentity);
        Task<InutilizacaoDto> Atualizar(InutilizacaoDto dto, IUsuarioIdentity usuarioIdentity);
        InutilizacaoDto Inutilizar(string id, IUsuarioIdentity usuarioIdentity);
        string ObterXmlInutilizacaoAssinado(string inutilizacaoId, IUsuarioIdentity usuarioIdentity);
        Task<InutilizacaoDto> AtualizarSituacaoInutilizacao(string inutilizacaoId, string xmlInutilizacao, IUsuarioIdentity usuarioIdentity);
        /// <summary>
        /// Builds signed XML from a movement history DTO, whereas ObterXmlInutilizacaoAssinado
        /// starts from an existing invalidation id.
        /// </summary>
        string GerarXmlInutilizacaoAssinado(HistoricoDto historicoMovimentacaoDto, IUsuarioIdentity usuarioIdentity);
        /// <summary>
        /// Returns the movement base DTO rather than an InutilizacaoDto, since the situation is
        /// applied to a movement reference.
        /// </summary>
        Task<MovimentacaoBaseDto> AtualizarSituacaoInutilizacaoMovimentacao(string movimentacaoReferencia, string xmlInutilizacao, IUsuarioIdentity usuarioIdentity);
    }
}
