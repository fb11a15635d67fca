/*
 * Presents a TipoAdministracao DTO through one required Descricao field; each set also writes the
 * value into Dto through the SetProperty callback. ProjectedAsViewModel loads the field from Dto,
 * AtualizarDto copies it into another DTO before calling the base, and the title methods return
 * fixed singular and plural labels.
 */
using MelriRa.Application.Main.Dto.Cadastros.TipoAdministracao;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using System.ComponentModel.DataAnnotations;
using System.Linq.Expressions;
using Otus.Infraestrutura.ViewModels;

namespace Otus.Modulo.Animais.ViewModels.TipoAdministracao
{
    public class TipoAdministracaoViewModel : ViewModelDtoBase<TipoAdministracaoDto>, IViewModelPrincipal, IViewModelTitulo
    {
        /// <summary>
        /// Não utilizar este construtor.
        /// </summary>
        public TipoAdministracaoViewModel()
        {
        }

        public TipoAdministracaoViewModel(TipoAdministracaoDto dto) : base(dto)
        {
        }

        /// <summary>
        /// With AllowEmptyStrings false, Required rejects null, empty and whitespace-only values.
        /// </summary>
        [Required(AllowEmptyStrings = false, ErrorMessage = "O campo 'Descrição' é obrigatório.")]
        public string Descricao
        {
            get { return GetProperty(() => Descricao); }
            set { SetProperty(() => Descricao, value, () => { Dto.Descricao = Descricao; }); }
        }

        public IFormulario CriarFormulario()
        {
            return new TipoAdministracaoFormulario(Dto);
        }

        public override void ProjectedAsViewModel()
        {
            Descricao = Dto.Descricao;
        }

        public override void AtualizarDto<T>(ref T dto)
        {
            TipoAdministracaoDto a = dto as TipoAdministracaoDto;

            // A null dto or any other DTO type returns before both the write and the base call.
            if (a == null) return;

            a.Descricao = Descricao;

            base.AtualizarDto(ref a);
        }

        public string ToTituloLista()
        {
            return "Tipos de administração";
        }

        public string ToTituloFicha()
        {
            return "Tipo de administração";
        }
    }
}
