/*
 * Declares the fuel movement book contract. It records and reads the VolumeDto for a company and
 * date, generates FolhaDto pages from an initial volume, reads pages by date and product,
 * deactivates pages from a date, and checks for earlier or later pages. Updates and the active and
 * inactive searches come from the inherited company contracts.
 */
using MelriRa.Application.Core.Contracts.CadastrosModulo;
using MelriRa.Application.Main.Dto.Auxiliares.LivrosMovimentacaoCombustivel;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace MelriRa.Application.Core.Contracts.AuxiliaresModulo
{
    public interface ILivroMovimentacaoCombustivelAppService : IAtualizarEmpresaAppService<FolhaDto>, IPesquisaAtivosEmpresaAppService, IPesquisaInativosEmpresaAppService
    {
        Task Gravar(VolumeDto volumeInicialDto, string idEmpresa);
        Task<VolumeDto> Obter(string idEmpresa, DateTime data);
        Task<IEnumerable<FolhaDto>> GerarFolhas(VolumeDto volumeInicialDto, string idEmpresa);
        bool ExisteFolhaAnteriorComIntervaloMaiorQueUmDia(DateTime data, string idEmpresa);
        Task<IEnumerable<FolhaDto>> ObterFolhas(DateTime data, string produtoServicoEmpresaReferencia, string idEmpresa);
        /// <summary>
        /// The desativarPosteriores flag is passed alongside the date, so the caller chooses
        /// whether later pages are included in the deactivation.
        /// </summary>
        Task Desativar(DateTime data, bool desativarPosteriores, string idEmpresa);
        bool ExisteFolhaPosterior(DateTime data, string idEmpresa);
    }
}
