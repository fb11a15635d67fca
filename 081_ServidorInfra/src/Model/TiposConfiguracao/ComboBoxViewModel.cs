/*
 * Wraps a combo box configuration entry. It keeps the raw value and the options from the DTO,
 * along with a list view model positioned on the matching option. Reading Dto builds a new DTO
 * whose value comes from the list's selected item rather than from Valor.
 */
using System.Collections.Generic;
using MelriRa.Application.Main.Dto.Auxiliares.Configuracoes;
using MelriRa.Infrastructure.Crosscutting.Dto;

namespace Servidor.Infra.Model.TiposConfiguracao
{
    public class ComboBoxViewModel : TipoViewModelBase
    {

        public ComboBoxViewModel(ComboBoxDto dto) : base(dto)
        {
            ComboBox = new CodigoDescricaoComboBoxViewModel(dto);
            Valor = dto.Valor;
            Opcoes = dto.Opcoes;
        }

        public int  Valor
        {
            get { return GetProperty<int>(() => Valor); }

            set { SetProperty(() => Valor, value); }
        }

        public IEnumerable<CodigoDescricaoDto> Opcoes
        {
            get { return GetProperty<IEnumerable<CodigoDescricaoDto>>(() => Opcoes); }

            set { SetProperty(() => Opcoes, value); }
        }
        /// <summary>
        /// Created in the constructor; the Dto getter reads its current selection.
        /// </summary>
        public CodigoDescricaoComboBoxViewModel ComboBox { get; set; }

        public ComboBoxDto Dto
        {
            get
            {
                return new ComboBoxDto()
                {
                    Titulo = Titulo,
                    Valor = ComboBox.ItemSelecionado.Codigo,
                    Opcoes = this.Opcoes
                };
            }
        }
    }
}
