/*
 * Offers a fixed choice of seven ICMS-ST base-calculation modalities and preselects one from an
 * incoming DTO. Dto turns the current choice back into a new DTO.
 */
using MelriRa.Application.Main.Dto.Cadastros.TributacoesEstadual;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Model.ModalidadesBaseCalculoST;
using MelriRa.Infrastructure.Crosscutting.Mvvm;

namespace Otus.Modulo.TributacoesEstaduais.ViewModels
{
    public class ModalidadeBaseCalculoSTComboBoxViewModel : Lista<ModalidadeBaseCalculoST>
    {
        public ModalidadeBaseCalculoSTComboBoxViewModel(ModalidadeBaseCalculoSTDto modalidadeBaseCalculoSTDto)
        {
            // Entries appear in the order added, so MargemValorAgregado is the default pick when
            // no modality was given.
            Adicionar(new MargemValorAgregado());
            Adicionar(new ListaNegativa());
            Adicionar(new ListaNeutra());
            Adicionar(new ListaPositiva());
            Adicionar(new Pauta());
            Adicionar(new PrecoTabeladoOuMaximoSugerido());
            Adicionar(new ValorOperacao());

            // A ModalidadeBaseCalculoSTDtoNull means nothing was chosen, so the first entry is
            // selected. Otherwise the entry with the DTO's Codigo is selected.
            if (modalidadeBaseCalculoSTDto.Is<ModalidadeBaseCalculoSTDtoNull>())
                PosicionarNoPrimeiro();
            else
                Posicionar(x => x.Codigo == modalidadeBaseCalculoSTDto.Codigo);
        }

        /// <summary>
        /// Copies the code and description of ItemSelecionado, so a selection must exist.
        /// </summary>
        public ModalidadeBaseCalculoSTDto Dto()
        {
            return new ModalidadeBaseCalculoSTDto
            {
                Codigo = ItemSelecionado.Codigo,
                Descricao = ItemSelecionado.Descricao
            };
        }
    }
}
