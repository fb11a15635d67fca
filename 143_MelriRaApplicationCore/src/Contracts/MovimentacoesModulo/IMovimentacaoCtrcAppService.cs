/*
 * Declares the contract for MovimentacaoCtrcDto services. It combines the advanced search, add,
 * update and reference interfaces for that DTO, then adds cancellation plus two paged searches,
 * one per state. Each added member takes an IUsuarioIdentity.
 */
using System.Threading.Tasks;
using MelriRa.Application.Core.Contracts.CadastrosModulo;
using MelriRa.Application.Main.Dto;
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Infrastructure.Crosscutting.Interfaces;

namespace MelriRa.Application.Core.Contracts.MovimentacoesModulo
{
    public interface IMovimentacaoCtrcAppService : IPesquisaAvancadaAppService, IAdicionarEmpresaAppService<MovimentacaoCtrcDto>,
        IAtualizarEmpresaAppService<MovimentacaoCtrcDto>, IReferenciaEmpresaAppService<MovimentacaoCtrcDto>, IReferenciaAtualizarEmpresaAppService<MovimentacaoCtrcDto>
    {
        /// <summary>
        /// The CTRC is chosen by its ctrcReferencia string, and the call returns a
        /// MovimentacaoCtrcDto.
        /// </summary>
        Task<MovimentacaoCtrcDto> Cancelar(string ctrcReferencia, IUsuarioIdentity usuarioIdentity);
        Task<PaginaEntityDto> PesquisarAtivos(PesquisaDto pesquisa, IUsuarioIdentity usuarioIdentity);
        Task<PaginaEntityDto> PesquisarInativos(PesquisaDto pesquisa, IUsuarioIdentity usuarioIdentity);
    }
}
