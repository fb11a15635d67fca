/*
 * Add and update sheets for an e-commerce synchronization. Both are built on the base sheets with
 * the same DTO, view model and ISincronizacaoEcommerceModuleService contract. Each overrides
 * CriarFormulario in the same order. The base creates Formulario first, and only then is Service
 * passed to SincronizacaoEcommerceFormulario, which is the step that builds that form's tabs. The
 * cast assumes the base produced that form type.
 */
using MelriRa.Application.Main.Dto.Auxiliares.SincronizacoesEcommerce;
using MelriRa.Distributed.Wcf.Main.Contracts.AuxiliaresModulo;
using MelriRa.Distributed.Wcf.Main.Contracts.DefinicaoEstruturaSistema;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using Otus.Infraestrutura.ViewModels;
using Otus.Infraestrutura.ViewModels.Filtros;

namespace Otus.Modulo.SincronizacoesEcommerce.ViewModels
{
    public class SincronizacaoEcommerceFichaAdicionarViewModel : FichaBaseAdicionar<SincronizacaoEcommerceDto,SincronizacaoEcommerceViewModel, ISincronizacaoEcommerceModuleService>
    {
        public SincronizacaoEcommerceFichaAdicionarViewModel(IWService service) : base(service)
        {
        }

        protected override void CriarFormulario()
        {
            base.CriarFormulario();

            ((SincronizacaoEcommerceFormulario) Formulario).SetarService(Service);
        }
    }

    public class SincronizacaoEcommerceFichaAtualizarViewModel : FichaBaseAtualizar<SincronizacaoEcommerceDto,
        SincronizacaoEcommerceViewModel, ISincronizacaoEcommerceModuleService>
    {
        public SincronizacaoEcommerceFichaAtualizarViewModel(IWService service) : base(service)
        {
        }

        protected override void CriarFormulario()
        {
            base.CriarFormulario();

            ((SincronizacaoEcommerceFormulario) Formulario).SetarService(Service);
        }
    }
}
