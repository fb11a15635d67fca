/*
 * Abstract base for the view models that edit an item's IBS/CBS tax situation. It is bound to an
 * ItemDto and holds the percentage part in PercentualViewModel. Its only behaviour is
 * AtualizarDto, which copies that percentage back into the item.
 */
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.CsSTIBSCBS;
using MelriRa.Infrastructure.Crosscutting.Dto.Cadastros.TributacoesReformaTributaria;
using Otus.Infraestrutura.ViewModels;
using Otus.Modulo.Movimentacoes.Base.ViewModels.Itens.Tributacoes.TributacoesReformaTributaria;
using System.ComponentModel.DataAnnotations;
using System.Linq.Expressions;
using MelriRa.Application.Main.Dto.Cadastros.ReformasTributarias;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Commands;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Projection;
using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.CsSTIBSCBS.ClassificacoesTributariasIbsCbs;

namespace Otus.Modulo.Movimentacoes.Base.ViewModels.Itens.Tributacoes.TributacoesReformaTributaria
{
    public abstract class SituacaoTributariaReformaViewModel : ViewModelDtoBase<ItemDto>
    {
        protected SituacaoTributariaReformaViewModel(ItemDto dto) : base(dto)
        {
        }

        public PercentualReformaTributariaViewModel PercentualViewModel
        {
            get { return GetProperty(() => PercentualViewModel); }
            set { SetProperty(() => PercentualViewModel, value); }
        }

        public override void ProjectedAsViewModel()
        { }

        /// <summary>
        /// PercentualViewModel.AtualizarDto runs before the type check, so PercentualViewModel must
        /// already be set or this call throws.
        /// </summary>
        public override void AtualizarDto<T>(ref T dto)
        {
            var itemDto = dto as ItemDto;
            if (HelperObject.IsNull(itemDto)) return; // A atualização é exclusiva para ItemDto.
           
            var percentualDto = new PercentualReformaTributariaDto();
            PercentualViewModel.AtualizarDto(ref percentualDto);
            // When the wrapped view model is exactly a PercentualNaoInformadoViewModel, the filled
            // dto is discarded and the item gets a PercentualReformaTributariaDtoNull instead, so
            // 'not informed' is stored as that null object rather than as the dto just filled.
            itemDto.PercentualReformaTributaria = HelperObject.IsExactlyObject<PercentualNaoInformadoViewModel>(PercentualViewModel.ViewModel) ? new PercentualReformaTributariaDtoNull() : percentualDto;
        }
    }
}
