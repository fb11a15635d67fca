/*
 * Offers a fixed choice of four ICMS base-calculation modalities and preselects one from an
 * incoming DTO. Dto turns the current choice back into a new DTO.
 */
using MelriRa.Application.Main.Dto.Cadastros.TributacoesEstadual;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Model.ModalidadesBaseCalculo;
using MelriRa.Infrastructure.Crosscutting.Mvvm;

namespace Otus.Modulo.TributacoesEstaduais.ViewModels
{
    public class ModalidadeBaseCalculoComboBoxViewModel : Lista<ModalidadeBaseCalculo>
    {
        public ModalidadeBaseCalculoComboBoxViewModel(ModalidadeBaseCalculoDto modalidadeBaseCalculoDto)
        {
            Adicionar(new ValorOperacao());
            Adicionar(new MargemValorAgregado());
            Adicionar(new Pauta());
            Adicionar(new PrecoMaximoTabelado());

            // A ModalidadeBaseCalculoDtoNull stands for no modality chosen, so the first entry
            // added, ValorOperacao, is selected. Otherwise the entry whose Codigo equals the DTO's
            // code is selected.
            if (modalidadeBaseCalculoDto.Is<ModalidadeBaseCalculoDtoNull>())
                PosicionarNoPrimeiro();
            else
                Posicionar(x => x.Codigo == modalidadeBaseCalculoDto.Codigo);
        }

        /// <summary>
        /// Builds a new DTO from ItemSelecionado, so it needs a selection to exist.
        /// </summary>
        public ModalidadeBaseCalculoDto Dto()
        {
            return new ModalidadeBaseCalculoDto
            {
                Codigo = ItemSelecionado.Codigo,
                Descricao = ItemSelecionado.Descricao
            };
        }
    }
}
