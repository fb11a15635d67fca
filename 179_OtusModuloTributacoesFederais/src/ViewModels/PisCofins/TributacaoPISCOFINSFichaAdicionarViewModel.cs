/*
 * Form view model for adding a PIS/COFINS taxation. It ties the DTO, the main view model and the
 * module service contract to the shared add-form base, and hands that base the injected service.
 */
using MelriRa.Application.Main.Dto.Cadastros.TributacoesFederal.PsISCOFINS;
using MelriRa.Distributed.Wcf.Main.Contracts.CadastrosModulo;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using Otus.Infraestrutura.ViewModels;

namespace Otus.Modulo.TributacoesFederais.ViewModels.PisCofins
{
    public class TributacaoPISCOFINSFichaAdicionarViewModel :
        FichaBaseAdicionar<TributacaoPisCofinsDto, TributacaoPISCOFINSViewModel, ITributacaoPISCOFINSModuleService>
    {
        public TributacaoPISCOFINSFichaAdicionarViewModel(IWService service)
            : base(service)
        {
        }
    }
}
