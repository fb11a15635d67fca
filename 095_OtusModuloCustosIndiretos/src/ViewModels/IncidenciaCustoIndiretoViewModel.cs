/*
 * Wraps one incidence DTO for editing. ProjectedAsViewModel copies Ativo and Descricao in,
 * AtualizarDto copies them back, and the remaining methods supply the form and fixed captions.
 */
using System.ComponentModel.DataAnnotations;
using MelriRa.Application.Main.Dto.Industrias.IncidenciasCustoIndireto;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using Otus.Infraestrutura.ViewModels;

namespace Otus.Modulo.CustosIndiretos.ViewModels
{
    public class IncidenciaCustoIndiretoViewModel : ViewModelAtivoBase<IncidenciaCustoIndiretoDto>, IViewModelPrincipal, IViewModelTitulo
    {
        public IncidenciaCustoIndiretoViewModel()
        {
        }

        public IncidenciaCustoIndiretoViewModel(IncidenciaCustoIndiretoDto dto) : base(dto)
        {
        }

        /// <summary>
        /// With AllowEmptyStrings set to false, an empty or whitespace-only description fails
        /// validation just like null.
        /// </summary>
        [Required(ErrorMessage = "O campo 'Descrição' é obrigatório.", AllowEmptyStrings = false)]
        public string Descricao
        {
            get { return GetProperty(() => Descricao); }
            set { SetProperty(() => Descricao, value); }
        }


        public override void ProjectedAsViewModel()
        {
            Ativo = Dto.Ativo;
            Descricao = Dto.Descricao;
        }

        /// <summary>
        /// Leaves dto untouched when it is not an IncidenciaCustoIndiretoDto.
        /// </summary>
        public override void AtualizarDto<T>(ref T dto)
        {
            var @dtoReal = dto as IncidenciaCustoIndiretoDto;
            if (HelperObject.IsNull(@dtoReal))
            {
                return;
            }
            @dtoReal.Ativo = Ativo;
            @dtoReal.Descricao = Descricao;

            base.AtualizarDto(ref @dtoReal);
        }


        public IFormulario CriarFormulario()
        {
            return new IncidenciaCustoIndiretoFormulario(Dto);
        }

        public string ToTituloLista()
        {
            return "Incidências";
        }

        public string ToTituloFicha()
        {
            return "Incidência";
        }
    }
}
