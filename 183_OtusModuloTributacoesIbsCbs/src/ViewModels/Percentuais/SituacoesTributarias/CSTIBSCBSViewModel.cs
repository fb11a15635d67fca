/*
 * Concrete tax situation editor whose selection is a CST for IBS/CBS, picked from a list view.
 * Setting the selection triggers OnSituacaoTributariaChanged, which builds the matching item view
 * model through SituacaoTributariaReformaTributariaFactory.
 */
using MelriRa.Application.Main.Dto.Cadastros.ReformasTributarias;
using MelriRa.Infrastructure.Crosscutting.Dto.Cadastros.TributacoesReformaTributaria;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Commands;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using System.ComponentModel.DataAnnotations;

namespace Otus.Modulo.TributacoesIbsCbs.ViewModels.Percentuais.SituacoesTributarias
{
    public class CSTIBSCBSViewModel : SituacaoTributariaReformaTributariaViewModel
    {
        public CSTIBSCBSViewModel(PercentualReformaTributariaDto percentualDto) : base(percentualDto)
        {
        }

        /// <summary>
        /// Null when nothing is selected, which makes the Required rule report the missing CST.
        /// </summary>
        [Required(AllowEmptyStrings = false, ErrorMessage = "O campo 'CST' é obrigatório.")]
        public override string SituacaoTributariaDescricao =>
            MelriRa.Infrastructure.Crosscutting.Helper.HelperObject.IsNull(SituacaoTributaria) ? null : SituacaoTributaria.ToText;

        public ISelecaoCommandParameter CSTIBSCBSCommandParameter =>
            new SelecaoCommandParameter<CSTIBSCBSDto>("CSTIBSCBSListaView", stp => SituacaoTributaria = stp, true);

        protected override void OnSituacaoTributariaChanged()
        {
            // Uses the current selection and this view model's Dto, so the new item view model
            // edits the same percentage DTO.
            ViewModel = new SituacaoTributariaReformaTributariaFactory()
                .SetarSituacaoTributaria(SituacaoTributaria)
                .SetarPercentual(Dto)
                .Criar();
        }
    }
}
