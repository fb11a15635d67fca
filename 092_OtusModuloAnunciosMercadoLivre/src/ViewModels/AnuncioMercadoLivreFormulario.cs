/*
 * Builds a tabbed form around one AnuncioDto, with tabs for main data, category, warranty and
 * images. The variation tab is added when the Dto has a grid, or later when the chosen product's
 * stock is a grid stock, and it is removed when the product stops being one. The measurement-table
 * tab is added and removed in response to an event raised by the variation view model. Category
 * changes go to the warranty view model and, when present, to the variation view model. Dispose
 * detaches the handlers that were attached.
 */
using System;
using System.Linq;
using MelriRa.Application.Main.Dto.MercadosLivres;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;

namespace Otus.Modulo.AnunciosMercadoLivre.ViewModels
{
    public class AnuncioMercadoLivreFormulario : FormularioEntity<AnuncioDto>
    {
        /// <summary>
        /// Built once in the constructor from the base's Dto and shared with the variation view
        /// model.
        /// </summary>
        private readonly AnuncioMercadoLivreCategoriaViewModel _categoriaViewModel;
        private readonly AnuncioMercadoLivreGarantiaViewModel _garantiaViewModel;
        private readonly AnuncioMercadoLivreViewModel _anuncioViewModel;
        private readonly AnuncioMercadoLivreImagensViewModel _imagensViewModel;

        /// <summary>
        /// Null whenever there is no variation tab; set in AdicionarAbaVariacao and cleared when
        /// the product stops being a grid.
        /// </summary>
        private AnuncioMercadoLivreVariacaoViewModel _variacaoViewModel;
        /// <summary>
        /// Last category id reported by the category tab, preferred over Dto.CategoriaId when the
        /// variation tab is created later.
        /// </summary>
        private string _categoriaIdAtual;

        public AnuncioMercadoLivreFormulario(AnuncioDto dto) : base(dto)
        {
            _anuncioViewModel = new AnuncioMercadoLivreViewModel(Dto);
            _garantiaViewModel = new AnuncioMercadoLivreGarantiaViewModel(Dto);
            _imagensViewModel = new AnuncioMercadoLivreImagensViewModel(Dto);
            _categoriaViewModel = new AnuncioMercadoLivreCategoriaViewModel(Dto);

            // Dispose detaches both of these subscriptions.
            _categoriaViewModel.AlterouCategoriaEvent += CategoriaViewModelOnAlterouCategoriaEvent;
            _anuncioViewModel.AlterouProdutoEvent += AlterouProdutoEvent;

            AdicionarProjetarAbas(new AnuncioMercadoLivreAbaViewModel(_anuncioViewModel),
                new AnuncioMercadoLivreCategoriaAbaViewModel(_categoriaViewModel),
                new AnuncioMercadoLivreGarantiaAbaViewModel(_garantiaViewModel),
                new AnuncioMercadoLivreImagensAbaViewModel(_imagensViewModel));

            // Ads loaded with a grid show the variation tab from the start.
            if (Dto.PossuiGrade)
            {
                AdicionarAbaVariacao();
            }
        }

        /// <summary>
        /// Creates the variation view model with references to the main, images and category view
        /// models, subscribes to its event, adds the tab, then pushes the current category to it.
        /// </summary>
        private void AdicionarAbaVariacao()
        {
            _variacaoViewModel = new AnuncioMercadoLivreVariacaoViewModel(Dto, _anuncioViewModel, _imagensViewModel,
                _categoriaViewModel);

            _variacaoViewModel.AlterouNecessidadeTabelaMedidasEvent += AlterouNecessidadeTabelaMedidasEvent;

            AdicionarProjetarAbas(new AnuncioMercadoLivreVariacaoAbaViewModel(_variacaoViewModel));

            // For example, if the category tab already reported "A", "A" is used even when
            // Dto.CategoriaId differs; if both are empty, no category is pushed.
            var categoriaId = HelperString.IsNullOrEmpty(_categoriaIdAtual) ? Dto.CategoriaId : _categoriaIdAtual;
            if (!HelperString.IsNullOrEmpty(categoriaId))
            {
                _variacaoViewModel.AlterouCategoria(categoriaId);
            }
        }

        /// <summary>
        /// Removes the table tab when it is no longer needed or there is no variation; otherwise
        /// inserts one only if none exists yet, so repeated events never add duplicates.
        /// </summary>
        private void AlterouNecessidadeTabelaMedidasEvent(object sender, bool precisaCriar)
        {
            var aba = Abas.FirstOrDefault(x => x.Is<AnuncioMercadoLivreTabelaMedidasAbaViewModel>());

            if (!precisaCriar || _variacaoViewModel == null)
            {
                RemoverAbaTabelaMedidas(aba);
                return;
            }
            if (aba != null)
            {
                return;
            }

            InserirProjetarAba(new AnuncioMercadoLivreTabelaMedidasAbaViewModel(new AnuncioMercadoLivreTabelaMedidasViewModel(Dto, _variacaoViewModel)), false);
        }

        /// <summary>
        /// If the tab being removed is selected, selection moves to the variation tab first, when
        /// that tab exists.
        /// </summary>
        private void RemoverAbaTabelaMedidas(IAbaViewModelBase aba)
        {
            if (aba == null)
            {
                return;
            }

            var novaAba = Abas.FirstOrDefault(x => x.Is<AnuncioMercadoLivreVariacaoAbaViewModel>());

            if (AbaSelecionada == Abas.IndexOf(aba) && novaAba != null)
            {
                AbaSelecionada = Abas.IndexOf(novaAba);
            }

            RemoverAba(aba);
        }
        
        /// <summary>
        /// A stock that passes the EstoqueGradeDto check adds the variation tab once; any other
        /// stock tears the grid tabs down.
        /// </summary>
        private void AlterouProdutoEvent(object sender, MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos.EstoqueDto estoque)
        {
            if (estoque.IsExactlyObject<MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos.EstoqueGradeDto>())
            {
                if (Abas.Any(x => x.Is<AnuncioMercadoLivreVariacaoAbaViewModel>()))
                {
                    return;
                }

                AdicionarAbaVariacao();
                return;
            }

            // Selection moves to the first tab before the grid tabs go, so it does not rest on a
            // removed tab.
            PosicionarNaPrimeiraAba();
            RemoverAbaTabelaMedidas(Abas.FirstOrDefault(x => x.Is<AnuncioMercadoLivreTabelaMedidasAbaViewModel>()));
            if (_variacaoViewModel != null)
            {
                // Unsubscribing before dropping the reference stops the discarded view model from
                // calling back into this form.
                _variacaoViewModel.AlterouNecessidadeTabelaMedidasEvent -= AlterouNecessidadeTabelaMedidasEvent;    
            }            
            RemoverAba(Abas.FirstOrDefault(x => x.Is<AnuncioMercadoLivreVariacaoAbaViewModel>()));
            _variacaoViewModel = null;
        }

        /// <summary>
        /// Each time the variation tab is selected, its measurement tables are revised.
        /// </summary>
        protected override void OnAlterouAbaSelecionadaEvent(IAbaViewModelBase e)
        {
            base.OnAlterouAbaSelecionadaEvent(e);

            if (_variacaoViewModel != null && e.Is<AnuncioMercadoLivreVariacaoAbaViewModel>())
            {
                _variacaoViewModel.RevisarTabelasMedida();
            }
        }

        /// <summary>
        /// Stores the id for a later variation tab, then forwards it to the warranty view model and
        /// to the variation view model when one exists.
        /// </summary>
        private void CategoriaViewModelOnAlterouCategoriaEvent(object sender, string categoryId)
        {
            _categoriaIdAtual = categoryId;
            _garantiaViewModel.AlterouCategoria(categoryId);

            if (_variacaoViewModel == null) return;

            _variacaoViewModel.AlterouCategoria(categoryId);
        }

        /// <summary>
        /// Detaches the handlers attached in the constructor and, if a variation view model exists,
        /// its handler.
        /// </summary>
        public override void Dispose()
        {
            _categoriaViewModel.AlterouCategoriaEvent -= CategoriaViewModelOnAlterouCategoriaEvent;
            _anuncioViewModel.AlterouProdutoEvent -= AlterouProdutoEvent;
            if (_variacaoViewModel != null)
            {
                _variacaoViewModel.AlterouNecessidadeTabelaMedidasEvent -= AlterouNecessidadeTabelaMedidasEvent;
            }
        }
    }
}
