/*
 * Maps a ComboBox setting to its DTO and back. It carries the title, the selected value and the
 * option list, whose elements go through the collection projection and MorfarCollection.
 */
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Application.Main.Dto.Auxiliares.Configuracoes;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Tipos;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Application.Core.Projections.AuxiliaresProjection
{
    public static class ComboBoxProjection
    {
        public static ComboBoxDto ProjectedAsDto(this ComboBox comboBox)
        {
            // A null combo yields a ComboBoxDtoNull object rather than null.
            if (comboBox.IsNull())
            {
                return new ComboBoxDtoNull();
            }

            return new ComboBoxDto
            {
                Titulo = comboBox.Titulo.ToStringEmptyWhenNull(),
                Valor = comboBox.Valor,
                Opcoes = comboBox.Opcoes.ProjectedAsCollectionDto()
            };
        }

        public static ComboBox Morfar(this ComboBoxDto comboBoxDto)
        {
            // The as cast yields null instead of throwing if the factory builds something other
            // than a ComboBox.
            return FluentFactory<TipoFactory>.Init()
                .SetarTitulo(comboBoxDto.Titulo)
                .SetarValor(comboBoxDto.Valor)
                .SetarOpcoes(comboBoxDto.Opcoes.MorfarCollection())
                .Criar<ComboBox>() as ComboBox;
        }
    }
}
