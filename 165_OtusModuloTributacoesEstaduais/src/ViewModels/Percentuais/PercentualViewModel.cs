/*
 * Edits one state tax percentage record (PercentualDto), exposing its fiscal operation, goods
 * origin, notes and fiscal benefit fields as bindable properties and hosting a nested tax
 * situation view model. ProjectedAsViewModel loads the properties from Dto and builds the nested
 * model, picking the CST ICMS or CSOSN variant from the company's tax regime. AtualizarDto writes
 * everything back into another PercentualViewModel's Dto and has that instance re-project itself.
 * Changes inside the nested model are passed on as Valido and Informacao notifications, and the
 * subscription is removed whenever the nested model is replaced or disposed.
 */
using System.ComponentModel.DataAnnotations;
using System.Linq.Expressions;
using System.Windows;
using MelriRa.Application.Main.Dto.Cadastros.Pessoas;
using MelriRa.Application.Main.Dto.Cadastros.TributacoesEstadual;
using MelriRa.Infrastructure.Crosscutting.Dto.Cadastros.OrigensMercadoria;
using MelriRa.Infrastructure.Crosscutting.Dto.Cadastros.TributacoesEstadual;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Attributes;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Commands;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using Otus.Infraestrutura.ViewModels;
using Otus.Modulo.TributacoesEstaduais.ViewModels.Percentuais.SituacoesTributaria;

namespace Otus.Modulo.TributacoesEstaduais.ViewModels.Percentuais
{
    public class PercentualViewModel : ViewModelDtoBase<PercentualDto>, IViewModelPrincipal
    {
        /// <summary>
        /// Leaves RegimeTributarioDto null, and CriarSituacaoTributaria reads it, so it must be set
        /// before ProjectedAsViewModel runs.
        /// </summary>
        public PercentualViewModel()
        {
        }

        public PercentualViewModel(RegimeTributarioDto regimeTributarioDto, PercentualDto percentualDto) : base(percentualDto)
        {
            RegimeTributarioDto = regimeTributarioDto;
        }

        #region Métodos

        protected virtual void CriarSituacaoTributaria()
        {
            // Detaches the handler from the model being replaced so the discarded instance no
            // longer triggers notifications on this one.
            if (SituacaoTributaria.IsNotNull())
                SituacaoTributaria.PropertyChanged -= SituacaoTributariaOnPropertyChanged;

            // A normal regime gets the CST ICMS model and any other regime gets CSOSN; the cast
            // gives both branches of the conditional a common type.
            SituacaoTributaria = RegimeTributarioDto.IsRegimeNormal ? (SituacaoTributariaViewModel)new CSTICMSViewModel(Dto) : new CSOSNViewModel(Dto);

            SituacaoTributaria.PropertyChanged += SituacaoTributariaOnPropertyChanged;

            // Loading runs after the handler is attached, so changes raised while loading also
            // reach SituacaoTributariaOnPropertyChanged.
            SituacaoTributaria.ProjectedAsViewModel();
        }

        #endregion

        #region Propriedades

        public virtual string Informacao => SituacaoTributaria?.Informacao;

        #endregion

        #region Propriedades Comuns

        /// <summary>
        /// Regime tributario da empresa
        /// </summary>
        public RegimeTributarioDto RegimeTributarioDto { get; protected set; }

        #endregion

        #region Parâmetros dos Commands

        /// <summary>
        /// A new parameter is built on each read; selection is checked against Cfop.Codigo &gt;=
        /// 3000 with the message shown on failure, and accepted items go through
        /// SetarOperacaoFiscal instead of straight to the property.
        /// </summary>
        public SelecaoCommandParameter<OperacaoFiscalDto> OperacaoFiscalCommandParameter => new SelecaoValidacaoCommandParameter<OperacaoFiscalDto>("OperacaoFiscalListaView", SetarOperacaoFiscal, new ValidateParameter<OperacaoFiscalDto>(x => x.Cfop.Codigo >= 3000, "CFOP de entrada não pode ser vinculada à uma tributação estadual.", HorizontalAlignment.Center));

        public SelecaoCommandParameter<OrigemMercadoriaDto> OrigemMercadoriaCommandParameter
            => new SelecaoCommandParameter<OrigemMercadoriaDto>("OrigemMercadoriaListaView", origemMercadoria => OrigemMercadoria = origemMercadoria, true);

        #endregion

        #region OperacaoFiscal

        /// <summary>
        /// Tipo da operação fiscal (CFOP)
        /// </summary>
        public OperacaoFiscalDto OperacaoFiscal
        {
            get => GetProperty(() => OperacaoFiscal);
            // Raising OperacaoFiscalDescricao makes the Required check and the bound text follow
            // the new operation.
            set => SetProperty(() => OperacaoFiscal, value, () => RaisePropertyChanged(() => OperacaoFiscalDescricao));
        }

        /// <summary>
        /// True for a null reference or for the OperacaoFiscalDtoNull placeholder object.
        /// </summary>
        public bool SemVinculo => OperacaoFiscal.IsNull() || OperacaoFiscal.IsExactlyObject<OperacaoFiscalDtoNull>();
        
        /// <summary>
        /// Asks for confirmation when either movement flag is off, e.g. MovimentaEstoque true and
        /// MovimentaFinanceiro false; any answer but Yes leaves OperacaoFiscal unchanged, and with
        /// both flags on no dialog is shown.
        /// </summary>
        private void SetarOperacaoFiscal(OperacaoFiscalDto operacaoFiscal)
        {
            var resultadoMensagem = MessageBoxResult.Yes;

            if (!operacaoFiscal.MovimentaEstoque || !operacaoFiscal.MovimentaFinanceiro)
            {
                var mensagem = "A Operação Fiscal selecionada está configurada para não movimentar estoque e/ou financeiro. Deseja utilizá-la como padrão?";
                resultadoMensagem = DialogoFactory.MostrarDialogoSimNao(mensagem, false, 0, HorizontalAlignment.Center);
            }

            if (resultadoMensagem != MessageBoxResult.Yes)
                return;

            OperacaoFiscal = operacaoFiscal;
        }

        [Required(AllowEmptyStrings = false, ErrorMessage = "O campo 'Operação fiscal (CFOP)' é obrigatório.")]
        public string OperacaoFiscalDescricao => OperacaoFiscal.IsNull() || string.IsNullOrWhiteSpace(OperacaoFiscal.ToText) ? null : OperacaoFiscal.ToText;

        #endregion

        #region OrigemMercadoriaDescricao

        public OrigemMercadoriaDto OrigemMercadoria
        {
            get => GetProperty(() => OrigemMercadoria);
            set => SetProperty(() => OrigemMercadoria, value, () => RaisePropertyChanged(() => OrigemMercadoriaDescricao));
        }

        [Required(AllowEmptyStrings = false, ErrorMessage = "O campo 'Origem mercadoria' é obrigatório.")]
        public string OrigemMercadoriaDescricao => OrigemMercadoria.IsNull() || string.IsNullOrWhiteSpace(OrigemMercadoria.Descricao) ? null : $"{OrigemMercadoria.Codigo} - {OrigemMercadoria.Descricao}";

        #endregion

        [Valid]
        public SituacaoTributariaViewModel SituacaoTributaria
        {
            get => GetProperty(() => SituacaoTributaria);
            set => SetProperty(() => SituacaoTributaria, value);
        }

        public string Observacao
        {
            get => GetProperty(() => Observacao);
            set => SetProperty(() => Observacao, value);
        }

        public bool EnviarCodigoBeneficioFiscal
        {
            get => GetProperty(() => EnviarCodigoBeneficioFiscal);
            set => SetProperty(() => EnviarCodigoBeneficioFiscal, value);
        }

        public string CodigoBeneficioFiscalUf
        {
            get => GetProperty(() => CodigoBeneficioFiscalUf);
            set => SetProperty(() => CodigoBeneficioFiscalUf, value);
        }

        #region Eventos

        protected virtual void SituacaoTributariaOnPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs propertyChangedEventArgs)
        {
            // Any change in the nested model, whatever its property, refreshes this record's
            // validity and information text.
            RaisePropertyChanged(() => Valido);
            RaisePropertyChanged(() => Informacao);
        }

        #endregion

        #region Projeção em Dto e em ViewModel

        public override void ProjectedAsViewModel()
        {
            // Copies the scalar fields first, then rebuilds the nested model from Dto.
            OperacaoFiscal = Dto.OperacaoFiscal;
            OrigemMercadoria = Dto.OrigemMercadoria;
            CriarSituacaoTributaria();
            Observacao = Dto.Observacao;
            EnviarCodigoBeneficioFiscal = Dto.EnviarCodigoBeneficioFiscal;
            CodigoBeneficioFiscalUf = Dto.CodigoBeneficioFiscalUf;
            // Raised explicitly because the SituacaoTributaria setter does not notify Informacao.
            RaisePropertyChanged(() => Informacao);
        }

        public override void AtualizarDto<T>(ref T dto)
        {
            // The target must be a PercentualViewModel; any other type is ignored without writing
            // anything.
            if (!(dto is PercentualViewModel percentualViewModel))
                return;
                
            var percentualDto = percentualViewModel.Dto;
            percentualDto.OperacaoFiscal = OperacaoFiscal;
            percentualDto.OrigemMercadoria = OrigemMercadoria;
            // The nested model writes its own fields into the same DTO, so SituacaoTributaria must
            // already exist from ProjectedAsViewModel.
            SituacaoTributaria.AtualizarDto(ref percentualDto);
            // A null Observacao is stored as an empty string.
            percentualDto.Observacao = HelperString.ToStringEmptyWhenNull(Observacao);
            percentualDto.EnviarCodigoBeneficioFiscal = EnviarCodigoBeneficioFiscal;
            percentualDto.CodigoBeneficioFiscalUf = CodigoBeneficioFiscalUf;
            // Re-projecting makes the target's bindable properties and nested model match the DTO
            // just written.
            percentualViewModel.ProjectedAsViewModel();
            base.AtualizarDto(ref percentualDto);
        }

        #endregion

        #region Implementação IViewModelTitulo

        public void SetarTitulo(string s)
        {
            TituloFicha = s;
        }
            
        public string TituloFicha { get; set; }

        /// <summary>
        /// A fixed list title, unlike TituloFicha, which stays null until SetarTitulo is called.
        /// </summary>
        public string ToTituloLista()
        {
            return "Percentuais";
        }

        #endregion

        #region Implementação IViewModelPrincipal

        public IFormulario CriarFormulario()
        {
            // Each call creates a new form bound to this same instance.
            return new PercentualFormulario(this);
        }

        public string ToTituloFicha()
        {
            return TituloFicha;
        }

        #endregion

        #region Métodos Dispose

        public override void Dispose()
        {
            // Unsubscribes before disposing so the nested model is released without further
            // notifications reaching this record.
            if (SituacaoTributaria.IsNotNull())
            {
                SituacaoTributaria.PropertyChanged -= SituacaoTributariaOnPropertyChanged;
                SituacaoTributaria?.Dispose();
            }

            base.Dispose();
        }

        #endregion
    }
}
