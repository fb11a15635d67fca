/*
 * Tax situation model for the CST ICMS code set: the user picks a CSTICMSDto through the
 * CSTICMSListaView selection, its description is required, and the change hook builds a matching
 * item view model with SituacaoTributariaFactory over the shared PercentualDto.
 */
using System.ComponentModel.DataAnnotations;
using MelriRa.Application.Main.Dto.Cadastros.TributacoesEstadual;
using MelriRa.Infrastructure.Crosscutting.Dto.Cadastros.TributacoesEstadual;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Commands;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using Otus.Modulo.TributacoesEstaduais.ViewModels.Percentuais.SituacoesTributaria.Itens;

namespace Otus.Modulo.TributacoesEstaduais.ViewModels.Percentuais.SituacoesTributaria
{
    public class CSTICMSViewModel : SituacaoTributariaViewModel
    {
        public CSTICMSViewModel(PercentualDto percentualDto) : base(percentualDto)
        {
        }

        [Required(AllowEmptyStrings = false, ErrorMessage = "O campo 'CST' é obrigatório.")]
        public override string SituacaoTributariaDescricao => SituacaoTributaria.IsNull() ? null : SituacaoTributaria.ToText;

        /// <summary>
        /// A new parameter is built on each read; its callback stores the picked code in
        /// SituacaoTributaria.
        /// </summary>
        public ISelecaoCommandParameter CSTICMSCommandParameter
            => new SelecaoCommandParameter<CSTICMSDto>(
                "CSTICMSListaView",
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
