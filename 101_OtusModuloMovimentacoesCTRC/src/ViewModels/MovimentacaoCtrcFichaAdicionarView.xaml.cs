/*
 * Add form for a CTRC movement, built on the generic FichaBaseAdicionar. It only changes how
 * navigation parameters are read. A MovimentacaoCtrcDto passed under the "MovimentacaoCtrcDto" key
 * is wrapped in a new MovimentacaoCtrcViewModel before the base class handles the parameters.
 */
using System;
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Distributed.Wcf.Main.Contracts.EntradasModulo;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using Otus.Infraestrutura.ViewModels;
using Prism.Regions;

namespace Otus.Modulo.MovimentacoesCTRC.ViewModels
{
    public class MovimentacaoCtrcFichaAdicionarViewModel :
        FichaBaseAdicionar<MovimentacaoCtrcDto, MovimentacaoCtrcViewModel, IMovimentacaoCtrcModuleService>
    {
        public MovimentacaoCtrcFichaAdicionarViewModel(IWService service) : base(service)
        {
        }

        protected override void OnParametroInformado(object sender, NavigationParameters navigationParameters)
        {
            // The `as` cast gives null when the entry is not a MovimentacaoCtrcDto. In that case
            // nothing is added and the base class gets the parameters unchanged.
            var movimentacaoDto = navigationParameters["MovimentacaoCtrcDto"] as MovimentacaoCtrcDto;

            if (movimentacaoDto != null)
                navigationParameters.Add(typeof (MovimentacaoCtrcViewModel).Name,
                    Activator.CreateInstance(typeof (MovimentacaoCtrcViewModel), movimentacaoDto) as
                        MovimentacaoCtrcViewModel);

            base.OnParametroInformado(sender, navigationParameters);
        }
    }
}
