/*
 * Fills a selectable list with the options of a ComboBoxDto and selects the option whose Codigo
 * equals the DTO's Valor. When no option matches, it falls back to the first option.
 */
using MelriRa.Application.Main.Dto.Auxiliares.Configuracoes;
using MelriRa.Infrastructure.Crosscutting.Dto;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm;

namespace Otus.Infraestrutura.ViewModels.Tipos
{
    public class CodigoDescricaoComboBoxViewModel : Lista<CodigoDescricaoDto>
    {
        #region Construtor

        public CodigoDescricaoComboBoxViewModel(ComboBoxDto dto)
        {
            Adicionar(dto.Opcoes);
            Posicionar(x => x.Codigo == dto.Valor);

            // For example, Valor 7 with option codes 1, 2 and 3 matches nothing, so the first
            // option is selected.
            if (!PossuiItemSelecionado)
            {
                PosicionarNoPrimeiro();
            }
        }

        #endregion Construtor
    }
}
