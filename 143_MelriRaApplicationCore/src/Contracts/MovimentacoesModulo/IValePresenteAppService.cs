/*
 * Declares the application contract for vale-presente records. It joins the generic company-scoped
 * CRUD, add, update, reference and active/inactive search contracts. Its own members confirm a
 * vale, cancel it with a reason, and add a contra-vale.
 */
using MelriRa.Application.Core.Contracts.CadastrosModulo;
using MelriRa.Application.Main.Dto.Movimentacoes.ValesPresente;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using System.Threading.Tasks;

namespace MelriRa.Application.Core.Contracts.MovimentacoesModulo
{
    public interface IValePresenteAppService : ICrudEmpresaAppService<ValePresenteDto>,
                                               IAdicionarEmpresaAppService<ValePresenteDto>,
                                               IPesquisaAtivosEmpresaAppService,
                                               IPesquisaInativosEmpresaAppService,
                                               IAtualizarEmpresaAppService<ValePresenteDto>,
                                               IReferenciaEmpresaAppService<ValePresenteDto>,
                                               IReferenciaAtualizarEmpresaAppService<ValePresenteDto>
    {

        /// <summary>
        /// Takes the user as a plain name string, not an IUsuarioIdentity.
        /// </summary>
        Task<ValePresenteDto> Efetivar(string valePresenteId, string nomeUsuario);
        /// <summary>
        /// The reason comes first, before the vale id and the user name.
        /// </summary>
        Task<ValePresenteDto> Cancelar(string motivo, string valePresenteId, string nomeUsuario);
        /// <summary>
        /// Synchronous, and unlike Efetivar and Cancelar it takes an IUsuarioIdentity.
        /// </summary>
        ValePresenteDto AdicionarContraVale(ValePresenteDto vale, IUsuarioIdentity usuarioIdentity);
    }
}
