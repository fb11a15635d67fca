/*
 * Declares the server configuration contract. Salvar, Obter and IsPafNfce key their work by a
 * company id string, while AlterarTipoEmissao takes the DTO with an IUsuarioIdentity instead.
 */
using MelriRa.Application.Main.Dto.Auxiliares.BackupsRestaurados;
using MelriRa.Application.Main.Dto.Auxiliares.Configuracoes;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace MelriRa.Application.Core.Contracts.ConfiguracoesServidorModulo
{
    public interface IConfiguracaoServidorAppService
    {
        void Salvar(ConfiguracaoServidorDto dto, string idEmpresa);
        ConfiguracaoServidorDto Obter(string idEmpresa);
        /// <summary>
        /// Takes no arguments at all, unlike the other members.
        /// </summary>
        Task<IEnumerable<BackupRestauradoDto>> ObterBackupsRestaurados();
        Task<bool> IsPafNfce(string idEmpresa);
        void AlterarTipoEmissao(ConfiguracaoServidorDto configuracao, IUsuarioIdentity usuarioIdentity);
    }
}
