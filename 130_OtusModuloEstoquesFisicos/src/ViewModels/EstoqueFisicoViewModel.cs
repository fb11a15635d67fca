/*
 * View model for one physical stock, copying Ativo and Descricao between the DTO and bindable
 * properties and supplying the form and titles that the shared list and form bases use.
 */
using System.ComponentModel.DataAnnotations;
using MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos;
using MelriRa.Application.Main.Dto.Industrias.EstoquesFisico;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using Otus.Infraestrutura.ViewModels;
using Otus.Infraestrutura.ViewModels.Estoques;

namespace Otus.Modulo.EstoquesFisicos.ViewModels
{
    public class EstoqueFisicoViewModel : ViewModelAtivoBase<EstoqueFisicoDto>, IViewModelPrincipal
    {
        public EstoqueFisicoViewModel()
        {
        }

        public EstoqueFisicoViewModel(EstoqueFisicoDto dto) : base(dto)
        {
        }



        /// <summary>
        /// Validation rejects null or empty descriptions with the message shown.
        /// </summary>
        [Required(AllowEmptyStrings = false, ErrorMessage = "O campo 'Descrição' é obrigatório.")]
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
        /// If the passed object is not an EstoqueFisicoDto the method returns early and the base
        /// update is skipped; otherwise both fields are written before the base runs.
        /// </summary>
        public override void AtualizarDto<T>(ref T dto)
        {
            var entity = dto as EstoqueFisicoDto;
            if (entity.IsNull())
            {
                return;
            }

            entity.Ativo = Ativo;
            
            entity.Descricao = Descricao;

            base.AtualizarDto(ref dto);
        }


        /// <summary>
        /// Each call builds a new form around the current DTO.
        /// </summary>
        public IFormulario CriarFormulario()
        {
            return new EstoqueFisicoFormulario(Dto);
        }

        public string ToTituloLista()
        {
            return "Estoques físicos";
        }

        public string ToTituloFicha()
        {
            return "Estoque físico";
        }
    }
}
