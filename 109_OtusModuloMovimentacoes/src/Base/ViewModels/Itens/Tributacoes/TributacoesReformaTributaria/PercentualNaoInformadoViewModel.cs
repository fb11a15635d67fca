/*
 * Fallback view model for a tax situation that matches no known flag. It shows no fields and
 * projects nothing. In AtualizarDto it only passes a PercentualReformaTributariaDto on to the base
 * update, and returns early for any other type.
 */
using MelriRa.Application.Main.Dto.Cadastros.ReformasTributarias;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using Otus.Infraestrutura.ViewModels;

namespace Otus.Modulo.Movimentacoes.Base.ViewModels.Itens.Tributacoes.TributacoesReformaTributaria
{
    public class PercentualNaoInformadoViewModel : ViewModelDtoBase<PercentualReformaTributariaDto>, IPercentualReformaTributariaViewModel
    {
        public PercentualNaoInformadoViewModel(PercentualReformaTributariaDto dto) : base(dto)
        {
        }

        /// <summary>
        /// No-op; virtual so derived types can add totals.
        /// </summary>
        public virtual void Totalizar(PercentualReformaTributariaDto percentualDto) { }

        public override void ProjectedAsViewModel()
        {
        }

        public override void AtualizarDto<T>(ref T dto)
        {
            var percentualDto = dto as PercentualReformaTributariaDto;
            if (percentualDto == null)
                return;

            base.AtualizarDto(ref percentualDto);
        }
    }
}
