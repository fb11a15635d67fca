/*
 * Lets the user build the list of products offered in a room grouping. A search box turns typed
 * text or a barcode into one product, which can be added to or removed from an editable list that
 * is written back into an AgrupamentoQuartoDto. ItensDisponiveisQuartoAbaViewModel is the tab that
 * carries this view model under the "ITENS" header. A search either selects a single match
 * directly or opens ProdutoServicoListaView and gets the pick back through a callback; both paths
 * end in SelecionouProdutoServico, which arms the add step and moves focus. Itens is created only
 * in ProjectedAsViewModel, so the add, remove and update steps depend on it having run.
 */
using MelriRa.Application.Main.Dto;
using MelriRa.Application.Main.Dto.Cadastros.AgrupamentoQuarto;
using MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos;
using MelriRa.Infrastructure.Crosscutting.Dto;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Commands;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using Otus.Infraestrutura.Models;
using System;
using System.Collections.Generic;
using System.Linq;
using DevExpress.Mvvm;
using System.Linq.Expressions;
using MelriRa.Infrastructure.Crosscutting.Helper;
using Otus.Infraestrutura.Services;
using System.Windows;
using System.Windows.Input;
using Otus.Infraestrutura.ViewModels;
using MelriRa.Distributed.Wcf.Main.Contracts.CadastrosModulo;
using System.Threading.Tasks;
using Otus.Infraestrutura;

namespace Otus.Modulo.AgrupamentoQuartos.ViewModels
{
    /// <summary>
    /// Passes the "ITENS" header, a descriptive title and the wrapped view model to
    /// AbaAuxiliarViewModelBase and adds no behaviour of its own.
    /// </summary>
    public class ItensDisponiveisQuartoAbaViewModel : AbaAuxiliarViewModelBase
    {
        public ItensDisponiveisQuartoAbaViewModel(IViewModelDtoBase viewModel) : base("ITENS", "Itens disponíveis no quarto", viewModel)
        {
            
        }
    }

    public class ItensDisponiveisQuartoViewModel : ViewModelDtoBase<IEnumerable<ProdutoServicoEmpresaDto>>
    {
        /// <summary>
        /// Used only by ProcessarRetornoPesquisa, to open the product list when a search does not
        /// give exactly one match.
        /// </summary>
        public readonly NavigationBase _navigation;

        public ItensDisponiveisQuartoViewModel(IEnumerable<ProdutoServicoEmpresaDto> dtos, NavigationBase navigationBase) : base(dtos)
        {
            _navigation = navigationBase;

            PesquisarProdutoServicoCommand = new DelegateCommand(PesquisarProduto);
            // Add is enabled by PodeAdicionarItem; remove is enabled by PodeRemoverItem, which
            // receives the command parameter (the row to remove).
            AdicionarItemCommand = new DelegateCommand(AdicionarItem, PodeAdicionarItem);
            RemoverItemCommand = new DelegateCommand<object>(RemoverItem, PodeRemoverItem);
            MudarFocoAdicionarCommand = new DelegateCommand(MudarFocoPreco);
        }

        public Lista<ProdutoServicoEmpresaDto> Itens
        {
            get { return GetProperty(() => Itens); }
            set { SetProperty(() => Itens, value); }
        }

        /// <summary>
        /// Search box text; after a selection it holds the product's ToText, and it is cleared
        /// after an add, on a duplicate and when the search fails.
        /// </summary>
        public string InformacaoPesquisa
        {
            get { return GetProperty(() => InformacaoPesquisa); }
            set { SetProperty(() => InformacaoPesquisa, value);}
        }

        /// <summary>
        /// Selection waiting to be added; a ProdutoServicoEmpresaDtoNull instance stands for no
        /// selection and is what PodeAdicionarItem checks against.
        /// </summary>
        public ProdutoServicoEmpresaDto ProdutoServicoEmpresa
        {
            get { return GetProperty(() => ProdutoServicoEmpresa); }
            set { SetProperty(() => ProdutoServicoEmpresa, value); }
        }

        private async void PesquisarProduto()
        {
            try
            {
                string informacao = HelperString.ToStringEmptyWhenNull(InformacaoPesquisa);

                // Text such as "3*7891234" is cut to the part after the first '*' ("7891234");
                // with several '*', only the segment between the first and second is kept.
                if(informacao.Contains("*"))
                {
                    informacao = HelperString.ToStringEmptyWhenNull(informacao.Split('*')[1]);
                }

                // When a code comes back here it replaces the typed text in the query; otherwise
                // the raw text is searched.
                string codigoInterno = ProcessarCodigoDeBarrasService.RetornarCodigoInternoDoCodigoBarras(informacao);

                // Page 1 with size 2: two rows are enough to tell a single match from several,
                // which is all ProcessarRetornoPesquisa distinguishes.
                PesquisaDto objetoPesquisa = new PesquisaDto()
                {
                    Informacao = new PesquisaProdutoServicoDto() { Informacao = HelperObject.IsNotNull(codigoInterno) ? codigoInterno : informacao },
                    Pagina = 1,
                    Tamanho = 2
                };

                // Blank text skips the remote call and goes straight to the list view with an
                // empty result.
                if (!HelperString.IsNullOrEmpty(informacao))
                {
                    var listaPesquisa = await DadosSistema.GetService()
                        .Canal<IProdutoServicoModuleService, Task<PaginaEntityDto>>(service => service.PesquisarAtivosAsync(objetoPesquisa));

                    ProcessarRetornoPesquisa(listaPesquisa.Lista.OfType<ProdutoServicoEmpresaDto>(), informacao);
                }
                else
                {
                    ProcessarRetornoPesquisa(new List<ProdutoServicoEmpresaDto>(), informacao);
                }
            }
            catch (Exception e)
            {
                // Any failure, including the non-product rejection thrown by
                // SelecionouProdutoServico, clears the search text and shows the message.
                InformacaoPesquisa = string.Empty;
                DialogoFactory.MostrarDialogoConfirma(e.Message, false);
            }
        }

        /// <summary>
        /// Exactly one result is selected at once; zero or two results open ProdutoServicoListaView
        /// with the search text as a parameter so the user can choose.
        /// </summary>
        private void ProcessarRetornoPesquisa(IEnumerable<ProdutoServicoEmpresaDto> resultado, string informacaoPesquisa)
        {
            List<ProdutoServicoEmpresaDto> lista = resultado.ToListEmptyWhenNull();

            if (lista.Count == 1)
            {
                SelecionouProdutoServico(lista.FirstOrDefault());
            }
            else
            {
                // The callback stored in this parameter sends the user's pick to
                // SelecionouProdutoServico, the same step a single match takes.
                ProdutoServicoCommandParameter = new SelecaoCommandParameter<ProdutoServicoEmpresaDto>("ProdutoServicoListaView", CallbackSelecaoProdutoServicoCommandParameter, true);
                ProdutoServicoCommandParameter.Parametros.Add("InformacaoPesquisa", informacaoPesquisa);

                _navigation.Navegar("ProdutoServicoListaView", (_) => { }, ProdutoServicoCommandParameter.Parametros);
            }
        }

        public SelecaoCommandParameter<ProdutoServicoEmpresaDto> ProdutoServicoCommandParameter { get; set; }
        protected void CallbackSelecaoProdutoServicoCommandParameter(ProdutoServicoEmpresaDto produtoServico)
        {
            SelecionouProdutoServico(produtoServico);
        }

        /// <summary>
        /// Focus flags are flipped rather than set to true, so each call changes the value even
        /// when the flag is already true.
        /// </summary>
        public bool FocoAdicionarProduto
        {
            get { return GetProperty(() => FocoAdicionarProduto); }
            set { SetProperty(() => FocoAdicionarProduto, value); }
        }

        public bool FocoDescricaoItem
        {
            get { return GetProperty(() => FocoDescricaoItem); }
            set { SetProperty(() => FocoDescricaoItem, value); }
        }

        protected void SelecionouProdutoServico(ProdutoServicoEmpresaDto produtoServicoEmpresa)
        {
            // Only entries whose ProdutoServico.Produto is exactly a ProdutoDto pass; any other
            // kind throws with a message asking for a 'Produto'.
            if(!HelperObject.IsExactlyObject<ProdutoDto>(produtoServicoEmpresa.ProdutoServico.Produto))
            {
                throw new Exception("Selecione um cadastro do tipo 'Produto'.");
            }

            ProdutoServicoEmpresa = produtoServicoEmpresa;
            InformacaoPesquisa = ((BaseDto)produtoServicoEmpresa).ToText;
            PodeFocoAdicionar = true;
        }

        public bool PodeFocoAdicionar
        {
            get { return GetProperty(() => PodeFocoAdicionar); }
            // MudarFoco is the SetProperty callback, so changing this flag moves focus: true
            // toward the add control, false back to the description box.
            set { SetProperty(() => PodeFocoAdicionar, value, MudarFoco); }
        }

        private void MudarFoco()
        {
            if (PodeFocoAdicionar)
            {
                MudarFocoPreco();
            }
            else
            {
                // Both branches wait 100 ms through DormirAsync before flipping their focus flag.
                DormirAsync(100, o =>
                {
                    FocoDescricaoItem = !FocoDescricaoItem;
                });
            }
        }

        private void MudarFocoPreco()
        {
            DormirAsync(100, o =>
            {
                FocoAdicionarProduto = !FocoAdicionarProduto;
            });
        }

        private bool PodeAdicionarItem()
        {
            return HelperObject.IsNot<ProdutoServicoEmpresaDtoNull>(ProdutoServicoEmpresa);
        }

        private void AdicionarItem()
        {
            try
            {
                // Duplicates are found by Id: picking a product already in Itens shows a message,
                // clears the selection and search text and leaves the list unchanged.
                if(Itens.Itens.Any(x => x.Id.Equals(ProdutoServicoEmpresa.Id)))
                {
                    DialogoFactory.MostrarDialogoConfirma(string.Format("O produto {0} já está na lista.", ProdutoServicoEmpresa.ProdutoServico.Descricao), false);
                    ProdutoServicoEmpresa = new ProdutoServicoEmpresaDtoNull();
                    InformacaoPesquisa = string.Empty;
                    FocoDescricaoItem = true;
                    return;
                }

                Itens.Adicionar(ProdutoServicoEmpresa);

                InformacaoPesquisa = string.Empty;
                FocoDescricaoItem = true;
                FocoAdicionarProduto = false;
                // Setting this to false can run MudarFoco through the setter callback; the
                // explicit call below then flips FocoDescricaoItem again after 100 ms.
                PodeFocoAdicionar = false;
                // Resetting to the placeholder disables AdicionarItemCommand until the next
                // selection.
                ProdutoServicoEmpresa = new ProdutoServicoEmpresaDtoNull();

                MudarFoco();
            }
            catch (Exception ex)
            {
                HelperException.ShowLastException(ex); 
            }
        }

        private bool PodeRemoverItem(object item)
        {
            // Only a ProdutoServicoEmpresaDto parameter enables removal; null or any other object
            // disables it.
            return item is ProdutoServicoEmpresaDto;
        }

        private void RemoverItem(object item)
        {
            try
            {
                ProdutoServicoEmpresaDto itemRemover = item as ProdutoServicoEmpresaDto;

                Itens.Remover(itemRemover);
            }
            catch (Exception ex)
            {
                HelperException.ShowLastException(ex);
            }
            finally
            {
                // The loader is hidden whether or not the removal threw.
                LoaderProcessoService.EsconderLoader();
            }
        }


        public override void ProjectedAsViewModel()
        {
            // A fresh Lista is filled from the incoming Dto collection, and the selection starts
            // as the empty placeholder.
            Itens = new Lista<ProdutoServicoEmpresaDto>();
            Itens.Adicionar(Dto);
            ProdutoServicoEmpresa = new ProdutoServicoEmpresaDtoNull();
        }

        public override void AtualizarDto<T>(ref T dto)
        {
            AgrupamentoQuartoDto agrupamentoDto = dto as AgrupamentoQuartoDto;

            // A target that is not an AgrupamentoQuartoDto is left untouched and the base update
            // is skipped.
            if(agrupamentoDto == null)
            {
                return;
            }

            // The grouping receives the current Itens collection, including every add and remove
            // made in this view.
            agrupamentoDto.Itens = Itens.Itens;

            base.AtualizarDto(ref agrupamentoDto);
        }

        public ICommand PesquisarProdutoServicoCommand { get; set; }
        public ICommand AdicionarItemCommand { get; }
        public ICommand RemoverItemCommand { get; }
        public ICommand MudarFocoAdicionarCommand { get; }
    }
}
