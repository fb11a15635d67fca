/*
 * Update-form view model that supplies the federal tax DTO, view model and service types to
 * FichaBaseAtualizar.
 */
namespace Otus.Modulo.TributacoesFederais.ViewModels
{
    using MelriRa.Application.Main.Dto.Cadastros.TributacoesFederal;
    using MelriRa.Distributed.Wcf.Main.Contracts.CadastrosModulo;
    using MelriRa.Infrastructure.Crosscutting.Interfaces;

    using Otus.Infraestrutura.ViewModels;

    public class TributacaoFederalFichaAtualizarViewModel : FichaBaseAtualizar<TributacaoFederalDto, TributacaoFederalViewModel, ITributacaoFederalModuleService>
    {
        #region [ Construtor ]
        
        /// <summary>
        /// No logic of its own: the injected IWService goes straight to the base class, which does
        /// all the work.
        /// </summary>
        public TributacaoFederalFichaAtualizarViewModel(IWService service) : base(service)
        {

        }
        
        #endregion
    }
}
