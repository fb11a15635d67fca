/*
 * Editable view model for one Feriado that exposes Descricao, Anualmente and the two dates. It
 * copies them in from its Dto on projection and back out in AtualizarDto, and it supplies list and
 * form titles and the form factory for the shared screens.
 */
using System;
using System.ComponentModel.DataAnnotations;
using MelriRa.Application.Main.Dto.Industrias.Feriados;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using Otus.Infraestrutura.ViewModels;

namespace Otus.Modulo.Feriados.ViewModels
{
    public class FeriadoViewModel : ViewModelAtivoBase<FeriadoDto>, IViewModelPrincipal, IViewModelTitulo
    {
        /// <summary>
        /// Validation fails when Descricao is null or empty. Because AllowEmptyStrings is false, a
        /// whitespace-only value also fails.
        /// </summary>
        [Required(AllowEmptyStrings = false, ErrorMessage = "O campo 'Descrição' é obrigatório.")]
        public String Descricao
        {
            get { return GetProperty(() => Descricao); }
            set { SetProperty(() => Descricao, value); }
        }

        public Boolean Anualmente
        {
            get { return GetProperty(() => Anualmente); }
            set { SetProperty(() => Anualmente, value); }
        }
        
        public DateTime DataInicial
        {
            get { return GetProperty(() => DataInicial); }
            set { SetProperty(() => DataInicial, value); }
        }
        
        public DateTime DataFinal
        {
            get { return GetProperty(() => DataFinal); }
            set { SetProperty(() => DataFinal, value); }
        }

        public FeriadoViewModel()
        {
        }

        public FeriadoViewModel(FeriadoDto dto)
            : base(dto)
        {
        }

        /// <summary>
        /// Copies each Dto field, including the base's Ativo, into the bound properties. This
        /// mirrors AtualizarDto, so a new field must be added to both methods.
        /// </summary>
        public override void ProjectedAsViewModel()
        {
            Ativo = Dto.Ativo;
            Descricao = Dto.Descricao;
            Anualmente = Dto.Anualmente;
            DataInicial = Dto.DataInicial;
            DataFinal = Dto.DataFinal;
        }

        public override void AtualizarDto<T>(ref T dto)
        {
            var feriadoDto = dto as FeriadoDto;

            // Any other DTO type is left untouched, with no error.
            if (feriadoDto == null)
                return;

            feriadoDto.Ativo = Ativo;
            feriadoDto.Descricao = Descricao;
            feriadoDto.Anualmente = Anualmente;
            feriadoDto.DataInicial = DataInicial;
            feriadoDto.DataFinal = DataFinal;

            // Runs last, so the base step gets the DTO with these fields already written.
            base.AtualizarDto(ref feriadoDto);
        }

        public IFormulario CriarFormulario()
        {
            return new FeriadoFormulario(Dto);
        }

        public string ToTituloLista()
        {
            return "Listagem de feriados";
        }

        public string ToTituloFicha()
        {
            return "Feriado";
        }
    }
}
