/*
 * Wraps a SequenciaMovimentacaoDto for editing. ProjectedAsViewModel copies Ativo, Contador and
 * Serie from the Dto into bindable properties, and AtualizarDto writes them back into a given Dto.
 * The constructor that takes a Dto sets the static _isMovimentacao flag from Dto.Tipo. The static
 * ValidarCampoSerie reads that flag to decide whether Serie is required, and MostrarCampoSerie
 * shows the Serie field for the same six Tipo values.
 */
using MelriRa.Application.Main.Dto.Auxiliares.SequenciaisMovimentacoes;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using Otus.Infraestrutura.ViewModels;
using System;
using System.ComponentModel.DataAnnotations;
using System.Windows;

// ReSharper disable RedundantExtendsListEntry
// ReSharper disable once CheckNamespace

namespace Otus.Modulo.SequenciasMovimentacoes.ViewModels
{
    public class SequenciaMovimentacaoViewModel : ViewModelAtivoBase<SequenciaMovimentacaoDto>, IViewModelPrincipal
    {
        /// <summary>
        /// Static, so every instance shares one value: whichever constructor last ran with a Dto
        /// decides, for all instances, whether ValidarCampoSerie requires Serie.
        /// </summary>
        public static bool _isMovimentacao;

        /// <summary>
        /// Leaves _isMovimentacao as it was.
        /// </summary>
        public SequenciaMovimentacaoViewModel()
        {
        }
        public SequenciaMovimentacaoViewModel(SequenciaMovimentacaoDto dto):base(dto)
        {
            // Six Tipo values set the flag to true, the same six for which MostrarCampoSerie
            // returns Visible; any other Tipo sets it to false.
            switch (Dto.Tipo)
            {
                case TipoSequenciaMovimentacao.Entrada:
                    _isMovimentacao = true;
                    break;
                case TipoSequenciaMovimentacao.EntradaMaterial:
                    _isMovimentacao = true;
                    break;
                case TipoSequenciaMovimentacao.SaidaAtendimento:
                    _isMovimentacao = true;
                    break;
                case TipoSequenciaMovimentacao.SaidaSetor:
                    _isMovimentacao = true;
                    break;
                case TipoSequenciaMovimentacao.Requisicao:
                    _isMovimentacao = true;
                    break;
                case TipoSequenciaMovimentacao.Fatura:
                    _isMovimentacao = true;
                    break;
                default:
                    _isMovimentacao = false;
                    break;
            }
        }

        /// <summary>
        /// SetProperty is given AtualizarContadorDto, which copies the new value into Dto.Contador,
        /// so the Dto follows edits without waiting for AtualizarDto.
        /// </summary>
        public long Contador { get { return GetProperty(() => Contador); } set { SetProperty(() => Contador, value, AtualizarContadorDto); } }
        public Visibility MostrarCampoSerie
        {
            get
            {
                // Collapsed unless Tipo is one of the six types also checked in the constructor;
                // for example, Fatura gives Visible.
                return Dto.Tipo != TipoSequenciaMovimentacao.Entrada && Dto.Tipo != TipoSequenciaMovimentacao.SaidaAtendimento &&
                       Dto.Tipo != TipoSequenciaMovimentacao.SaidaSetor && Dto.Tipo != TipoSequenciaMovimentacao.EntradaMaterial &&
                       Dto.Tipo != TipoSequenciaMovimentacao.Requisicao && Dto.Tipo != TipoSequenciaMovimentacao.Fatura
                           ? Visibility.Collapsed
                           : Visibility.Visible;
            }
        }
        [CustomValidation(typeof(SequenciaMovimentacaoViewModel), "ValidarCampoSerie", ErrorMessage = "O campo 'Série' é obrigatório.")]
        public string Serie { get { return GetProperty(() => Serie); } set { SetProperty(() => Serie, value, AtualizarSerieDto); } }
        /// <summary>
        /// Static because CustomValidation calls it by name, so it cannot see the instance and
        /// relies on the shared _isMovimentacao flag. It returns Success when the flag is false or
        /// when value is a non-empty string; a null, empty or non-string value fails.
        /// </summary>
        public static ValidationResult ValidarCampoSerie(object value, ValidationContext context)
        {
            if (HelperObject.IsNull(_isMovimentacao) || !_isMovimentacao)
            {
                return ValidationResult.Success;
            }
            if (HelperObject.IsNotNull(value) && !String.IsNullOrEmpty(value as String))
            {
                return ValidationResult.Success;
            }
            return new ValidationResult(string.Empty);
        }

        /// <summary>
        /// Not copied from or to the Dto by ProjectedAsViewModel or AtualizarDto.
        /// </summary>
        public int NumeracaoAtual { get { return GetProperty(() => NumeracaoAtual); } set { SetProperty(() => NumeracaoAtual, value); } }

        public override void ProjectedAsViewModel()
        {
            Ativo = Dto.Ativo;
            Contador = Dto.Contador;
            Serie = Dto.Serie;
        }
        public override void AtualizarDto<T>(ref T dto)
        {
            // If dto is not a SequenciaMovimentacaoDto, the cast yields null and the method
            // returns without changing it or calling the base.
            var sequenciaMovimentacaoDto = dto as SequenciaMovimentacaoDto;

            if (sequenciaMovimentacaoDto == null) return;
            sequenciaMovimentacaoDto.Ativo = Ativo;
            sequenciaMovimentacaoDto.Contador = Contador;
            sequenciaMovimentacaoDto.Serie = Serie;
            base.AtualizarDto(ref sequenciaMovimentacaoDto);
        }

        public string ToTituloLista()
        {
            return "Sequências numerações";
        }
        public string ToTituloFicha()
        {
            return "Sequência numeração";
        }
        /// <summary>
        /// The form is built on this view model's own Dto instance.
        /// </summary>
        public IFormulario CriarFormulario()
        {
            return new SequenciaMovimentacaoFormulario(Dto);
        }

        private void AtualizarContadorDto()
        {
            Dto.Contador = Contador;
        }
        private void AtualizarSerieDto()
        {
            Dto.Serie = Serie;
        }
    }
}
