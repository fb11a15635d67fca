/*
 * Binds a post configuration to one editable field for the IP or server name. ProjectedAsViewModel
 * copies the DTO's Ip into that field. AtualizarDto builds a new configuration from the field and
 * passes it to the client configuration.
 */
using MelriRa.Application.Main.Dto.Auxiliares.Configuracoes;
using MelriRa.Infrastructure.Crosscutting.Config;
using Otus.Infraestrutura.ViewModels;
using Otus.Modulo.Configuracoes.ViewModels.Tipos;
using System;

namespace Otus.Modulo.Configuracoes.ViewModels
{
    public class PostoViewModel : ViewModelDtoBase<ConfiguracaoPosto>
    {
        public PostoViewModel(ConfiguracaoPosto posto) : base(posto)
        {
            Ip = new IpViewModel(new TextoDto() { Titulo = "IP ou nome do servidor Posto" });
        }

        public IpViewModel Ip
        {
            get { return GetProperty(() => Ip); }
            set { SetProperty(() => Ip, value); }
        }

        public override void ProjectedAsViewModel()
        {
            if (this.Dto == null)
                return;

            Ip.Valor = this.Dto?.Ip;
        }

        /// <summary>
        /// Does nothing unless dto is a ConfiguracaoDto.
        /// </summary>
        public override void AtualizarDto<T>(ref T dto)
        {
            (dto as ConfiguracaoDto)?.ConfiguracaoClient.SetarPosto(RetornarPosto());
        }

        private ConfiguracaoPosto RetornarPosto()
        {
            // Blank or whitespace-only input gives null, so no configuration with an empty IP is
            // built.
            if (String.IsNullOrWhiteSpace(Ip.Valor))
                return null;

            return ConfiguracaoPosto.Criar().ComIp(Ip.Valor);
        }
    }
}
