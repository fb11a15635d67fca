/*
 * Item-sheet list of a movement with an in-place search. ResultadoPesquisa is the filtered view
 * bound for display, while Itens keeps every sheet. Any change to the list resets the filter,
 * refreshes TotalBruto and hides the search box if the list is no longer valid. Pesquisar keeps
 * sheets whose description, barcode or internal code starts with the text, ignoring case.
 * AtualizarDto pushes each sheet's state into its DTO and then sets the movement's items from
 * them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using DevExpress.Mvvm;
using DevExpress.Xpf.Core;
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using Otus.Infraestrutura.ViewModels;
using Otus.Modulo.Movimentacoes.Base.ViewModels.Itens.Fichas;

namespace Otus.Modulo.Movimentacoes.Base.ViewModels
{
    public class ListaManutencaoPesquisaDetalheBase : ListaDetalheManutencaoBase<ItemDto, FichaItemViewModelBase>
    {
        public ListaManutencaoPesquisaDetalheBase(IEnumerable<ItemDto> dtos, IEnumerable<FichaItemViewModelBase> itens) : base(dtos)
        {
            ResultadoPesquisa = new Lista<FichaItemViewModelBase>();
            PesquisarCommand = new DelegateCommand<string>(Pesquisar);
            LimparPesquisaCommand = new DelegateCommand(LimparPesquisa);

            Adicionar(itens);
            // Search results start as the full list. OnAlterouEvent is subscribed only after the
            // initial add, so loading does not trigger it.
            ResultadoPesquisa.Adicionar(Itens);
            AlterouEvent += OnAlterouEvent;

            // The search box starts visible only when the list is valid, the same rule that
            // enables the show command.
            PesquisaVisibility = PodeMostrarPesquisa() ? Visibility.Visible : Visibility.Collapsed;
            MostrarPesquisaCommand = new DelegateCommand(MostrarPesquisa, PodeMostrarPesquisa);
        }

        private void MostrarPesquisa()
        {
            // Flips rather than sets FocoNoTexto so the value changes on every call. The flip runs
            // asynchronously through BeginInvoke, whose completion pumps dispatcher events.
            new Action(() => { FocoNoTexto = !FocoNoTexto; }).BeginInvoke(result => DispatcherHelper.DoEvents(), this);
            PesquisaVisibility = PesquisaVisibility == Visibility.Collapsed ? Visibility.Visible : Visibility.Collapsed;
        }

        private bool PodeMostrarPesquisa()
        {
            // Search is available only while the base list reports Valido.
            return Valido;
        }

        public Visibility PesquisaVisibility
        {
            get { return GetProperty(() => PesquisaVisibility); }
            set { SetProperty(() => PesquisaVisibility, value); }
        }

        public bool FocoNoTexto
        {
            get { return GetProperty(() => FocoNoTexto); }
            set { SetProperty(() => FocoNoTexto, value); }
        }

        private void Pesquisar(string informacaoPesquisa)
        {
            ResultadoPesquisa.Limpar();
            // Example: "ab" matches description "Abacaxi" or code "AB12", but not "Cabo". An empty
            // text matches everything. The text and all three fields must be non-null.
            ResultadoPesquisa.Adicionar(Itens.Where(x => x.IdentificacaoViewModel.ProdutoServico.Descricao.ToLower().StartsWith(informacaoPesquisa.ToLower()) ||
                                                         x.IdentificacaoViewModel.ProdutoServico.Produto.CodigoBarras.ToLower().StartsWith(informacaoPesquisa.ToLower()) ||
                                                         x.IdentificacaoViewModel.ProdutoServico.CodigoInterno.ToLower().StartsWith(informacaoPesquisa.ToLower())));
        }

        private void LimparPesquisa()
        {
            // Restores the unfiltered view by refilling from Itens.
            ResultadoPesquisa.Limpar();
            ResultadoPesquisa.Adicionar(Itens);
        }

        private void OnAlterouEvent(object sender, IEnumerable<FichaItemViewModelBase> fichaViewModels)
        {
            // Any change to the items discards the active filter, so no removed sheet stays in the
            // results.
            LimparPesquisa();
            RaisePropertyChanged(() => TotalBruto);

            // Collapses an open search box once the list becomes invalid.
            if (PesquisaVisibility.Equals(Visibility.Visible) && !PodeMostrarPesquisa())
            {
                PesquisaVisibility = Visibility.Collapsed;
            }
        }

        public Lista<FichaItemViewModelBase> ResultadoPesquisa
        {
            get { return GetProperty(() => ResultadoPesquisa); }
            set { SetProperty(() => ResultadoPesquisa, value); }
        }

        public decimal TotalBruto
        {
            get
            {
                // Example: sheets totalling 10 (counts), 5 (cancelled) and 3 (operation not in the
                // note total) give 10. A null Itens gives zero.
                return Itens?.Where(x => !x.Dto.Cancelado && x.Dto.OperacaoFiscal.CompoeTotalNota)
                    .Sum(x => x.Dto.TotalBruto) ?? decimal.Zero;
            }
        }

        public ICommand<string> PesquisarCommand { get; set; }

        public ICommand LimparPesquisaCommand { get; set; }

        public ICommand MostrarPesquisaCommand { get; set; }

        /// <summary>
        /// dto must be a MovimentacaoDto, otherwise movimentacao is null and the final assignment
        /// throws.
        /// </summary>
        public void AtualizarDto<T>(ref T dto)
        {
            var movimentacao = dto as MovimentacaoDto;

            foreach (FichaItemViewModelBase item in Itens)
            {
                var itemDto = item.Dto;
                // Each sheet writes its edits into its own Dto before the movement's item list is
                // built.
                item.AtualizarDto(ref itemDto);
            }

            // The Select is deferred, so x.Dto is read whenever the movement's Itens is
            // enumerated.
            movimentacao.Itens = Itens.Select(x => x.Dto);
        }

        public override void ProjectedAsViewModel()
        {
        }

        public override void Dispose()
        {
            // Unsubscribes before base disposal so no later change reaches this handler.
            AlterouEvent -= OnAlterouEvent;
            base.Dispose();
        }
    }
}
