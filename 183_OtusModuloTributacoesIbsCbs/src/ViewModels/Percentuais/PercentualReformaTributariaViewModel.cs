/*
 * Edits one IBS/CBS percentage record: the fiscal operation, the tax situation, a note and an
 * optional incentivized-area group. ProjectedAsViewModel loads these from Dto and creates two
 * child view models. The tax situation child is rebuilt through CriarSituacaoTributaria, and its
 * PropertyChanged events are relayed as Valido and Informacao changes. AtualizarDto writes the
 * edited values back into another view model's Dto, delegating the tax situation fields to the
 * child. It then re-projects that view model. Dispose detaches the relay handler before disposing
 * the child.
 */
using System.ComponentModel.DataAnnotations;
using System.Linq.Expressions;
using System.Windows;
using DevExpress.Mvvm;
using MelriRa.Application.Main.Dto.Cadastros.ReformasTributarias;
using MelriRa.Application.Main.Dto.Cadastros.TributacoesEstadual;
using MelriRa.Infrastructure.Crosscutting.Dto.Cadastros.TributacoesReformaTributaria;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Attributes;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Commands;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using Otus.Infraestrutura.ViewModels;
using Otus.Modulo.TributacoesIbsCbs.Forms.Percentuais;
using Otus.Modulo.TributacoesIbsCbs.ViewModels.Percentuais.SituacoesTributarias;
using Otus.Modulo.TributacoesIbsCbs.ViewModels.Percentuais.SituacoesTributarias.Itens;

namespace Otus.Modulo.TributacoesIbsCbs.ViewModels.Percentuais
{
    public class PercentualReformaTributariaViewModel : ViewModelDtoBase<PercentualReformaTributariaDto>, IViewModelPrincipal
    {
        public PercentualReformaTributariaViewModel() { }

        public PercentualReformaTributariaViewModel(PercentualReformaTributariaDto percentualDto) : base(percentualDto)
        {
        }

        protected virtual void CriarSituacaoTributaria()
        {
            // Unhooks the previous child first, so a replaced instance no longer raises Valido or
            // Informacao changes on this view model.
            if (HelperObject.IsNotNull(SituacaoTributaria))
                SituacaoTributaria.PropertyChanged -= SituacaoTributariaOnPropertyChanged;

            SituacaoTributaria = new CSTIBSCBSViewModel(Dto);
            // Subscribes before projecting, so the property changes the child raises while loading
            // its selection already reach the relay handler.
            SituacaoTributaria.PropertyChanged += SituacaoTributariaOnPropertyChanged;
            SituacaoTributaria.ProjectedAsViewModel();
        }

        public virtual string Informacao => SituacaoTributaria?.Informacao;

        /// <summary>
        /// Each read builds a new parameter that opens "OperacaoFiscalListaView" and passes the
        /// chosen operation to SetarOperacaoFiscal. The parameter also carries a validator on the
        /// CFOP code with a centered message.
        /// </summary>
        public SelecaoCommandParameter<OperacaoFiscalDto> OperacaoFiscalCommandParameter => 
            new SelecaoValidacaoCommandParameter<OperacaoFiscalDto>("OperacaoFiscalListaView", SetarOperacaoFiscal, 
            new ValidateParameter<OperacaoFiscalDto>(x => x.Cfop.Codigo >= 3000, "CFOP de entrada não pode ser vinculada à uma tributação estadual.", 
            HorizontalAlignment.Center));

        public OperacaoFiscalDto OperacaoFiscal
        {
            get => GetProperty(() => OperacaoFiscal);
            set => SetProperty(() => OperacaoFiscal, value, () =>
            {
                RaisePropertyChanged(() => OperacaoFiscalDescricao);
            });
        }

        /// <summary>
        /// True both when no operation is set and when the value is exactly the
        /// OperacaoFiscalDtoNull placeholder type.
        /// </summary>
        public bool SemVinculo => HelperObject.IsNull(OperacaoFiscal) || 
            HelperObject.IsExactlyObject<OperacaoFiscalDtoNull>(OperacaoFiscal);

        private void SetarOperacaoFiscal(OperacaoFiscalDto operacaoFiscal)
        {
            var mensagem = MessageBoxResult.Yes;

            // The confirmation is asked only when either movement flag is off. For example, with
            // MovimentaEstoque true and MovimentaFinanceiro false the dialog appears, and
            // answering No leaves OperacaoFiscal as it was.
            if (!operacaoFiscal.MovimentaEstoque || !operacaoFiscal.MovimentaFinanceiro)
            {
                mensagem = DialogoFactory.MostrarDialogoSimNao(
                    "A Operação Fiscal selecionada está configurada para não movimentar estoque e/ou financeiro. Deseja utilizá-la como padrão?");
            }

            if (mensagem != MessageBoxResult.Yes)
                return;

            OperacaoFiscal = operacaoFiscal;
        }


        /// <summary>
        /// Returns null when there is no operation or its text is blank, which makes the Required
        /// rule fail. The OperacaoFiscal setter raises this property's change.
        /// </summary>
        [Required(AllowEmptyStrings = false, ErrorMessage = "O campo 'Operação fiscal (CFOP)' é obrigatório.")]
        public string OperacaoFiscalDescricao => !HelperObject.IsNull(OperacaoFiscal) && !string.IsNullOrWhiteSpace(OperacaoFiscal.ToText)
            ? OperacaoFiscal.ToText
            : null;

        [Valid]
        public SituacaoTributariaReformaTributariaViewModel SituacaoTributaria
        {
            get => GetProperty(() => SituacaoTributaria);
            set => SetProperty(() => SituacaoTributaria, value);
        }

        public string Observacao
        {
            get => GetProperty(() => Observacao);
            set => SetProperty(() => Observacao, value);
        }

        public bool GerarGrupoOperacoesAreasIncentivadas
        {
            get => GetProperty(() => GerarGrupoOperacoesAreasIncentivadas);
            set => SetProperty(() => GerarGrupoOperacoesAreasIncentivadas, value);
        }

        public GrupoOperacoesAreasIncentivadasViewModel GrupoOperacoesAreasIncentivadasViewModel
        {
            get => GetProperty(() => GrupoOperacoesAreasIncentivadasViewModel);
            set => SetProperty(() => GrupoOperacoesAreasIncentivadasViewModel, value);
        }

        /// <summary>
        /// Any change in the tax situation child may change overall validity and the information
        /// text, so both are re-raised regardless of which property changed.
        /// </summary>
        protected virtual void SituacaoTributariaOnPropertyChanged(
            object sender, System.ComponentModel.PropertyChangedEventArgs propertyChangedEventArgs)
        {
            RaisePropertyChanged(() => Valido);
            RaisePropertyChanged(() => Informacao);
        }

        /// <summary>
        /// OperacaoFiscal is set before the tax situation child is created; Informacao is raised
        /// last, after the child has loaded.
        /// </summary>
        public override void ProjectedAsViewModel()
        {
            OperacaoFiscal = Dto.OperacaoFiscal;
            CriarSituacaoTributaria();
            Observacao = Dto.Observacao;
            GerarGrupoOperacoesAreasIncentivadas = Dto.GerarGrupoOperacoesAreasIncentivadas;

            // The group view model is created and projected even when
            // GerarGrupoOperacoesAreasIncentivadas is false, so switching the flag on later finds
            // it already loaded.
            GrupoOperacoesAreasIncentivadasViewModel = new GrupoOperacoesAreasIncentivadasViewModel(Dto.GrupoOperacoesAreasIncentivadas);
            GrupoOperacoesAreasIncentivadasViewModel.ProjectedAsViewModel();

            RaisePropertyChanged((() => Informacao));
        }

        public override void AtualizarDto<T>(ref T dto)
        {
            // The argument is expected to be a view model of this type; for anything else the
            // method returns without changes.
            var viewModel = dto as PercentualReformaTributariaViewModel;

            if (HelperObject.IsNull(viewModel))
                return;

            var percentualReformaTributariaDto = viewModel.Dto;

            percentualReformaTributariaDto.OperacaoFiscal = OperacaoFiscal;

            // The child writes its situation and item fields into the same DTO instance that this
            // method is filling.
            SituacaoTributaria.AtualizarDto(ref percentualReformaTributariaDto);

            percentualReformaTributariaDto.Observacao = HelperString.ToStringEmptyWhenNull(Observacao);

            percentualReformaTributariaDto.GerarGrupoOperacoesAreasIncentivadas = GerarGrupoOperacoesAreasIncentivadas;
            // When the flag is on, the group comes from ObterDto (null if the group view model is
            // missing). When it is off, the OperacaoFiscal-style placeholder
            // GrupoOperacoesAreasIncentivadasDtoNull is stored instead.
            percentualReformaTributariaDto.GrupoOperacoesAreasIncentivadas = GerarGrupoOperacoesAreasIncentivadas ?
                GrupoOperacoesAreasIncentivadasViewModel?.ObterDto() :
                new GrupoOperacoesAreasIncentivadasDtoNull();

            // Re-projects the target view model from the DTO just written, rebuilding its child
            // view models from the new values.
            viewModel.ProjectedAsViewModel();

            base.AtualizarDto(ref percentualReformaTributariaDto);
        }

        public void SetarTitulo(string s) => TituloFicha = s;

        public string TituloFicha { get; set; }

        public string ToTituloLista() => "Percentuais";

        public IFormulario CriarFormulario()
        {
            return new PercentualReformaTributariaFormulario(this);
        }

        public string ToTituloFicha() => TituloFicha;

        /// <summary>
        /// The relay handler is removed before disposal, so the disposed child cannot call back
        /// into this view model.
        /// </summary>
        public override void Dispose()
        {
            if (!HelperObject.IsNull(SituacaoTributaria))
            {
                SituacaoTributaria.PropertyChanged -= SituacaoTributariaOnPropertyChanged;
                SituacaoTributaria?.Dispose();
            }

            base.Dispose();
        }
    }
}
