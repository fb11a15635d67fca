/*
 * Holds the two pricing types for selection, plus the markup editor of the chosen one. The
 * constructor adds Margem bruta, then Markup, and selects Markup only when the given DTO is not a
 * MarkupDtoNull. Each new selection rebuilds ViewModel, leaving it null when the selected DTO is a
 * MarkupDtoNull. AtualizarDto writes the selected type's DTO, filled from ViewModel when there is
 * one, into the record's Markup.
 */
using System.Collections.ObjectModel;
using System.Linq;
using DevExpress.Mvvm;
using MelriRa.Application.Main.Dto.Cadastros.AlteracoesPreco;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace Otus.Modulo.CalculosPrecoVenda.ViewModels.TiposPrecificacao
{
    public class TipoPrecificacaoComboBox : BindableBase
    {
        public ObservableCollection<TipoPrecificacao> Itens { get; set; }= new ObservableCollection<TipoPrecificacao>();

        public TipoPrecificacaoComboBox(MarkupDto markupDto)
        {
            Itens.Add(new MargemBruta());
            Itens.Add(new Markup(markupDto));

            Selecionado = markupDto.Is<MarkupDtoNull>()
                ? Itens.FirstOrDefault()
                : Itens.FirstOrDefault(x => x is Markup);
        }

        public TipoPrecificacao Selecionado
        {
            get { return GetProperty(() => Selecionado); }
            set
            {
                SetProperty(() => Selecionado, value, () => { 
                    // Projecting right after creation fills the editor's fields from the selected
                    // DTO.
                    ViewModel = Selecionado.Dto.Is<MarkupDtoNull>() ? null : new MarkupViewModel(Selecionado.Dto);
                    ViewModel?.ProjectedAsViewModel();
                });
            }
        }

        public MarkupViewModel ViewModel
        {
            get { return GetProperty(() => ViewModel); }
            set { SetProperty(() => ViewModel, value); }
        }

        public void AtualizarDto<T>(ref T dto)
        {
            var entityDto = dto as AlteracaoPrecoDto;
            if (entityDto.IsNull())
                return;

            // With Margem bruta selected, ViewModel is null, so the record gets a fresh
            // MarkupDtoNull.
            var markupDto = Selecionado.Dto;
            ViewModel?.AtualizarDto(ref markupDto);

            entityDto.Markup = markupDto;
        }
    }
}
