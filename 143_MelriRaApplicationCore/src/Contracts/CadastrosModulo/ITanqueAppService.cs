/*
 * Declares the tank service contract. It inherits company-bound CRUD, add, update and active and
 * inactive search for TanqueDto. It adds a LacreBombaDto lookup by pump number and the saving and
 * querying of volume adjustments, each taking the company id as a string.
 */
using System.Collections.Generic;
using MelriRa.Application.Main.Dto.Cadastros.PostosCombustiveis;

namespace MelriRa.Application.Core.Contracts.CadastrosModulo
{
    public interface ITanqueAppService : ICrudEmpresaAppService<TanqueDto>, IAdicionarEmpresaAppService<TanqueDto>, IPesquisaAtivosEmpresaAppService, IPesquisaInativosEmpresaAppService, IAtualizarEmpresaAppService<TanqueDto>
    {
        IEnumerable<LacreBombaDto> ObterLacresBomba(int numeroBomba, string idEmpresa);

        /// <summary>
        /// Saves a batch of adjustments in one call and records the user as a name string instead
        /// of an IUsuarioIdentity.
        /// </summary>
        void SalvarAjustesVolume(IEnumerable<AjusteVolumeDto> ajustesVolumes, string idEmpresa,string nomeUsuario);

        IEnumerable<AjusteVolumeTanqueDto> ObterUltimoAjusteVolume(string idEmpresa);
    }
}
