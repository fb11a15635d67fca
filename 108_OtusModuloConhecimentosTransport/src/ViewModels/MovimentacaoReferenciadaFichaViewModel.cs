/*
 * Edits one referenced-document entry by letting the user pick among four kinds of reference view
 * model, all built on the same DTO. ProjectedAsViewModel must run before AtualizarDto, because it
 * is where TipoMovimentacao is created. AtualizarDto then lets only the selected kind write into
 * the DTO, and the base runs after it.
 */
using System;
using MelriRa.Application.Main.Dto.ConhecimentosTransporteEletronico;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using Otus.Infraestrutura.ViewModels;
using Otus.Modulo.ConhecimentosTransporteEletronico.ViewModels.ViewModelsPadroes;

namespace Otus.Modulo.ConhecimentosTransporteEletronico.ViewModels
{
    public class MovimentacaoReferenciadaFichaViewModel : FichaManutencaoDetalheBase<ConhecimentoTransporteEletronicoNfeDto>
    {
        public Lista<MovimentacaoReferenciadaBaseViewModel> TipoMovimentacao
        {
            get { return GetProperty(() => TipoMovimentacao); }
            set { SetProperty(() => TipoMovimentacao, value); }
        }

        public MovimentacaoReferenciadaFichaViewModel(ConhecimentoTransporteEletronicoNfeDto baseDto) : base(baseDto)
        {
        }

        public override void AtualizarDto<T>(ref T dto)
        {
            TipoMovimentacao.ItemSelecionado.AtualizarDto(ref dto);

            base.AtualizarDto(ref dto);
        }

        public override void ProjectedAsViewModel()
        {
            TipoMovimentacao = new Lista<MovimentacaoReferenciadaBaseViewModel>();
            TipoMovimentacao.Adicionar(new MovimentacaoReferenciadaNFeViewModel(Dto));
            TipoMovimentacao.Adicionar(new MovimentacaoReferenciadaNFeProdutorRuralViewModel(Dto));
            TipoMovimentacao.Adicionar(new MovimentacaoReferenciadaNfAvulsaViewModel(Dto));
            TipoMovimentacao.Adicionar(new MovimentacaoReferenciadaOutrosViewModel(Dto));

            // Each later selection change projects the newly selected kind from the DTO.
            TipoMovimentacao.WhenAlterouItemSelecionado.Subscribe(x => { TipoMovimentacao.ItemSelecionado.ProjectedAsViewModel(); });

            // The starting selection is the option whose Modelo equals the DTO's Modelo.
            TipoMovimentacao.Posicionar(a => a.Modelo == Dto.Modelo);

            // The starting option is projected here directly, not through the subscription.
            TipoMovimentacao.ItemSelecionado.ProjectedAsViewModel();
        }
    }
}
