/*
 * View model over a department DTO with one required field, the description, plus the list and
 * form titles and a factory for the department form. The description is copied into the DTO on
 * every set and again when AtualizarDto is called.
 */
using System.ComponentModel.DataAnnotations;
using MelriRa.Application.Main.Dto.Cadastros.Departamento;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using Otus.Infraestrutura.ViewModels;

namespace Otus.Modulo.Departamentos.ViewModels
{
    public class DepartamentoViewModel : ViewModelDtoBase<DepartamentoDto>, IViewModelPrincipal, IViewModelTitulo
    {
        public DepartamentoViewModel()
        {
        }

        public DepartamentoViewModel(DepartamentoDto dto)
            : base(dto)
        {
        }

        /// <summary>
        /// Because empty strings are not allowed, both null and empty descriptions fail validation
        /// with this message.
        /// </summary>
        [Required(AllowEmptyStrings = false, ErrorMessage = "O campo 'Descrição' é obrigatório.")]
        public string Descricao
        {
            get => GetProperty(() => Descricao);
            // The callback copies the new value into Dto, which keeps the DTO in step with the
            // bound field.
            set => SetProperty(() => Descricao, value, () => { Dto.Descricao = Descricao; });
        }

        public override void ProjectedAsViewModel()
        {
            Descricao = Dto.Descricao;
        }

        public override void AtualizarDto<T>(ref T dto)
        {
            DepartamentoDto d = dto as DepartamentoDto;
            // A DTO of any other type is left untouched, and the base update is skipped too.
            if (d == null)
                return;

            d.Descricao = Descricao;
            base.AtualizarDto(ref d);
        }

        public string ToTituloLista()
        {
            return
                "Departamentos";
        }

        public string ToTituloFicha()
        {
            return
                "Departamento";
        }

        /// <summary>
        /// The form is built over this view model's current Dto, not over a copy of it.
        /// </summary>
        public IFormulario CriarFormulario()
        {
            return
                new DepartamentoFormulario(Dto);
        }
    }
}
