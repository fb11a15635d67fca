/*
 * Supplies a fixed list of tax regimes for a combo box. It preselects the regime whose code
 * matches the given DTO and converts the current selection back into a RegimeTributarioDto.
 */
using MelriRa.Application.Main.Dto.Cadastros.Pessoas;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Model.RegimesTributario;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using System.Collections.Generic;

namespace Otus.Modulo.Pessoas.ViewModels.PessoaFichaViewModelDetalhes.TiposCadastro.TiposJuridica
{
    public class RegimeTributarioComboBoxViewModel : Lista<RegimeTributario>
    {
        public RegimeTributarioComboBoxViewModel(RegimeTributarioDto dto)
        {
            base.Adicionar(new List<RegimeTributario>
            {
                new ExcessoSublimiteReceitaBruta(),
                new RegimeNormal(),
                new SimplesNacional(),
                new SimplesNacionalMei(),
                new SimplesNacionalMe()
            });

            // A null-object DTO has no code to match, so the first regime in the list is selected.
            if (dto.Is<RegimeTributarioDtoNull>())
            {
                PosicionarNoPrimeiro();
                return;
            }

            // Selection is by code equality against the incoming DTO.
            Posicionar(x => x.Codigo.Equals(dto.Codigo));
        }

        public RegimeTributarioDto Dto()
        {
            // IsRegimeNormal is derived from the type of the selected regime, not from a stored
            // value.
            return new RegimeTributarioDto
            {
                Codigo = ItemSelecionado.Codigo,
                Descricao = ItemSelecionado.Descricao,
                IsRegimeNormal = ItemSelecionado.Is<RegimeNormal>()
            };
        }
    }
}
