/*
 * A detail form for one state row of IBS/CBS percentages. Its Duplicar command copies the row into
 * a new DTO with no state and publishes a DuplicarTributacaoIbsCbsEvent, which
 * PercentualIbsCbsViewModel receives and turns into a new list row. Projection, DTO updates and
 * validity are all passed through to the wrapped UFTributacaoReformaTributariaViewModel.
 */
using System.Windows.Input;
using DevExpress.Mvvm;
using MelriRa.Application.Main.Dto.Cadastros.ReformasTributarias;
using MelriRa.Infrastructure.Crosscutting.Dto.Cadastros.UFs;
using MelriRa.Infrastructure.Crosscutting.Helper;
using Otus.Infraestrutura.ViewModels;
using Otus.Infraestrutura.Views.FichaViewDetalhes;
using Otus.Modulo.TributacoesIbsCbs.Events;
using Router = Otus.Infraestrutura.Models.DadosSistema;

namespace Otus.Modulo.TributacoesIbsCbs.ViewModels
{
    public class PercentualIbsCbsFichaManutencaoDetalheViewModel : FichaManutencaoDetalheBase<UFTributacaoReformaTributariaViewModel>
    {
        public PercentualIbsCbsFichaManutencaoDetalheViewModel(UFTributacaoReformaTributariaViewModel baseDto)
            : base(baseDto)
        {
            // The command takes the detail to copy as its parameter and does not use this.
            this.DuplicarCommand = new DelegateCommand<object>(this.Duplicar);
        }

        private void Duplicar(object obj)
        {
            var fichaManutencaoDetalhe = obj as PercentualIbsCbsFichaManutencaoDetalheViewModel;

            // The method does nothing when the parameter is null or of another type.
            if (fichaManutencaoDetalhe.IsNull())
            {
                return;
            }

            var dto = new UFTributacaoReformaTributariaDto();
            fichaManutencaoDetalhe.Dto.AtualizarDto(ref dto);
            // The copy gets a null-object state, so it starts without a state and the user picks
            // one.
            dto.UF = new UFDtoNull();

            Router.GetEventPublisher().Publish(new DuplicarTributacaoIbsCbsEvent(dto));
        }

        public override void ProjectedAsViewModel()
        {
            this.Dto.ProjectedAsViewModel();
        }

        public override void AtualizarDto<T>(ref T dto)
        {
            // Only UFTributacaoReformaTributariaViewModel targets are handled. Any other type
            // returns without changes.
            var percentualIbsCbsFichaManutencaoDetalheViewModel = dto as UFTributacaoReformaTributariaViewModel;

            if (percentualIbsCbsFichaManutencaoDetalheViewModel.IsNull())
            {
                return;
            }

            var dtoPersistir = percentualIbsCbsFichaManutencaoDetalheViewModel.Dto;

            // This row's values go into the target's inner DTO first, then the base update runs on
            // that same DTO.
            this.Dto.AtualizarDto(ref dtoPersistir);
            base.AtualizarDto(ref dtoPersistir);
        }

        public override bool Valido
        {
            // Validity depends only on the wrapped row.
            get { return base.Dto.Valido; }
        }

        public ICommand DuplicarCommand { get; set; }
    }
}
