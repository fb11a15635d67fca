/*
 * Bindable freight record that copies DTO fields into properties and writes edits back. It also
 * supplies the form and titles that shared screens ask for through IViewModelPrincipal.
 */
using MelriRa.Application.Main.Dto.Cadastros.Fretes;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using Otus.Infraestrutura.ViewModels;
using System.ComponentModel.DataAnnotations;
using System.Linq.Expressions;

namespace Otus.Modulo.Fretes.ViewModels
{
    public class FreteViewModel : ViewModelAtivoBase<FreteDto>, IViewModelPrincipal
    {
        public FreteViewModel()
        {
        }

        public FreteViewModel(FreteDto dto) 
            : base(dto)
        {
        }

        /// <summary>
        /// Required with AllowEmptyStrings false rejects null, empty and whitespace-only text.
        /// </summary>
        [Required(AllowEmptyStrings = false, ErrorMessage = "O campo 'Descrição' é obrigatório.")]
        public string Descricao
        {
            get => GetProperty(() => Descricao);
            set => SetProperty(() => Descricao, value);
        }

        public decimal Valor
        {
            get => GetProperty(() => Valor);
            set => SetProperty(() => Valor, value);
        }

        /// <summary>
        /// Reloads Ativo, Descricao and Valor from Dto, so values shown on screen reflect the DTO
        /// at projection time.
        /// </summary>
        public override void ProjectedAsViewModel()
        {
            Ativo = Dto.Ativo;
            Descricao = Dto.Descricao;
            Valor = Dto.Valor;
        }

        /// <summary>
        /// Writes the edited values only when dto is a FreteDto; any other type is left as it is,
        /// and the base update is skipped too.
        /// </summary>
        public override void AtualizarDto<T>(ref T dto)
        {
            if (!(dto is FreteDto item))
            {
                return;
            }

            item.Ativo = Ativo;
            item.Descricao = Descricao;
            item.Valor = Valor;

            // The base step runs after the freight fields are set, on the same item.
            base.AtualizarDto(ref item);
        }

        public IFormulario CriarFormulario()
        {
            return new FreteFormulario(Dto);
        }

        public string ToTituloLista()
        {
            return "Fretes";
        }

        public string ToTituloFicha()
        {
            return "Frete";
        }
    }
}
