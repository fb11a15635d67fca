/*
 * Form that holds an operation DTO and, on construction, builds its single tab from that DTO.
 */
using MelriRa.Application.Main.Dto.Cadastros.TributacoesEstadual;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using Otus.Modulo.OperacoesFiscais.Views;

namespace Otus.Modulo.OperacoesFiscais.ViewModels
{
    public class OperacaoFiscalFormulario : FormularioEntity<OperacaoFiscalDto>
    {
        public OperacaoFiscalFormulario(OperacaoFiscalDto dto) : base(dto)
        {
            // this.Dto is read after base(dto) has run, so the tab's view model wraps the DTO the
            // base holds.
            this.AdicionarProjetarAbas(
                new OperacaoFiscalAbaViewModel(new OperacaoFiscalViewModel(this.Dto)));
        }
    }
}
