/*
 * Lists the purchase suggestions received from the ficha and turns them into a new quotation. When
 * projected, it sets any suggestion with a non-positive quantity to 1. When the command runs, each
 * suggestion becomes a quotation item built from its grade rows that have a positive quantity. It
 * then loads the quotation module and flags the ficha to close when navigation returns to it.
 * Finally it navigates to the quotation add view, passing the built CotacaoDto as a parameter.
 */
using DevExpress.Mvvm;
using MelriRa.Application.Main.Dto.Compras.Cotacoes;
using MelriRa.Application.Main.Dto.Entradas.SugestaoCompra;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using Otus.Infraestrutura.Models;
using Otus.Infraestrutura.ViewModels;
using Prism.Regions;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;

namespace Otus.Modulo.SugestaoCompras.ViewModels
{
    public class ImportacaoParcialCotacaoCompraViewModel : ViewModelDtoBase<SugestoesCompraDto>, IViewModelPrincipal
    {
        private readonly NavigationBase _navigation;
        private readonly SugestoesCompraDto _sugestoesCompra;

        /// <summary>
        /// This constructor leaves _navigation, _sugestoesCompra and GerarCotacaoCompraCommand
        /// unset.
        /// </summary>
        public ImportacaoParcialCotacaoCompraViewModel()
        {
        }

        public ImportacaoParcialCotacaoCompraViewModel(SugestoesCompraDto dto, NavigationBase navigation)
        {
            _sugestoesCompra = dto;
            _navigation = navigation;
            GerarCotacaoCompraCommand = new DelegateCommand(GerarCotacaoCompra, PodeGerarCotacaoCompra);
        }

        public ICommand GerarCotacaoCompraCommand { get; set; }

        public IEnumerable<SugestaoCompraDto> SugestoesCompra
        {
            get => GetProperty(() => SugestoesCompra);
            set => SetProperty(() => SugestoesCompra, value);
        }

        private bool PodeGerarCotacaoCompra()
        {
            // The command cannot execute on a null or empty list, so a quotation is only built
            // when there is at least one suggestion.
            return SugestoesCompra != null && SugestoesCompra.Any();
        }

        private void GerarCotacaoCompra()
        {
            try
            {
                LoaderProcessoService.MostrarLoader("Processando...");
                CotacaoDto cotacaoDto = new CotacaoDto
                {
                    Itens = SugestoesCompra.ToListEmptyWhenNull().Select(CriarItemCotacao).ToList(),
                };
                DadosSistema.CarregarModulo("CotacaoModulo");

                (_navigation as ImportacaoParcialCotacaoCompraFichaViewModel)?.FecharAoRetornar();

                // Just before this, the ficha was flagged to close on return. If _navigation is
                // some other NavigationBase, that flagging is skipped.
                _navigation.Navegar("CotacaoFichaAdicionarView", _ => { }, new NavigationParameters
                {
                    { "CotacaoDto", cotacaoDto }
                });
                _navigation.Resolucao.Update();
            }
            catch (Exception exception)
            {
                // Errors from building the DTO, loading the module or navigating are shown here.
                // The finally block hides the loader on both paths.
                HelperException.ShowLastException(exception);
            }
            finally
            {
                LoaderProcessoService.EsconderLoader();
            }
        }

        private static ItemCotacaoDto CriarItemCotacao(SugestaoCompraDto sugestao)
        {
            // Null Grades gives an empty list. Only rows with QuantidadePedir above 0 become grade
            // items.
            List<GradeItemCotacaoDto> grades = sugestao.Grades.ToListEmptyWhenNull()
                .Where(x => x.QuantidadePedir > 0)
                .Select(x => new GradeItemCotacaoDto
                {
                    EstoqueReferencia = x.EstoqueReferencia,
                    Linha = x.Linha,
                    Coluna = x.Coluna,
                    CodigoBarras = x.CodigoBarras,
                    Quantidade = x.QuantidadePedir
                })
                .ToList();

            // Quantidade is the sum of the kept grades, so grades of 3 and 2 give 5. With no kept
            // grades, the suggestion's own QuantidadePedir is used instead.
            return new ItemCotacaoDto
            {
                ProdutoServicoEmpresaReferencia = sugestao.ProdutoEmpresaReferencia,
                Descricao = sugestao.ProdutoDescricao,
                CodigoInterno = sugestao.CodigoInterno,
                CodigoBarras = sugestao.CodigoBarras,
                UnidadeMedida = sugestao.UnidadeMedida,
                Marca = sugestao.Marca,
                Quantidade = grades.Any() ? grades.Sum(x => x.Quantidade) : sugestao.QuantidadePedir,
                IsItemLivre = false,
                Grades = grades
            };
        }

        public override void ProjectedAsViewModel()
        {
            // With no DTO the list becomes null, and AssumirQuantidadeMinima then has nothing to
            // change.
            SugestoesCompra = _sugestoesCompra?.SugestoesCompra;
            AssumirQuantidadeMinima();
        }

        private void AssumirQuantidadeMinima()
        {
            // Only the item-level QuantidadePedir is changed on the same objects the ficha passed
            // in. Grade quantities are left as they are, so a suggestion at 0 whose grades are all
            // 0 becomes an item with quantity 1 and no grades.
            foreach (SugestaoCompraDto dto in SugestoesCompra.ToListEmptyWhenNull().Where(x => x.QuantidadePedir <= 0))
            {
                dto.QuantidadePedir = 1;
            }
        }

        public string ToTituloLista()
        {
            return string.Empty;
        }

        public IFormulario CriarFormulario()
        {
            // The form is built from the DTO and navigation given to the constructor, not from the
            // current SugestoesCompra.
            return new ImportacaoParcialCotacaoCompraFormulario(_sugestoesCompra, _navigation);
        }

        public string ToTituloFicha()
        {
            return string.Empty;
        }
    }
}
