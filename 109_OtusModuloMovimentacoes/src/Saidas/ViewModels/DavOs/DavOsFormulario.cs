/*
 * Builds the DAV OS editing form as a set of tabs over one MovimentacaoDto: header, objects (or
 * animals when the system runs in pet mode), items, totals, payment and additional data. A rental
 * tab is added when the selected DAV OS type has code 1 and removed otherwise. This check runs at
 * construction and again whenever the header's type selection changes, and the handler is detached
 * in Dispose. The object and animal search methods are passed into the tab view models. Each one
 * opens navigation for an empty search or an ambiguous result, and sends a single service match
 * straight to the callback.
 */
using System;
using System.Threading.Tasks;
using MelriRa.Application.Main.Dto;
using MelriRa.Application.Main.Dto.Cadastros.Animais;
using MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos;
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Distributed.Wcf.Main.Contracts.CadastrosModulo;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using Otus.Infraestrutura.Interfaces;
using Otus.Modulo.Movimentacoes.Base.ViewModels.Abas;
using Otus.Modulo.Movimentacoes.Base.ViewModels.Totalizacoes;
using Otus.Modulo.Movimentacoes.Base.ViewModels.Transportes;
using MelriRa.Application.Main.Dto.Cadastros.Objetos;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Commands;
using Otus.Infraestrutura.Models;
using Otus.Modulo.Movimentacoes.Base.ViewModels;
using MelriRa.Infrastructure.Crosscutting.Dto;
using System.Linq;
using Otus.Modulo.Movimentacoes.Saidas.Helpers;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Validation;

namespace Otus.Modulo.Movimentacoes.Saidas.ViewModels.DavOs
{
    public class DavOsFormulario : MovimentacaoSaidaTransporteFormulario<DavOsViewModel, DocumentoAuxiliarTotalizacaoProdutoServicoViewModel, TransporteViewModel>
    {
        /// <summary>
        /// Navigation action used by both search methods to open a selection view with the given
        /// parameter.
        /// </summary>
        private readonly Action<object> _navegar;

        public DavOsFormulario(MovimentacaoDto dto, IWService service, IAutenticacaoService autenticacaoService, Action<string, Action<ProdutoServicoEmpresaDto>> pesquisarProdutoServico, Action<ISelecaoCommandParameter, Action> navegarEstoque, Action<object> navegar, NavigationBase navegarView) : base(dto, service, autenticacaoService, pesquisarProdutoServico, navegarEstoque, navegarView)
        {
            _navegar = navegar;

            // DadosSistema.IsPet chooses the second tab: objects for non-pet systems, animals for
            // pet systems; all other tabs are the same.
            if(!DadosSistema.IsPet) AdicionarProjetarAbas(new CabecalhoAbaViewModel(PrincipalViewModel),
                                                            new DavOsObjetosAbaViewModel(new DavOsObjetosViewModel(Dto, PesquisarObjeto)),
                                                            new ItensAbaViewModel(ItensViewModel),
                                                            new TotalizacaoAbaViewModel(TotalizacaoViewModel),
                                                            new PagamentoAbaViewModel(PagamentoViewModel),
                                                            new DadosAdicionaisAbaViewModel(new ObservacaoDocumentoAuxiliarViewModel(Dto)));
            else {
                AdicionarProjetarAbas(new CabecalhoAbaViewModel(PrincipalViewModel),
                                        new DavOsAnimaisAbaViewModel(new DavOsAnimaisViewModel(Dto, PesquisarAnimal)),
                                        new ItensAbaViewModel(ItensViewModel),
                                        new TotalizacaoAbaViewModel(TotalizacaoViewModel),
                                        new PagamentoAbaViewModel(PagamentoViewModel),
                                        new DadosAdicionaisAbaViewModel(new ObservacaoDocumentoAuxiliarViewModel(Dto)));
            }

            // Applies the rental rule to the type the DTO loaded with, before any user change.
            AdicionarAbaLocacao(Dto.TipoDavOs);
            // Keeps the rental tab in step with later type changes; the subscription is undone in
            // Dispose.
            PrincipalViewModel.TiposDavOs.AlterouItemSelecionadoEvent += PrincipalViewModelOnAlterouTipoDavOs;
        }

        private void PrincipalViewModelOnAlterouTipoDavOs(object sender, CodigoDescricaoDto codigoDescricaoDto)
        {
            AdicionarAbaLocacao(codigoDescricaoDto);
        }

        private void AdicionarAbaLocacao(CodigoDescricaoDto codigoDescricaoDto)
        {
            // Only code 1 inserts the rental tab. Any other code removes the first
            // DavOsLocacaoAbaViewModel found, and FirstOrDefault yields null when there is none.
            if (codigoDescricaoDto.Codigo == 1) InserirProjetarAba(new DavOsLocacaoAbaViewModel(new DavOsLocacaoViewModel(Dto)), true);
            else
                RemoverAba(Abas.FirstOrDefault(aba => aba is DavOsLocacaoAbaViewModel));
        }

        protected void PesquisarObjeto(string informacaoPesquisa, Action<ObjetoDto> callback, ISelecaoCommandParameter selecaoCommandParameter)
        {
            try
            {
                // The search text is stored on the parameter before branching, so a navigated
                // selection view receives it too.
                selecaoCommandParameter.AdicionarParametro("InformacaoPesquisa", informacaoPesquisa);
                if (string.IsNullOrWhiteSpace(informacaoPesquisa))
                    _navegar(selecaoCommandParameter);
                else
                {
                    // Waits synchronously on the async service call. A list with exactly one
                    // element goes straight to the callback; zero or several elements fall back to
                    // navigation.
                    var pagina = Service.Canal<IObjetoModuleService, Task<PaginaEntityDto>>(service => service.PesquisarAtivosAsync(informacaoPesquisa, 1, 2)).Result;
                    if (pagina.Lista.Count() == 1)
                        callback(pagina.Lista.FirstOrDefault() as ObjetoDto);
                    else
                        _navegar(selecaoCommandParameter);
                }
            }
            catch (Exception ex)
            {
                // Any failure in the search or navigation is shown to the user here instead of
                // propagating to the caller.
                HelperException.ShowLastException(ex);
            }
        }

        /// <summary>
        /// Same flow as PesquisarObjeto, but it queries the animal service and casts the single
        /// match to AnimalDto.
        /// </summary>
        protected void PesquisarAnimal(string informacaoPesquisa, Action<AnimalDto> callback, ISelecaoCommandParameter selecaoCommandParameter)
        {
            try
            {
                selecaoCommandParameter.AdicionarParametro("InformacaoPesquisa", informacaoPesquisa);
                if (string.IsNullOrWhiteSpace(informacaoPesquisa))
                    _navegar(selecaoCommandParameter);
                else
                {
                    var pagina = Service.Canal<IAnimalModuleService, Task<PaginaEntityDto>>(service => service.PesquisarAtivosAsync(informacaoPesquisa, 1, 2)).Result;
                    if (pagina.Lista.Count() == 1)
                        callback(pagina.Lista.FirstOrDefault() as AnimalDto);
                    else
                        _navegar(selecaoCommandParameter);
                }
            }
            catch (Exception ex)
            {
                HelperException.ShowLastException(ex);
            }
        }

        public override void Dispose()
        {
            // Unsubscribes before base disposal, so the header's type list no longer calls into
            // this form.
            PrincipalViewModel.TiposDavOs.AlterouItemSelecionadoEvent -= PrincipalViewModelOnAlterouTipoDavOs;
            base.Dispose();
        }
    }
}
