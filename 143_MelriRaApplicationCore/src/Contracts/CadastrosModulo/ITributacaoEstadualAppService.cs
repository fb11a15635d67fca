/*
 * Declares the contract for TributacaoEstadualDto, built only from the company-scoped generic
 * contracts plus one extra operation. Those contracts cover CRUD, add, active and inactive search,
 * update and reference lookups.
 */
using MelriRa.Application.Main.Dto.Cadastros.TributacoesEstadual;
using MelriRa.Infrastructure.Crosscutting.Interfaces;

namespace MelriRa.Application.Core.Contracts.CadastrosModulo
{
    public interface ITributacaoEstadualAppService :
        ICrudEmpresaAppService<TributacaoEstadualDto>,
        IAdicionarEmpresaAppService<TributacaoEstadualDto>,
        IPesquisaAtivosEmpresaAppService,
        IPesquisaInativosEmpresaAppService,
        IAtualizarEmpresaAppService<TributacaoEstadualDto>,
        IReferenciaEmpresaAppService<TributacaoEstadualDto>,
        IReferenciaAtualizarEmpresaAppService<TributacaoEstadualDto>
    {
        /// <summary>
        /// Synchronous and returns nothing, so callers get no result value; it takes the uf, a
        /// decimal percentage, the target reference and the acting user's IUsuarioIdentity.
        /// </summary>
        void AplicarPercentualSimplesNacional(string uf, decimal percentualSimplesNacional, string tributacaoEstadualReferencia, IUsuarioIdentity usuarioIdentity);
    }
}
