/*
 * Hosts the percentual section of an item: it holds the tax situation and swaps in a child view
 * model suited to it, built by PercentualReformaTributariaFactory. ProjectedAsViewModel loads the
 * situation from the DTO. The situation setter then recomputes base-value visibility, stores the
 * situation in the DTO, and creates and projects a new child. AtualizarDto writes the situation
 * and lets the child write its own fields. Subclasses supply the list view, the title and the
 * selection command parameter.
 */
using MelriRa.Application.Main.Dto.Cadastros.ReformasTributarias;
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Dto;
using MelriRa.Infrastructure.Crosscutting.Dto.Cadastros.TributacoesReformaTributaria;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using Otus.Infraestrutura.ViewModels;

namespace Otus.Modulo.Movimentacoes.Base.ViewModels.Itens.Tributacoes.TributacoesReformaTributaria
{
    public abstract class PercentualReformaTributariaViewModel : ViewModelDtoBase<PercentualReformaTributariaDto>
    {
        /// <summary>
        /// Same object as Dto once ProjectedAsViewModel runs. It is shared with each child view
        /// model, so the children's immediate writes land in it.
        /// </summary>
        protected PercentualReformaTributariaDto _dto;
        protected readonly ItemDto _itemDto;
        protected readonly CodigoDescricaoDto _finalidadeEmissao;

        public abstract string SituacaoTributariaListaView { get; }
        public abstract string TituloLista { get; }

        public abstract ISelecaoCommandParameter ObterCommandParameter();

        /// <summary>
        /// The base receives the item's PercentualReformaTributaria, which becomes Dto. The whole
        /// item is kept for its CalculadoPeloSistema flag.
        /// </summary>
        protected PercentualReformaTributariaViewModel(ItemDto dto, CodigoDescricaoDto finalidadeEmissao)
            : base(dto.PercentualReformaTributaria)
        {
            _itemDto = dto;
            _finalidadeEmissao = finalidadeEmissao;
        }

        /// <summary>
        /// Calls ObterCommandParameter on every read rather than storing the result.
        /// </summary>
        public ISelecaoCommandParameter SituacaoTributariaCommandParameter
        {
            get { return ObterCommandParameter(); }
        }

        public SituacaoTributariaReformaTributariaDto SituacaoTributaria
        {
            get { return GetProperty(() => SituacaoTributaria); }
            set { SetProperty(() => SituacaoTributaria, value, OnAlterouCst); }
        }

        /// <summary>
        /// Runs when SituacaoTributaria is assigned. Each call replaces the child with a fresh one
        /// from the factory, so state held only in the old child is lost. The new child is
        /// projected right away so its fields load from the shared DTO.
        /// </summary>
        protected virtual void OnAlterouCst()
        {
            ValidarValorBaseCalculoVisivel();

            _dto.SituacaoTributaria = SituacaoTributaria;

            ViewModel = FluentFactory<PercentualReformaTributariaFactory>
                       .Init()
                       .SetarCst(SituacaoTributaria)
                       .Criar(_dto, _finalidadeEmissao);

            ViewModel.ProjectedAsViewModel();
        }

        public IPercentualReformaTributariaViewModel ViewModel
        {
            get { return GetProperty(() => ViewModel); }
            set { SetProperty(() => ViewModel, value); }
        }

        /// <summary>
        /// Computed on each read, with no change notification, and it requires ViewModel to exist.
        /// True for either adjustment child, or for any child when the item is not calculated by
        /// the system.
        /// </summary>
        public bool HabilitarCamposParaEdicaoManual
        {
            get
            {
                return ViewModel.IsExactlyObject<PercentualAjusteIbsNaZfmViewModel>() ||
                       ViewModel.IsExactlyObject<PercentualAjusteViewModel>() ||
                       !_itemDto.CalculadoPeloSistema;
            }
        }

        public bool ValorBaseCalculoVisivel
        {
            get { return GetProperty(() => ValorBaseCalculoVisivel); }
            set { SetProperty(() => ValorBaseCalculoVisivel, value); }
        }

        /// <summary>
        /// A null situation leaves the previous visibility unchanged. Only the ten flags listed
        /// show the base value; for example, a situation flagged only IsIsencao hides it.
        /// </summary>
        public void ValidarValorBaseCalculoVisivel()
        {
            if (SituacaoTributaria.IsNull())
                return;

            ValorBaseCalculoVisivel = SituacaoTributaria.IsTributadoIntegralmente ||
                                      SituacaoTributaria.IsAliquotaReduzida ||
                                      SituacaoTributaria.IsReducaoBaseCalculo ||
                                      SituacaoTributaria.IsAliquotaFixa ||
                                      SituacaoTributaria.IsReducaoAliquotaRedutorBaseCalculo ||
                                      SituacaoTributaria.IsDiferimento ||
                                      SituacaoTributaria.IsDiferimentoAliquotaReduzida ||
                                      SituacaoTributaria.IsSuspensao ||
                                      SituacaoTributaria.IsTributadoMonofasica ||
                                      SituacaoTributaria.IsAjusteIbsNaZfm;
        }

        public override void ProjectedAsViewModel()
        {
            // Must come before the next line, because assigning SituacaoTributaria triggers
            // OnAlterouCst, which writes to _dto and hands it to the factory.
            _dto = Dto;

            SituacaoTributaria = Dto.SituacaoTributaria;
        }

        /// <summary>
        /// Plain property without change notification; nothing in this class reads it.
        /// </summary>
        public bool Interestadual { get; set; }

        public override void AtualizarDto<T>(ref T dto)
        {
            var percentualDto = dto as PercentualReformaTributariaDto;
            if (percentualDto.IsNull())
                return;

            percentualDto.SituacaoTributaria = SituacaoTributaria;

            // The child writes its own fields and calls its own base update before this class's
            // base update runs.
            ViewModel.AtualizarDto(ref percentualDto);
            base.AtualizarDto(ref percentualDto);
        }
    }
}
