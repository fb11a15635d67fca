/*
 * Common base for custom-field editors. Projection loads the description from the field's type and
 * the print flag from the DTO. ExibirImpressao changes are copied back to the DTO, but Descricao
 * is display only.
 */
using MelriRa.Application.Main.Dto.Cadastros.TiposPersonalizado;

namespace Otus.Infraestrutura.ViewModels.CamposPersonalizado
{
    public abstract class CampoPersonalizadoViewModel : ViewModelDtoBase<CampoPersonalizadoDto>
    {
        protected CampoPersonalizadoViewModel(CampoPersonalizadoDto dto)
            : base(dto)
        {
        }

        public string Descricao
        {
            get { return GetProperty(() => Descricao); }
            set { SetProperty(() => Descricao, value); }
        }

        public bool ExibirImpressao
        {
            get { return GetProperty(() => ExibirImpressao); }
            set { SetProperty(() => ExibirImpressao, value, () => Dto.ExibirImpressao = ExibirImpressao); }
        }

        public override void ProjectedAsViewModel()
        {
            Descricao = Dto.TipoPersonalizado.Descricao;
            ExibirImpressao = Dto.ExibirImpressao;
        }
    }
}
