/*
 * Wraps a SubGrupoDto for editing and listing. ProjectedAsViewModel copies its descriptions into
 * properties, and each setter writes the new value back to the dto. ToTituloLista supplies the
 * list title.
 */
using MelriRa.Application.Main.Dto.Cadastros.Grupos;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using Otus.Infraestrutura.ViewModels;

namespace Otus.Modulo.ProdutosServicos.ViewModels.SubGrupos
{
    public class ProdutoServicoSubGrupoViewModel : ViewModelDtoBase<SubGrupoDto>, IViewModelTitulo
    {
        public ProdutoServicoSubGrupoViewModel() { }

        public ProdutoServicoSubGrupoViewModel(SubGrupoDto dto)
            : base(dto) { }

        public string Descricao
        {
            get { return GetProperty(() => Descricao); }
            set
            {
                // The after-change callback copies the value into Dto.Descricao, so edits made in
                // the view reach the dto.
                SetProperty(() => Descricao, value, () => Dto.Descricao = Descricao);
            }
        }

        public string DescricaoGrupo
        {
            get { return GetProperty(() => DescricaoGrupo); }
            set
            {
                // The group description is written back to Dto.GrupoDescricao in the same way.
                SetProperty(() => DescricaoGrupo, value, () => Dto.GrupoDescricao = DescricaoGrupo);
            }
        }

        public override void ProjectedAsViewModel()
        {
            Descricao = Dto.Descricao;
            DescricaoGrupo = Dto.GrupoDescricao;
        }

        public string ToTituloLista()
        {
            return "SubGrupos";
        }
    }
}
