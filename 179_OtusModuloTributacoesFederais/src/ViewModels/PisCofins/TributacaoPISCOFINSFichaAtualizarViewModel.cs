/*
 * Form view model for updating an existing PIS/COFINS taxation. It ties the DTO, the main view
 * model and the module service contract to the shared update-form base, and passes the injected
 * service along.
 */
using MelriRa.Application.Main.Dto.Cadastros.TributacoesFederal.PsISCOFINS;
using MelriRa.Distributed.Wcf.Main.Contracts.CadastrosModulo;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using Otus.Infraestrutura.ViewModels;

namespace Otus.Modulo.TributacoesFederais.ViewModels.PisCofins
{
    public class TributacaoPISCOFINSFichaAtualizarViewModel : 
        FichaBaseAtualizar<TributacaoPisCofinsDto, TributacaoPISCOFINSViewModel, ITributacaoPISCOFINSModuleService>
    {
        public TributacaoPISCOFINSFichaAtualizarViewModel(IWService service)
            :base(service)
        {
        }
    }
}
