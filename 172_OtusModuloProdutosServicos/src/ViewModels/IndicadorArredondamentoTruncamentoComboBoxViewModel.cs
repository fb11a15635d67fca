/*
 * Builds a combo-box list with two fixed choices, Truncamento added before Arredondamento, and
 * sets the starting item from an incoming IndicadorArredondamentoTruncamentoDto. Dto() turns the
 * current ItemSelecionado back into a new DTO.
 */
using MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Model.IndicadoresArredondamentoTruncamento;
using System.Linq.Expressions;

namespace Otus.Modulo.ProdutosServicos.ViewModels
{
    public class IndicadorArredondamentoTruncamentoComboBoxViewModel : MelriRa.Infrastructure.Crosscutting.Mvvm.Lista<IndicadorArredondamentoTruncamento>
    {
        public IndicadorArredondamentoTruncamentoComboBoxViewModel(IndicadorArredondamentoTruncamentoDto indicadorArredondamentoTruncamentoDto)
        {
            Adicionar(new Truncamento());
            Adicionar(new Arredondamento());

            // A DTO of the IndicadorArredondamentoTruncamentoDtoNull type goes to
            // PosicionarNoPrimeiro; any other DTO has its Indicador matched against the two
            // entries.
            if (HelperObject.Is<IndicadorArredondamentoTruncamentoDtoNull>(indicadorArredondamentoTruncamentoDto))
                PosicionarNoPrimeiro();
            else
                Posicionar(x => x.Indicador == indicadorArredondamentoTruncamentoDto.Indicador);
        }

        /// <summary>
        /// Reads ItemSelecionado, so a selection must exist; only Indicador and Descricao are
        /// copied into a fresh DTO.
        /// </summary>
        public IndicadorArredondamentoTruncamentoDto Dto()
        {
            return new IndicadorArredondamentoTruncamentoDto
            {
                Indicador = ItemSelecionado.Indicador,
                Descricao = ItemSelecionado.Descricao
            };
        }
    }
}
