/*
 * Form for a synchronization DTO whose tabs are built late. The constructor only stores the DTO.
 * SetarService saves the service and then adds the main-data tab and the products tab, both
 * wrapping the same Dto, so a form that never receives a service has no tabs.
 */
using MelriRa.Application.Main.Dto.Auxiliares.SincronizacoesEcommerce;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Mvvm;

namespace Otus.Modulo.SincronizacoesEcommerce.ViewModels
{
    public class SincronizacaoEcommerceFormulario : FormularioEntity<SincronizacaoEcommerceDto>
    {
        private IWService _service;

        public void SetarService(IWService service)
        {
            _service = service;

            CriarAbas();
        }

        public SincronizacaoEcommerceFormulario(SincronizacaoEcommerceDto dto) : base(dto)
        {
        }

        private void CriarAbas()
        {
            AdicionarProjetarAbas(
                new SincronizacaoEcommerceAbaViewModel(new SincronizacaoEcommerceViewModel(Dto)),
                new SincronizacaoEcommerceProdutosAbaViewModel(new SincronizacaoEcommerceProdutosViewModel(Dto, _service))
            );
        }
    }
}
