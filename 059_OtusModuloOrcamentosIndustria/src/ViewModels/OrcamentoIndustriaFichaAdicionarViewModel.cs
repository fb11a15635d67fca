/*
 * Add-mode form for an industrial budget, built on the shared add base with the budget module
 * service.
 */
using MelriRa.Application.Main.Dto.Industrias.Orcamentos;
using MelriRa.Distributed.Wcf.Main.Contracts.IndustriasModulo;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using Otus.Infraestrutura.ViewModels;

namespace Otus.Modulo.OrcamentosIndustria.ViewModels
{
    public class OrcamentoIndustriaFichaAdicionarViewModel : FichaBaseAdicionar<OrcamentoIndustriaDto, OrcamentoIndustriaViewModel, IOrcamentoIndustriaModuleService>
    {
        public OrcamentoIndustriaFichaAdicionarViewModel(IWService service) : base(service)
        {
        }
        
        protected override void CriarFormulario()
        {
            // After the base builds the form, the service is passed to it so it can load the cost
            // simulator and reach the items.
            base.CriarFormulario();
            ((OrcamentoIndustriaFormulario) Formulario).SetarService(Service);
        }
    }
}
