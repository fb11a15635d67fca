/*
 * Drives the add form for an inutilizacao record: when navigation supplies an Identificador, the
 * form is prefilled from it, otherwise the base class builds it; saving is left entirely to the
 * base class.
 */
using System.Threading.Tasks;
using MelriRa.Application.Main.Dto.Auxiliares.Inutilizacoes;
using MelriRa.Distributed.Wcf.Main.Contracts.AuxiliaresModulo;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using Otus.Infraestrutura.Interfaces;
using Prism.Regions;
using Otus.Infraestrutura.ViewModels;

namespace Otus.Modulo.Inutilizacoes.ViewModels
{
    public class InutilizacaoFichaAdicionarViewModel : FichaBaseAdicionar<InutilizacaoDto, InutilizacaoViewModel, IInutilizacaoModuleService>

    {
        private readonly INotificacao _notificacao;
        private readonly IInutilizacaoClientService _inutilizacaoClientService;

        public InutilizacaoFichaAdicionarViewModel(IWService service, INotificacao notificacao, IInutilizacaoClientService inutilizacaoClientService) : base(service)
		{
            _notificacao = notificacao;
            _inutilizacaoClientService = inutilizacaoClientService;
        }

        protected override void OnParametroInformado(object sender, NavigationParameters navigationParameters)
        {
            // An existing form is kept, so a repeated parameter notice does not replace the form
            // already in use.
            if (!HelperObject.IsNull(Formulario)) return;

            var parametroId = navigationParameters["Identificador"] as string;

            if (!string.IsNullOrEmpty(parametroId))
            {
                // Expects five pipe-separated fields (two bounding numbers, model, series and
                // year); the range lies strictly between the bounds, so "10|15|..." yields
                // NumeroInicial 11 and NumeroFinal 14.
                var ids = parametroId.Split('|');

                var inutilizacaoDto = new InutilizacaoDto {NumeroInicial = HelperString.ToInt(ids[0]) + 1, NumeroFinal = HelperString.ToInt(ids[1]) - 1, Modelo = HelperString.ToInt(ids[2]), Serie = ids[3], Ano = HelperString.ToInt(ids[4])};
                
                Formulario = new InutilizacaoViewModel(inutilizacaoDto).CriarFormulario();
                return;
            }

            // Without an Identificador, the base class handles the parameters.
            base.OnParametroInformado(sender, navigationParameters);
        }

        protected override async Task Gravar()
        {
            await base.Gravar();
        }
    }
}
