/*
 * Form for one adjustment record: the base keeps the DTO, and the constructor then builds the
 * form's single tab.
 */
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using MelriRa.Application.Main.Dto.Cadastros.AjustesEInformacoesValoresProvenientesDocumentoFiscal;

namespace Otus.Modulo.ProdutosServicos.ViewModels.AjustesEInformacoesValoresProvenientesDocumentoFiscal
{
    public class AjusteEInformacaoValorProvenienteDocumentoFiscalFormulario : FormularioEntity<AjusteEInformacaoValorProvenienteDocumentoFiscalDto>
    {
        public AjusteEInformacaoValorProvenienteDocumentoFiscalFormulario(AjusteEInformacaoValorProvenienteDocumentoFiscalDto dto)
            : base(dto)
        {
            // Runs after base(dto), so Dto is already set when the tab's view model is built from
            // it.
            CriarAba();
        }

        private void CriarAba()
        {
            // Only one tab is registered, and its view model wraps the form's Dto.
            AdicionarProjetarAbas(new IAbaViewModelBase[]
            {
                new AjusteEInformacaoValorProvenienteDocumentoFiscalAbaViewModel(new AjusteEInformacaoValorProvenienteDocumentoFiscalViewModel(Dto))
            });
        }
    }
}
