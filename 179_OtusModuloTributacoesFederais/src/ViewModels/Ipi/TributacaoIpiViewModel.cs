/*
 * Principal view model of an IPI taxation record. It maps Ativo and the required Descricao between
 * the DTO and the screen. It supplies the list and form titles and builds the tabbed form from its
 * DTO.
 */
using System.ComponentModel.DataAnnotations;
using System.Linq.Expressions;
using MelriRa.Application.Main.Dto.Cadastros.TributacoesFederal.IsPI;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using Otus.Infraestrutura.ViewModels;

namespace Otus.Modulo.TributacoesFederais.ViewModels.Ipi
{
    public class TributacaoIpiViewModel : ViewModelAtivoBase<TributacaoIpiDto>, IViewModelPrincipal
    {
        public TributacaoIpiViewModel()
        {
        }

        public TributacaoIpiViewModel(TributacaoIpiDto dto) : base(dto)
        {
        }

        [Required(AllowEmptyStrings = false, ErrorMessage = "O campo 'Descrição' é obrigatório.")]
        public string Descricao
        {
            get { return GetProperty(() => Descricao); }
            set { SetProperty(() => Descricao, value); }
        }

        public IFormulario CriarFormulario()
        {
            return new TributacaoIpiFormulario(Dto);
        }

        public override void ProjectedAsViewModel()
        {
            // Projection copies only these two fields. The IPI sections are projected by their own
            // view models inside the form.
            Ativo = Dto.Ativo;
            Descricao = Dto.Descricao;
        }

        public override void AtualizarDto<T>(ref T dto)
        {
            var tributacaoIpiDto = dto as TributacaoIpiDto;
            // Targets of any other type are left untouched, and the base update is skipped.
            if (tributacaoIpiDto == null) return;

            tributacaoIpiDto.Ativo = Ativo;
            tributacaoIpiDto.Descricao = Descricao;

            // The base receives the original ref parameter after both fields are set.
            base.AtualizarDto(ref dto);
        }

        public string ToTituloLista()
        {
            return "Tributações IPI";
        }

        public string ToTituloFicha()
        {
            return "Tributação IPI";
        }
    }
}
