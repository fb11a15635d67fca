/*
 * Editable view model for one custom-type record. ProjectedAsViewModel copies the DTO into
 * Descricao, the module's display text and two combo lists. AtualizarDto writes the edited
 * description, the selected value type and the selected module back into a TipoPersonalizadoDto,
 * then runs the base class's own update. The class also supplies the list and record titles and
 * creates the form that shows it in a tab.
 */
using System.ComponentModel.DataAnnotations;
using MelriRa.Infrastructure.Crosscutting.Helper;
using Otus.Infraestrutura.ViewModels;
using MelriRa.Application.Main.Dto.Cadastros.TiposPersonalizado;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Mvvm;


namespace Otus.Modulo.TiposPersonalizado.ViewModels
{
    public class TipoPersonalizadoViewModel : ViewModelDtoBase<TipoPersonalizadoDto>, IViewModelPrincipal, IViewModelTitulo
    {
        public TipoPersonalizadoViewModel()
        {
        }

        public TipoPersonalizadoViewModel(TipoPersonalizadoDto dto) : base(dto)
        {
        }

        /// <summary>
        /// With AllowEmptyStrings false, Required rejects null, empty and whitespace-only text.
        /// </summary>
        [Required(AllowEmptyStrings = false, ErrorMessage = "O campo 'Descrição' é obrigatório.")]
        public string Descricao
        {
            get { return GetProperty(() => Descricao); }
            set { SetProperty(() => Descricao, value, () =>
            {
                Dto.Descricao = Descricao;
            }); }
        }

        public string Modulo { get; set; }
        public TipoValorComboBoxViewModel TiposValor { get; set; }
        public ModuloComboBoxViewModel Modulos { get; set; }


        public override void ProjectedAsViewModel()
        {
            TiposValor = new TipoValorComboBoxViewModel(Dto.TipoValor);
            Modulos = new ModuloComboBoxViewModel(Dto.Modulo);
            Descricao = Dto.Descricao;
            Modulo = HelperEnum.RetornarDescricao(Dto.Modulo);
        }

        public override void AtualizarDto<T>(ref T dto)
        {
            var tipoPersonalizadoDto = dto as TipoPersonalizadoDto;

            // If the argument is not a TipoPersonalizadoDto, the as-cast yields null, and the
            // method returns without changing it or calling the base.
            if(HelperObject.IsNull(tipoPersonalizadoDto))
                return;

            tipoPersonalizadoDto.Descricao = Descricao;
            // ProjectedAsViewModel must have run first, because TiposValor and Modulos are only
            // created there.
            tipoPersonalizadoDto.TipoValor = TiposValor.Dto();
            tipoPersonalizadoDto.Modulo = (ModuloTipoPersonalizado) Modulos.ItemSelecionado.Codigo;
            base.AtualizarDto(ref tipoPersonalizadoDto);
        }

        public string ToTituloLista() { return "Campos personalizados"; }
        public string ToTituloFicha() { return "Campo personalizado"; }

        public IFormulario CriarFormulario()
        {
            return new TipoPersonalizadoFormulario(Dto);
        }
    }
}
