/*
 * Binds the WhatsApp server address or host name to an IP field and writes it back into the client
 * configuration. ProjectedAsViewModel copies the stored address into the field. AtualizarDto
 * stores a configuration built from it when the target is a ConfiguracaoDto.
 */
using System.Linq.Expressions;
using MelriRa.Infrastructure.Crosscutting.Config;
using Otus.Infraestrutura.ViewModels;
using Otus.Modulo.Configuracoes.ViewModels.Tipos;

namespace Otus.Modulo.Configuracoes.ViewModels
{
    public class WhatsAppViewModel : ViewModelDtoBase<ConfiguracaoWhatsApp>
    {
        public IpViewModel Ip
        {
            get { return GetProperty(() => Ip); }
            set { SetProperty(() => Ip, value); }
        }

        public WhatsAppViewModel(ConfiguracaoWhatsApp whatsApp) : base(whatsApp)
        {
            Ip = new IpViewModel(new MelriRa.Application.Main.Dto.Auxiliares.Configuracoes.TextoDto { Titulo = "IP ou nome do servidor WhatsApp (WD Connect)" });
        }

        public override void ProjectedAsViewModel()
        {
            if (Dto == null)
                return;

            Ip.Valor = Dto?.Ip;
        }

        public override void AtualizarDto<T>(ref T dto)
        {
            (dto as MelriRa.Application.Main.Dto.Auxiliares.Configuracoes.ConfiguracaoDto)?.ConfiguracaoClient.SetarWhatsApp(RetornarWhatsApp());
        }

        private ConfiguracaoWhatsApp RetornarWhatsApp()
        {
            // A null, empty or whitespace-only field, such as three spaces, means unset and yields
            // null instead of a configuration.
            if (string.IsNullOrWhiteSpace(Ip.Valor))
                return null;

            return ConfiguracaoWhatsApp.Criar().ComIp(Ip.Valor);
        }
    }
}
