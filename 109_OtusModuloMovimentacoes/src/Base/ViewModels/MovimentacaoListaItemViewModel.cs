/*
 * List-row view model for one movement DTO. It shows the row's date, the date's caption and the
 * origin text, and keeps a selection flag. When projected, it asks MovimentacaoViewModelFactory
 * for the view model that matches the DTO's type and projects that child as a list view model.
 */
using System;
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using Otus.Infraestrutura.ViewModels;

namespace Otus.Modulo.Movimentacoes.Base.ViewModels
{
    public class MovimentacaoListaItemViewModel : ViewModelAtivoBase<MovimentacaoBaseDto>, IViewModelSelecao
    {
        public MovimentacaoListaItemViewModel()
        {
        }


        public MovimentacaoListaItemViewModel(MovimentacaoBaseDto dto) : base(dto)
        {
        }

        public IViewModelMovimentacao ViewModel
        {
            get { return GetProperty(() => ViewModel); }
            set { SetProperty(() => ViewModel, value); }
        }
        public override void ProjectedAsViewModel()
        {
            // The factory picks the concrete view model from Dto.Tipo, and throws for a type it
            // does not map, so this projection fails for such a row.
            ViewModel = FluentFactory<MovimentacaoViewModelFactory>.Init().Criar(Dto);
            ViewModel.ProjectedAsListaViewModel();
        }

        /// <summary>
        /// Inbound invoices (NFEntrada) show their entry/exit time and every other type shows its
        /// emission time. For example, a DAV shows DataHoraEmissao under the caption "Emissão:".
        /// </summary>
        public DateTime  DataHora => (Dto.Tipo != TipoMovimentacao.NFEntrada) ? Dto.DataHoraEmissao : Dto.DataHoraEntradaSaida;
        public string DescricaoDataHora => (Dto.Tipo != TipoMovimentacao.NFEntrada) ? "Emissão:" : "Entrada:";

        public string ToTituloLista()
        {
            return "Movimentações";
        }

        public string ToTituloFicha()
        {
            return "Movimentação";
        }

        /// <summary>
        /// Inverts the flag, so calling it twice leaves the row as it was.
        /// </summary>
        public void Selecionar()
        {
            Selecionado = !Selecionado;
        }
        public bool Selecionado
        {
            get { return GetProperty(() => Selecionado); }
            set { SetProperty(() => Selecionado, value); }
        }

        public string DescricaoOrigem => Dto.TipoText;
    }
}
