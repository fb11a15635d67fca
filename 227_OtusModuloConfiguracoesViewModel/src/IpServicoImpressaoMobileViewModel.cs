/*
 * Holds the local IP on which this terminal receives mobile print requests. ProjectedAsViewModel
 * fills the IP from the stored ImpressaoMobile or, if it is empty, from the machine's first local
 * address. RetornarImpressaoRestaurante turns the field back into a configuration. AtualizarDto is
 * not overridden in this class.
 */
using System;
using System.Linq;
using MelriRa.Application.Main.Dto.Auxiliares.Configuracoes;
using MelriRa.Infrastructure.Crosscutting.Config;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using Otus.Infraestrutura.ViewModels;
using Otus.Modulo.Configuracoes.ViewModels.Tipos;

namespace Otus.Modulo.Configuracoes.ViewModels
{
    public class IpServicoImpressaoMobileViewModel : ViewModelDtoBase<ImpressaoMobile>
    {
        public IpServicoImpressaoMobileViewModel(ImpressaoMobile impressaoRestaurante)
            : base(impressaoRestaurante)
        {
            // Starts with no value; ProjectedAsViewModel sets it later.
            Ip = new IpViewModel(new TextoDto
                                 {
                                     Titulo = "Endereço de IP local deste terminal"
                                 });
        }

        /// <summary>
        /// Fixed explanatory text that warns the address must really belong to this computer.
        /// </summary>
        public string Observacao
        {
            get
            {
                return
                    "* Esta configuração é local. Para recepcionar pedidos de impressão é necessário que o Sistema esteja em execução e que o IP informado, seja de fato, o IP local deste computador.";
            }
        }

        public IpViewModel Ip
        {
            get { return GetProperty(() => Ip); }
            set { SetProperty(() => Ip, value); }
        }

        public override void ProjectedAsViewModel()
        {
            if (Dto == null) return;

            // A stored IP takes priority over detection.
            Ip.Valor = Dto?.Ip;
            if (string.IsNullOrEmpty(Ip.Valor))
            {
                try
                {
                    var ips = HelperIp.GetLocalIpsAddress();
                    // Takes the first detected address, or null if none are found.
                    Ip.Valor = ips.FirstOrDefault();
                }
                catch (Exception ex)
                {
                    // On failure the exception is shown and Ip stays empty.
                    HelperException.ShowLastException(ex);
                }
            }
        }


        /// <summary>
        /// Returns null for an empty or whitespace IP, so a blank field stores no mobile printing
        /// configuration.
        /// </summary>
        public ImpressaoMobile RetornarImpressaoRestaurante()
        {
            if (!string.IsNullOrWhiteSpace(Ip.Valor))
            {
                return ImpressaoMobile.Criar().ComIp(Ip.Valor);
            }

            return null;
        }
    }
}
