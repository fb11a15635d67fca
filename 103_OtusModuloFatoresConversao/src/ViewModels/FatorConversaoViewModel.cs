/*
 * View model for one conversion factor, mirroring a FatorConversaoDto. ProjectedAsViewModel copies
 * the DTO into the bindable properties and the Operacao selector, and AtualizarDto writes them
 * back, with the selected option's Valor becoming the Multiplicacao flag. CriarFormulario wraps
 * the same DTO in a form, and the two title methods supply the list and record captions.
 */
using System.ComponentModel.DataAnnotations;
using System.Linq.Expressions;
using MelriRa.Application.Main.Dto.Cadastros.FatoresConversao;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using Otus.Infraestrutura.ViewModels;

namespace Otus.Modulo.FatoresConversao.ViewModels
{
    public class FatorConversaoViewModel : ViewModelAtivoBase<FatorConversaoDto>, IViewModelPrincipal
    {
        public FatorConversaoViewModel()
        {
        }

        public FatorConversaoViewModel(FatorConversaoDto dto) : base(dto)
        {
        }

        [Required(AllowEmptyStrings = false, ErrorMessage = "O campo 'Descrição' é obrigatório.")]
        public string Descricao
        {
            get => GetProperty(() => Descricao);
            // The callback copies the stored value into Dto.Descricao, so the DTO follows edits
            // even before AtualizarDto runs.
            set => SetProperty(() => Descricao, value, () => Dto.Descricao = Descricao);
        }

        [Required(AllowEmptyStrings = false, ErrorMessage = "O campo 'Fator' é obrigatório.")]
        public decimal Fator
        {
            get => GetProperty(() => Fator);
            set => SetProperty(() => Fator, value, () => Dto.Fator = Fator);
        }

        /// <summary>
        /// Starts with Multiplicacao selected, because of Operacao's constructor; the protected
        /// setter leaves outside callers to change the choice through SetarOperacao or Selecionado.
        /// </summary>
        public Operacao Operacao { get; protected set; } = new Operacao();

        public IFormulario CriarFormulario() =>
            new FatorConversaoFormulario(Dto);

        public override void ProjectedAsViewModel()
        {
            Ativo = Dto.Ativo;
            Descricao = Dto.Descricao;
            Fator = Dto.Fator;

            // When IsTransient() is true, the default stays in place, so a new record opens with
            // "Multiplica" selected whatever its flag holds.
            if (!Dto.IsTransient())
            {
                Operacao.SetarOperacao(Dto.Multiplicacao);
            }
        }

        public override void AtualizarDto<T>(ref T dto)
        {
            // A DTO of any other type is left untouched, and the base update is skipped.
            if (dto is not FatorConversaoDto fatorConversaoDto)
            {
                return;
            }

            fatorConversaoDto.Ativo = Ativo;
            fatorConversaoDto.Descricao = Descricao;
            fatorConversaoDto.Fator = Fator;
            // Multiplicacao gives true, Divisao gives false.
            fatorConversaoDto.Multiplicacao = Operacao.Selecionado.Valor;

            // Passing the pattern variable by ref calls the base with FatorConversaoDto as the
            // type argument.
            base.AtualizarDto(ref fatorConversaoDto);
        }

        public string ToTituloLista()
            => "Fatores de Conversão";

        public string ToTituloFicha()
            => "Fator de Conversão";
    }
}
