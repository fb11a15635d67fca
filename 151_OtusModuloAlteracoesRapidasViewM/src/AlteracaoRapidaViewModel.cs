/*
 * Main view model of the quick-change form. It lists the possible origins of a change, tracks
 * which one is selected, and writes that selection into the DTO. ProjectedAsViewModel builds the
 * origin list and hooks its events. Choosing the selected-products origin subscribes to
 * SelecionouProdutosServicosEvent and navigates to ProdutoServicoSelecionadoView, and the
 * published ids fill IdsProdutosServicosSelecionados. AtualizarDto copies the selected origin's
 * filter and target fields into the DTO, and Dispose unhooks the handlers and disposes the
 * origins' field lists.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Otus.Infraestrutura.Models;
using Otus.Infraestrutura.ViewModels;
using Otus.Modulo.AlteracoesRapidas.Events;
using Otus.Modulo.AlteracoesRapidas.Views;
using MelriRa.Application.Main.Dto.Auxiliares.AlteracoesRapidas;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using Otus.Modulo.AlteracoesRapidas.ViewModels.Origens;
using Prism.Regions;
using IFormulario = MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces.IFormulario;

namespace Otus.Modulo.AlteracoesRapidas.ViewModels
{
    public class AlteracaoRapidaViewModel : ViewModelDtoBase<AlteracaoRapidaDto>, IViewModelPrincipal, IViewModelTitulo, IViewModelDtoBase, IViewModelBase
    {
        #region Fields

        private OrigemProdutoServico _produtoServico;
        private readonly Action<string, Action<NavigationResult>, NavigationParameters> _navegarAction;
        /// <summary>
        /// Subscription to FinalizouAlteracoesEvent, released in Dispose.
        /// </summary>
        private IDisposable _disposable;

        #endregion

        #region Propriedades

        public Lista<OrigemViewModel> Origens
        {
            get { return GetProperty(() => Origens); }
            set { SetProperty(() => Origens, value); }
        }

        /// <summary>
        /// Ids received from SelecionouProdutosServicosEvent; reset to an empty list whenever
        /// another origin is chosen.
        /// </summary>
        public List<string> IdsProdutosServicosSelecionados
        {
            get { return GetProperty(() => IdsProdutosServicosSelecionados); }
            set { SetProperty(() => IdsProdutosServicosSelecionados, value); }
        }

        public string QuantidadeProdutosServicosSelecionadosToText
        {
            get { return GetProperty(() => QuantidadeProdutosServicosSelecionadosToText); }
            set { SetProperty(() => QuantidadeProdutosServicosSelecionadosToText, value); }
        }

        #endregion

        #region Constructors

        /// <summary>
        /// Leaves the navigation action null and subscribes to nothing, so CriarFormulario and
        /// choosing the selected-items origin need the other constructor.
        /// </summary>
        public AlteracaoRapidaViewModel()
        {
        }

        public AlteracaoRapidaViewModel(AlteracaoRapidaDto dto, Action<string, 
            Action<NavigationResult>, NavigationParameters> navegarAction) : base(dto)
        {
            _navegarAction = navegarAction;
            // Origens is null until ProjectedAsViewModel runs, hence the null-conditional when the
            // event arrives early.
            _disposable = DadosSistema.GetEventPublisher().GetEvent<FinalizouAlteracoesEvent>().Subscribe(
                x =>
                {
                    Origens?.PosicionarNoPrimeiro();
                }
            );
        }

        #endregion

        #region Methods

        public override void ProjectedAsViewModel()
        {
            // Kept in a field so Dispose can remove its PropertyChanged handler.
            _produtoServico = new OrigemProdutoServico(Dto.UnidadesMedida);
            _produtoServico.PropertyChanged += ProdutoServicoOnPropertyChanged;

            Origens = new Lista<OrigemViewModel>();

            // Insertion order decides what PosicionarNoPrimeiro selects, so the product/service
            // origin is the default.
            Origens.Adicionar(_produtoServico);
            Origens.Adicionar(new OrigemRecebimento());
            Origens.Adicionar(new OrigemPessoa(Dto.Contas));
            Origens.Adicionar(new OrigemProdutoServicoSelecionados(Dto.UnidadesMedida));

            Origens.PosicionarNoPrimeiro();

            Origens.PropertyChanged += OrigensOnPropertyChanged;
            Origens.AlterouItemSelecionadoEvent += OrigensOnAlterouItemSelecionadoEvent;
        }

        /// <summary>
        /// Changes in the product/service origin or in the list itself raise Valid again so
        /// bindings re-read it.
        /// </summary>
        private void ProdutoServicoOnPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs propertyChangedEventArgs)
        {
            RaisePropertyChanged(() => Valid);
        }

        private void OrigensOnPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs propertyChangedEventArgs)
        {
            RaisePropertyChanged(() => Valid);
        }
        
        private void OrigensOnAlterouItemSelecionadoEvent(object sender, OrigemViewModel viewModel)
        {
            var origens = sender as Lista<OrigemViewModel>;

            // The selected-items origin opens ProdutoServicoSelecionadoView and waits for its
            // selection event; any other origin clears the ids and shows "Nenhum item
            // selecionado".
            if (origens.IsNotNull() && origens.ItemSelecionado.Is<OrigemProdutoServicoSelecionados>())
            {
                DadosSistema.GetEventPublisher().GetEvent<SelecionouProdutosServicosEvent>().Subscribe(
                    x =>
                    {
                        // A non-empty list replaces the ids and sets the count text: 1 id gives "1
                        // item selecionado", 3 give "3 itens selecionados". An empty list sends
                        // the selection back to the first origin.
                        if (x.Ids.Any())
                        {
                            IdsProdutosServicosSelecionados = new List<string>();
                            IdsProdutosServicosSelecionados.AddRange(x.Ids);

                            var mensagem = IdsProdutosServicosSelecionados.Count == 1 ?
                                $"{IdsProdutosServicosSelecionados.Count} item selecionado" :
                                $"{IdsProdutosServicosSelecionados.Count} itens selecionados";

                            QuantidadeProdutosServicosSelecionadosToText = mensagem;
                        }
                        else
                        {
                            Origens.PosicionarNoPrimeiro();
                        }
                    }
                );

                // Opens the selection view by type name with empty parameters and ignores the
                // navigation result.
                _navegarAction.Invoke(typeof(ProdutoServicoSelecionadoView)
                        .Name, result => { }, new NavigationParameters());
            }
            else
            {
                IdsProdutosServicosSelecionados = new List<string>();
                QuantidadeProdutosServicosSelecionadosToText = "Nenhum item selecionado";
            }
        }

        /// <summary>
        /// Fills the DTO from the selected origin: Origem; the chosen filter field, or a new
        /// CampoBooleanDto when none is chosen; the target field; and the ids, defaulting to an
        /// empty list. Then it defers to the base.
        /// </summary>
        public override void AtualizarDto<T>(ref T dto)
        {
            var alteracaoRapidaDto = dto as AlteracaoRapidaDto;

            if (dto.IsNull())
            {
                return;
            }

            alteracaoRapidaDto.Origem = Origens.ItemSelecionado.ObterOrigem();
            alteracaoRapidaDto.PesquisarPor = Origens.ItemSelecionado.CamposFiltro.PossuiItemSelecionado ? 
                Origens.ItemSelecionado.CamposFiltro.ItemSelecionado.ObterDto() : new CampoBooleanDto();
            alteracaoRapidaDto.AlterarPara = Origens.ItemSelecionado.CamposAlterar.ItemSelecionado.ObterDto();
            alteracaoRapidaDto.IdsProdutosServicosSelecionados = IdsProdutosServicosSelecionados ?? new List<string>();

            base.AtualizarDto(ref alteracaoRapidaDto);
        }

        /// <summary>
        /// Releases the subscription and handlers, then disposes each origin's filter and target
        /// lists before the list itself and the base.
        /// </summary>
        public override void Dispose()
        {
            _disposable?.Dispose();
            _disposable = null;

            if (_produtoServico.IsNotNull())
            {
                _produtoServico.PropertyChanged -= ProdutoServicoOnPropertyChanged;
            }

            if (Origens.IsNotNull())
            {
                Origens.AlterouItemSelecionadoEvent -= OrigensOnAlterouItemSelecionadoEvent;
                Origens.PropertyChanged -= OrigensOnPropertyChanged;
               
                foreach (var origem in Origens.Itens)
                {
                    origem.CamposAlterar.Dispose();
                    origem.CamposFiltro.Dispose();
                }

                Origens.Dispose();
            }

            base.Dispose();
        }

        /// <summary>
        /// Hands on the Dto and navigation action, so the form's tab gets its own
        /// AlteracaoRapidaViewModel over the form's Dto.
        /// </summary>
        public IFormulario CriarFormulario()
        {
            return new AlteracaoRapidaFormulario(Dto, _navegarAction);
        }

        public string ToTituloLista()
        {
            return "Alterações rápida";
        }

        public string ToTituloFicha()
        {
            return "Alteração rápida";
        }

        #endregion
    }
}
