/*
 * Builds a combo-box list with two fixed choices, Terceiro added before ProducaoPropria, and sets
 * the starting item from an incoming IndicadorProducaoPropriaTerceiroDto. Dto() turns the current
 * ItemSelecionado back into a new DTO.
 */
using MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Model.IndicadoresProducaoPropriaTerceiro;
using System.Linq.Expressions;

namespace Otus.Modulo.ProdutosServicos.ViewModels
{
    public class IndicadorProducaoPropriaTerceiroComboBoxViewModel : MelriRa.Infrastructure.Crosscutting.Mvvm.Lista<IndicadorProducaoPropriaTerceiro>
    {
        public IndicadorProducaoPropriaTerceiroComboBoxViewModel(IndicadorProducaoPropriaTerceiroDto indicadorProducaoPropriaTerceiroDto)
        {
            Adicionar(new Terceiro());
            Adicionar(new ProducaoPropria());

            // A DTO of the IndicadorProducaoPropriaTerceiroDtoNull type goes to
            // PosicionarNoPrimeiro; any other DTO has its Indicador matched against the two
            // entries.
            if (HelperObject.Is<IndicadorProducaoPropriaTerceiroDtoNull>(indicadorProducaoPropriaTerceiroDto))
                PosicionarNoPrimeiro();
            else
                Posicionar(x => x.Indicador == indicadorProducaoPropriaTerceiroDto.Indicador);
        }

        /// <summary>
        /// Reads ItemSelecionado, so a selection must exist; only Indicador and Descricao are
        /// copied into a fresh DTO.
        /// </summary>
        public IndicadorProducaoPropriaTerceiroDto Dto()
        {
            return new IndicadorProducaoPropriaTerceiroDto
            {
                Indicador = ItemSelecionado.Indicador,
                Descricao = ItemSelecionado.Descricao
            };
        }
    }
}
