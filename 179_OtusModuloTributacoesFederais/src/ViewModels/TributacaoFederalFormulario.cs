/*
 * Form for one federal tax record, built from a TributacaoFederalDto.
 */
namespace Otus.Modulo.TributacoesFederais.ViewModels
{
    using MelriRa.Application.Main.Dto.Cadastros.TributacoesFederal;
    using MelriRa.Infrastructure.Crosscutting.Mvvm;

    public class TributacaoFederalFormulario : FormularioEntity<TributacaoFederalDto>
    {
        #region [ Construtor ]

        public TributacaoFederalFormulario(TributacaoFederalDto dto) : base(dto)
        {
            // This uses the inherited Dto property rather than the parameter, so the tab's view
            // model wraps whatever the base constructor stored.
            AdicionarProjetarAbas(new TributacaoFederalAbaViewModel(new TributacaoFederalViewModel(Dto)));
        }

        #endregion
    }
}
