/*
 * Tax situation model for the CSOSN code set: the user picks a CSOSNDto through the CSOSNListaView
 * selection, its description is required, and the change hook builds a matching item view model
 * with SituacaoTributariaFactory over the shared PercentualDto.
 */
using System.ComponentModel.DataAnnotations;
using MelriRa.Application.Main.Dto.Cadastros.TributacoesEstadual;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Commands;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using Otus.Modulo.TributacoesEstaduais.ViewModels.Percentuais.SituacoesTributaria.Itens;

namespace Otus.Modulo.TributacoesEstaduais.ViewModels.Percentuais.SituacoesTributaria
{
    public class CSOSNViewModel : SituacaoTributariaViewModel
    {
        public CSOSNViewModel(PercentualDto percentualDto) : base(percentualDto)
        {
        }

        [Required(AllowEmptyStrings = false, ErrorMessage = "O campo 'CSOSN' é obrigatório.")]
        public override string SituacaoTributariaDescricao => SituacaoTributaria.IsNull() ? null : SituacaoTributaria.ToText;

        /// <summary>
        /// A new parameter is built on each read; its callback stores the picked code in
        /// SituacaoTributaria.
        /// </summary>
        public ISelecaoCommandParameter CSOSNCommandParameter
            => new SelecaoCommandParameter<MelriRa.Infrastructure.Crosscutting.Dto.Cadastros.TributacoesEstadual.CSOSNDto>(
                "CSOSNListaView",
                situacaoTributaria => SituacaoTributaria = situacaoTributaria,
                true);

        protected override void OnSituacaoTributariaChanged()
        {
            ViewModel = new SituacaoTributariaFactory()
                .SetarSituacaoTributaria(SituacaoTributaria)
                .SetarPercentual(Dto)
                .Criar();
        }
    }
}
