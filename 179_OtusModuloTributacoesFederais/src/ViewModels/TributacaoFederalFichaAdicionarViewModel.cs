/*
 * Add-form view model that supplies the federal tax DTO, view model and service types to
 * FichaBaseAdicionar.
 */
namespace Otus.Modulo.TributacoesFederais.ViewModels
{
    using MelriRa.Application.Main.Dto.Cadastros.TributacoesFederal;
    using MelriRa.Distributed.Wcf.Main.Contracts.CadastrosModulo;
    using MelriRa.Infrastructure.Crosscutting.Interfaces;

    using Otus.Infraestrutura.ViewModels;

    public class TributacaoFederalFichaAdicionarViewModel : FichaBaseAdicionar<TributacaoFederalDto, TributacaoFederalViewModel, ITributacaoFederalModuleService>
    {
        /// <summary>
        /// All behaviour comes from the base class, which receives the injected IWService.
        /// </summary>
        public TributacaoFederalFichaAdicionarViewModel(IWService service) : base(service)
        {

        }
    }
}
