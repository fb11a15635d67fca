/*
 * Base for the interstate percentage view models. It replaces the inherited OnAlterouCst so that
 * each change of situation discards the current child view model and builds a new one through
 * PercentualInterestadualFactory, while keeping the values already entered.
 */
using MelriRa.Application.Main.Dto.Cadastros.TributacoesEstadual;
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Dto.Cadastros.TributacoesEstadual;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;

namespace Otus.Modulo.Movimentacoes.Base.ViewModels.Itens.Tributacoes.TributacoesEstadual
{
    public abstract class PercentualInterestadualViewModel : PercentualViewModel
    {
        protected PercentualInterestadualViewModel(ItemDto dto) : base(dto)
        {
        }

        /// <summary>
        /// Order matters: the old child first flushes its edits into _dto, the new situation is
        /// stamped on _dto, and only then is the replacement built from that same _dto, so the
        /// entered values carry over to the new type.
        /// </summary>
        protected override void OnAlterouCst()
        {
            // On the first call no child exists yet, so nothing is flushed.
            ViewModel?.AtualizarDto(ref _dto);

            _dto.SituacaoTributaria = SituacaoTributaria;

            ViewModel =
                FluentFactory<PercentualInterestadualFactory>.Init()
                    .SetarCst(SituacaoTributaria)
                    .Criar(_dto);

            // Only children that implement ICodigoEspecificadorSubstituicaoTributaria receive the
            // code from the item; the other types are left alone.
            if (ViewModel.Is<ICodigoEspecificadorSubstituicaoTributaria>())
            {
                ViewModel.To<ICodigoEspecificadorSubstituicaoTributaria>().CodigoEspecificadorSubstituicaoTributaria = _itemDto.CodigoEspecificadorSubstituicaoTributaria;
            }
           
            // Projection runs last so that it sees both the updated _dto and the code copied
            // above.
            ViewModel.ProjectedAsViewModel();
        }
    }
}
