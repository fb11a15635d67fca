/*
 * Declares the generic electronic invoice contract. It composes the movement contract, which
 * already includes add, update and efetivar, with those same contracts repeated and the
 * list-efetivar contract.
 */
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using System.Threading.Tasks;

namespace MelriRa.Application.Core.Contracts.CadastrosModulo
{
    public interface INotaFiscalEletronicaAppService<TDto> :
        IMovimentacaoAppService<TDto>, IAdicionarMovimentacaoEmpresaAppService<TDto>,
        IAtualizarMovimentacaoEmpresaAppService<TDto>, IEfetivarMovimentacaoEmpresaAppService<TDto>,
        IEfetivarListaMovimentacoesEmpresaAppService<TDto>
    {
        /// <summary>
        /// Accepts the base DTO type but returns a full MovimentacaoDto for the queried situation.
        /// </summary>
        Task<MovimentacaoDto> ConsultarSituacao(MovimentacaoBaseDto dto, IUsuarioIdentity usuarioIdentity);

        /// <summary>
        /// Returns nothing; any regenerated XML is reachable only through state the implementation
        /// updates.
        /// </summary>
        void RecriarXml(MovimentacaoBaseDto dto, IUsuarioIdentity usuarioIdentity);
    }
}
