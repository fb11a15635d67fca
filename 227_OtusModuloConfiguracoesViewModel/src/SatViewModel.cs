/*
 * Edits the SAT connection settings, a server IP or name and a PDV number, held in a
 * ConfiguracaoSat and writes them into a ConfiguracaoDto's client settings. ProjectedAsViewModel
 * loads both fields from Dto. AtualizarDto sends the result of RetornarSat, which yields null when
 * no IP is entered.
 */
using System.Linq.Expressions;
using MelriRa.Application.Main.Dto.Auxiliares;
using MelriRa.Application.Main.Dto.Auxiliares.Configuracoes;
using MelriRa.Infrastructure.Crosscutting.Constants;
using MelriRa.Infrastructure.Crosscutting.Model.Sistemas;
using MelriRa.Infrastructure.Crosscutting.Config;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Enum.Sistemas;
using MelriRa.Infrastructure.Crosscutting.Helper;
using Otus.Infraestrutura.DevExpress.Validation;
using Otus.Infraestrutura.Models;
using Otus.Modulo.Configuracoes.ViewModels.Tipos;
using Otus.Infraestrutura.ViewModels;

namespace Otus.Modulo.Configuracoes.ViewModels
{
    public class SatViewModel : ViewModelDtoBase<ConfiguracaoSat>
    {
        public SatViewModel(ConfiguracaoSat sat)
            : base(sat)
        {
            Ip = new IpViewModel(new TextoDto { Titulo = "IP ou nome do servidor SAT" });
            NumeroPdv = new InteiroViewModel(new InteiroDto { Titulo = "Número PDV" }, "");
        }

        public IpViewModel Ip
        {
            get => GetProperty(() => Ip);
            set => SetProperty(() => Ip, value);
        }

        public InteiroViewModel NumeroPdv
        {
            get => GetProperty(() => NumeroPdv);
            set => SetProperty(() => NumeroPdv, value);
        }

        public override void ProjectedAsViewModel()
        {
            if (Dto.IsNull())
            {
                return;
            }

            Ip.Valor = Dto?.Ip;
            // A null PDV number from the configuration becomes the default value of the field's
            // type.
            NumeroPdv.Valor = Dto?.NumeroPdv ?? default;
        }

        public override void AtualizarDto<T>(ref T dto)
        {
            (dto as ConfiguracaoDto)?.ConfiguracaoClient.SetarSat(RetornarSat());
        }

        private ConfiguracaoSat RetornarSat()
        {
            // A null, empty or whitespace IP means no SAT is configured. The PDV number is then
            // discarded, so an IP of "  " with PDV 3 still gives null.
            if (string.IsNullOrWhiteSpace(Ip.Valor))
            {
                return null;
            }

            return ConfiguracaoSat.Criar()
                .ComIp(Ip.Valor)
                .ComNumeroPdv(NumeroPdv.Valor);
        }
    }
}
