/*
 * Specializes FichaBaseAtualizar for PosologiaDto, PosologiaViewModel and IPosologiaModuleService;
 * its constructor only passes the IWService to the base.
 */
using MelriRa.Application.Main.Dto.Cadastros.Posologia;
using MelriRa.Distributed.Wcf.Main.Contracts.CadastrosModulo;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using Otus.Infraestrutura.ViewModels;

namespace Otus.Modulo.Animais.ViewModels.Posologia
{
    public class PosologiaFichaAtualizarViewModel : FichaBaseAtualizar<PosologiaDto, PosologiaViewModel, IPosologiaModuleService>
    {
        public PosologiaFichaAtualizarViewModel(IWService service)
            : base(service)
        {

        }
    }
}
