/*
 * Editable view model for one AlteracaoPrecoDto, covering Descricao, Ativo, PercentualLucro and
 * the pricing type. The setters of Descricao and PercentualLucro also write each changed value
 * into Dto. ProjectedAsViewModel loads every value from Dto, and AtualizarDto copies the values
 * back into a given DTO, including the markup from the pricing type combo. CriarFormulario builds
 * the form that shows this record as one tab.
 */
using System.ComponentModel.DataAnnotations;
using MelriRa.Application.Main.Dto.Cadastros.AlteracoesPreco;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using Otus.Infraestrutura.ViewModels;
using Otus.Modulo.CalculosPrecoVenda.ViewModels.TiposPrecificacao;

namespace Otus.Modulo.CalculosPrecoVenda.ViewModels
{
    public class CalculoPrecoVendaViewModel : ViewModelAtivoBase<AlteracaoPrecoDto>, IViewModelPrincipal
    {
        public CalculoPrecoVendaViewModel()
        {
        }

        public CalculoPrecoVendaViewModel(AlteracaoPrecoDto dto)
            : base(dto)
        {
        }

        #region Propriedades

        [Required(AllowEmptyStrings = false, ErrorMessage = "O campo 'Descrição' é obrigatório.")]
        public string Descricao
        {
            get { return GetProperty(() => Descricao); }
            set { SetProperty(() => Descricao, value, () => Dto.Descricao = Descricao); }
        }

        /// <summary>
        /// When the validator returns a result with an empty message, the attribute's ErrorMessage
        /// is used instead.
        /// </summary>
        [CustomValidation(typeof(CalculoPrecoVendaViewModel), nameof(ValidarPercentualLucro), ErrorMessage ="O Percentual de lucro deve ser maior que zero.")]
        public decimal PercentualLucro
        {
            get { return GetProperty(() => PercentualLucro); }
            set { SetProperty(() => PercentualLucro, value, () => Dto.Percentual = PercentualLucro); }
        }

        public TipoPrecificacaoComboBox TipoPrecificacao
        {
            get { return GetProperty(() => TipoPrecificacao); }
            set { SetProperty(() => TipoPrecificacao, value); }
        }

        #endregion

        #region Validações

        /// <summary>
        /// The value is unboxed as decimal, so any other type throws. For example, 0 and -5 fail,
        /// while 0.01 passes.
        /// </summary>
        public static ValidationResult ValidarPercentualLucro(object value, ValidationContext context)
        {
            var percentual = (decimal)value;

            return percentual <= decimal.Zero
                ? new ValidationResult(string.Empty)
                : ValidationResult.Success;
        }

        #endregion

        #region Métodos


        public override void ProjectedAsViewModel()
        {
            // The combo is rebuilt on every projection. It selects Markup when Dto.Markup is a
            // real markup DTO, and Margem bruta when Dto.Markup is a MarkupDtoNull.
            TipoPrecificacao = new TipoPrecificacaoComboBox(Dto.Markup);
            Ativo = Dto.Ativo;
            Descricao = Dto.Descricao;
            PercentualLucro = Dto.Percentual;
        }

        /// <summary>
        /// If dto is not an AlteracaoPrecoDto, it is left unchanged. TipoPrecificacao must already
        /// be set, for example by ProjectedAsViewModel, because it is used without a null check.
        /// </summary>
        public override void AtualizarDto<T>(ref T dto)
        {
            var entitydto = dto as AlteracaoPrecoDto;
            if (entitydto == null)
                return;

            entitydto.Descricao = Descricao;            
            entitydto.Ativo = Ativo;
            entitydto.Percentual = PercentualLucro;
            // Sets entitydto.Markup from the selected pricing type, taking edited values from the
            // markup editor when there is one.
            TipoPrecificacao.AtualizarDto(ref entitydto);

            base.AtualizarDto(ref entitydto);
        }

        public string ToTituloLista()
        {
            return "Cálculos do preço de venda";
        }

        public string ToTituloFicha()
        {
            return "Cálculo do preço de venda";
        }        

        public IFormulario CriarFormulario()
        {
            return new CalculoPrecoVendaFormulario(Dto);
        }

        #endregion
    }
}
