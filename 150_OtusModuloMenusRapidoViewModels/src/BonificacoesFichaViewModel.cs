/*
 * Edits one shared list of bonus items for one or more menu group items. The user searches for a
 * product, adds it with a screen description and a quantity range, then reorders, removes or
 * inspects the entries. The constructor merges the bonus lists of all the given group items into a
 * single working list and takes the group minimum and maximum from the first one. A search either
 * selects a lone match directly or opens a list view whose callback runs the same selection
 * checks. Nothing is written back until Gravar, which renumbers the order and gives the list and
 * the limits to every group item.
 */
namespace Otus.Modulo.MenusRapido.ViewModels
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Threading.Tasks;
    using System.Windows;
    using System.Windows.Input;
    using DevExpress.Mvvm;
    using MelriRa.Application.Main.Dto;
    using MelriRa.Application.Main.Dto.Cadastros.MenusRapido;
    using MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos;
    using MelriRa.Distributed.Wcf.Main.Contracts.CadastrosModulo;
    using MelriRa.Infrastructure.Crosscutting.Enum;
    using MelriRa.Infrastructure.Crosscutting.Helper;
    using MelriRa.Infrastructure.Crosscutting.Mvvm;
    using MelriRa.Infrastructure.Crosscutting.Mvvm.Attributes;
    using MelriRa.Infrastructure.Crosscutting.Mvvm.Commands;
    using MelriRa.Infrastructure.Crosscutting.ViewModel;
    using Otus.Infraestrutura.Models;
    using Otus.Infraestrutura.Services;

    public class BonificacoesFichaViewModel : ViewModelValidationBase
    {
        private readonly NavigationBase _navegar;
        /// <summary>
        /// Group items whose Dto receives the edited bonuses and limits in Gravar; all of them end
        /// up with the same content.
        /// </summary>
        private readonly IEnumerable<ItemGrupoMenuViewModel> _itens;

        public BonificacoesFichaViewModel(IEnumerable<ItemGrupoMenuViewModel> itens, ViewModelValidationBase viewmodel, NavigationBase navegar)
        {
            this._itens = itens;
            this._navegar = navegar;
            this.FichaViewModel = viewmodel;
            // The add command is enabled only while PodeAdicionar holds, that is, while a
            // description and a product are both set.
            this.AdicionarCommand = new DelegateCommand(this.Adicionar, this.PodeAdicionar);
            // The null check on Itens matters because the move commands are built before Itens is
            // assigned further down in this constructor.
            this.MoverParaCimaCommand = new DelegateCommand(() => this.Itens.MoverParaCima(), () => this.Itens.IsNotNull() && this.Itens.PodeMoverParaCima());
            this.MoverParaBaixoCommand = new DelegateCommand(() => this.Itens.MoverParaBaixo(), () => this.Itens.IsNotNull() && this.Itens.PodeMoverParaBaixo());
            this.RemoverItemCommand = new DelegateCommand<ItemAdicionalMenuRapidoDto>(this.RemoverItem);
            this.CopiarProdutoEmpresaReferenciaItemCommand = new AsyncCommand<ItemAdicionalMenuRapidoDto>(this.CopiarProdutoEmpresaReferenciaItem, x => true);
            this.PesquisarProdutoServicoCommand = new DelegateCommand(this.PesquisarProduto);
            this.Itens = new MelriRa.Infrastructure.Crosscutting.Mvvm.Lista<ItemAdicionalMenuRapidoDto>();
            // The bonuses of every group item are concatenated with no de-duplication. They are
            // then ordered by Ordem, and because OrderBy is stable, entries with equal Ordem keep
            // their source order.
            this.Itens.Adicionar(itens.SelectMany(x => x.Dto.Bonificacoes).OrderBy(x => x.Ordem));
            this.Itens.PosicionarNoPrimeiro();
            // At least one group item is required: on an empty sequence FirstOrDefault yields null
            // and reading Dto throws. Minimo and Maximo are the group-level limits, separate from
            // the per-item QuantidadeMinima and QuantidadeMaxima.
            this.Minimo = this._itens.FirstOrDefault().Dto.QuantidadeMinima;
            this.Maximo = this._itens.FirstOrDefault().Dto.QuantidadeMaxima;
        }

        public ViewModelValidationBase FichaViewModel
        {
            get { return this.GetProperty(() => this.FichaViewModel); }
            set { this.SetProperty(() => this.FichaViewModel, value); }
        }

        [Valid]
        public MelriRa.Infrastructure.Crosscutting.Mvvm.Lista<ItemAdicionalMenuRapidoDto> Itens
        {
            get { return this.GetProperty(() => this.Itens); }
            set { this.SetProperty(() => this.Itens, value); }
        }

        public ProdutoServicoEmpresaDto ProdutoEmpresa
        {
            get { return this.GetProperty(() => this.ProdutoEmpresa); }
            set { this.SetProperty(() => this.ProdutoEmpresa, value); }
        }

        public string DescricaoTela
        {
            get { return this.GetProperty(() => this.DescricaoTela); }
            set { this.SetProperty(() => this.DescricaoTela, value); }
        }

        /// <summary>
        /// Quantity bounds for the item about to be added; Adicionar copies them into the new entry
        /// and then resets them to zero.
        /// </summary>
        public decimal QuantidadeMinima
        {
            get { return this.GetProperty(() => this.QuantidadeMinima); }
            set { this.SetProperty(() => this.QuantidadeMinima, value); }
        }

        public decimal QuantidadeMaxima
        {
            get { return this.GetProperty(() => this.QuantidadeMaxima); }
            set { this.SetProperty(() => this.QuantidadeMaxima, value); }
        }

        /// <summary>
        /// Group-level limits that Gravar writes to every group item.
        /// </summary>
        public int Minimo
        {
            get { return this.GetProperty(() => this.Minimo); }
            set { this.SetProperty(() => this.Minimo, value); }
        }

        public int Maximo
        {
            get { return this.GetProperty(() => this.Maximo); }
            set { this.SetProperty(() => this.Maximo, value); }
        }

        /// <summary>
        /// Focus flags bound to the view so it can move the cursor between the description field
        /// and the product search field.
        /// </summary>
        public bool FocoNaDescricaoTela
        {
            get { return this.GetProperty(() => this.FocoNaDescricaoTela); }
            set { this.SetProperty(() => this.FocoNaDescricaoTela, value); }
        }

        public bool FocoNaBuscaProduto
        {
            get { return this.GetProperty(() => this.FocoNaBuscaProduto); }
            set { this.SetProperty(() => this.FocoNaBuscaProduto, value); }
        }

        public string InformacaoPesquisa
        {
            get { return this.GetProperty(() => this.InformacaoPesquisa); }
            set { this.SetProperty(() => this.InformacaoPesquisa, value); }
        }

        private void RemoverItem(ItemAdicionalMenuRapidoDto obj)
        {
            this.Itens.Remover(obj);
            // The list instance itself does not change on removal, so the notification is raised
            // by hand to refresh bindings on Itens.
            this.RaisePropertyChanged(() => this.Itens);
        }

        private Task CopiarProdutoEmpresaReferenciaItem(ItemAdicionalMenuRapidoDto obj)
        {
            // The work is queued on a task but immediately marshalled to the main thread. There it
            // loads the referenced product by id and shows its internal code, description and
            // characteristic in a dialog.
            return Task.Factory.StartNew(() => 
            {
                ThreadPrincipal.Executar(() => 
                {
                    ProdutoServicoEmpresaDto produtoEmpresa = DadosSistema.GetService().Canal<IProdutoServicoModuleService, IEnumerable<ProdutoServicoEmpresaDto>>(service => service.ObterProdutoServicoEmpresaPorId(new[] { obj.ProdutoEmpresaReferencia })).FirstOrDefault();
                    DialogoFactory.MostrarDialogoConfirma(
                        $"Código interno: {produtoEmpresa.ProdutoServico.CodigoInterno}\n" +
                        $"Descrição no estoque: {produtoEmpresa.ProdutoServico.Descricao}\n" +
                        $"Característica: {produtoEmpresa.ProdutoServico.Caracteristica}", false, HorizontalAlignment.Left);
                });
            });
        }

        private void Adicionar()
        {
            // PodeAdicionar guarantees ProdutoEmpresa is non-null here, so reading its Id is safe
            // while the command respects CanExecute.
            this.Itens.Adicionar(new ItemAdicionalMenuRapidoDto()
            {
                ProdutoEmpresaReferencia = this.ProdutoEmpresa.Id,
                DescricaoTela = this.DescricaoTela,
                QuantidadeMinima = this.QuantidadeMinima,
                QuantidadeMaxima = this.QuantidadeMaxima
            });
            // Clears the input fields so the next item starts from an empty form.
            this.DescricaoTela = string.Empty;
            this.InformacaoPesquisa = string.Empty;
            this.ProdutoEmpresa = null;
            this.QuantidadeMinima = decimal.Zero;
            this.QuantidadeMaxima = decimal.Zero;
            this.RaisePropertyChanged(() => this.Itens);
            // Toggling instead of assigning true makes the value always change, so a change
            // notification fires even when the flag was already true.
            this.FocoNaBuscaProduto = !this.FocoNaBuscaProduto;
        }

        private bool PodeAdicionar()
        {
            return !string.IsNullOrWhiteSpace(this.DescricaoTela) && this.ProdutoEmpresa.IsNotNull();
        }

        private async void PesquisarProduto()
        {
            // Because this is async void, every failure is caught here: the search text is cleared
            // and the message is shown in a dialog.
            try
            {
                string informacao = HelperString.ToStringEmptyWhenNull(this.InformacaoPesquisa);
                // Only the text after the first '*' is kept. For example, "3*789" becomes "789"
                // and "a*b*c" becomes "b".
                if (informacao.Contains("*"))
                {
                    informacao = HelperString.ToStringEmptyWhenNull(informacao.Split('*')[1]);
                }
                // When the barcode service returns a non-null internal code, that code is
                // searched; otherwise the typed text is used as is. One page of up to 100 results
                // is requested.
                string codigoInterno = ProcessarCodigoDeBarrasService.RetornarCodigoInternoDoCodigoBarras(informacao);
                PesquisaDto objetoPesquisa = new PesquisaDto()
                {
                    Informacao = new PesquisaProdutoServicoDto()
                    {
                        Informacao = codigoInterno.IsNotNull() ? codigoInterno : informacao
                    },
                    Pagina = (short)1,
                    Tamanho = (short)100
                };
                // Empty text skips the server call and passes an empty list on, which leads to the
                // product list view.
                if (!HelperString.IsNullOrEmpty(informacao))
                {
                    PaginaEntityDto paginaResult = await DadosSistema.GetService().Canal<IProdutoServicoModuleService, Task<PaginaEntityDto>>(service => service.PesquisarAtivosAsync(objetoPesquisa));
                    this.ProcessarRetornoPesquisa(paginaResult.Lista.OfType<ProdutoServicoEmpresaDto>(), informacao);
                }
                else
                {
                    this.ProcessarRetornoPesquisa(new List<ProdutoServicoEmpresaDto>(), informacao);
                }
            }
            catch (Exception ex)
            {
                this.InformacaoPesquisa = string.Empty;
                DialogoFactory.MostrarDialogoConfirma(ex.Message);
            }
        }

        private void ProcessarRetornoPesquisa(IEnumerable<ProdutoServicoEmpresaDto> resultado, string informacaoPesquisa)
        {
            var listaResultado = resultado.ToListEmptyWhenNull();
            // Exactly one result is selected directly. Zero or several results open
            // "ProdutoServicoListaView" with the search text, and the chosen product comes back
            // through the callback.
            if (listaResultado.Count == 1)
            {
                this.SelecionouProdutoServico(listaResultado.FirstOrDefault());
            }
            else
            {
                this.ProdutoServicoCommandParameter = new SelecaoCommandParameter<ProdutoServicoEmpresaDto>("ProdutoServicoListaView", this.CallbackSelecaoProdutoServicoCommandParameter, true);
                this.ProdutoServicoCommandParameter.Parametros.Add("InformacaoPesquisa", informacaoPesquisa);
                // The navigation result is ignored, because the selection arrives through the
                // callback stored in ProdutoServicoCommandParameter.
                this._navegar.Navegar("ProdutoServicoListaView", (navigationResult) => { }, this.ProdutoServicoCommandParameter.Parametros);
            }
        }

        public SelecaoCommandParameter<ProdutoServicoEmpresaDto> ProdutoServicoCommandParameter { get; set; }

        protected void CallbackSelecaoProdutoServicoCommandParameter(ProdutoServicoEmpresaDto produtoServico)
        {
            this.SelecionouProdutoServico(produtoServico);
        }

        protected void SelecionouProdutoServico(ProdutoServicoEmpresaDto produtoServicoEmpresa)
        {
            // Three checks reject a product: fuel type, non-normal stock when product-company data
            // is present, and not sellable. Each check shows a dialog and returns early, so the
            // previous selection stays as it was.
            if (produtoServicoEmpresa.ProdutoServico.Tipo == TipoProdutoServico.Combustivel)
            {
                DialogoFactory.MostrarDialogoConfirma("Selecione um produto que não seja do tipo 'Combustível'!");
                return;
            }
            if (!produtoServicoEmpresa.ProdutoEmpresa.Is<ProdutoEmpresaDtoNull>() && produtoServicoEmpresa.ProdutoEmpresa.To<ProdutoEmpresaDto>().Estoque.IsNormal == false)
            {
                DialogoFactory.MostrarDialogoConfirma("Selecione um produto com estoque do tipo 'Normal'!");
                return;
            }
            if (produtoServicoEmpresa.Vendavel == false)
            {
                DialogoFactory.MostrarDialogoConfirma("Selecione um produto 'Vendável'!");
                return;
            }
            this.ProdutoEmpresa = produtoServicoEmpresa;
            this.InformacaoPesquisa = produtoServicoEmpresa.ToText;
            // The screen description is prefilled from the product description through CopiarTexto
            // with 190. Focus then moves to the description field so the user can edit it before
            // adding.
            this.DescricaoTela = HelperString.CopiarTexto(this.ProdutoEmpresa.ProdutoServico.Descricao, 190);
            this.FocoNaBuscaProduto = false;
            this.FocoNaDescricaoTela = true;
        }

        public void Gravar()
        {
            // Atualizar ordem
            foreach (ItemAdicionalMenuRapidoDto item in this.Itens.Itens)
            {
                // Ordem becomes the 1-based current position, so the third row gets 3, matching
                // whatever the move commands left.
                item.Ordem = this.Itens.Indice(item) + 1;
            }

            foreach (ItemGrupoMenuViewModel item in this._itens)
            {
                // Every group item gets the same DTO instances and the same group limits; edits
                // made here therefore apply to all of them.
                item.Dto.Bonificacoes = this.Itens.Itens.ToListEmptyWhenNull();
                item.Dto.QuantidadeMinima = this.Minimo;
                item.Dto.QuantidadeMaxima = this.Maximo;
            }
        }

        public ICommand AdicionarCommand { get; set; }

        public ICommand MoverParaCimaCommand { get; set; }

        public ICommand MoverParaBaixoCommand { get; set; }

        public ICommand RemoverItemCommand { get; set; }

        public ICommand CopiarProdutoEmpresaReferenciaItemCommand { get; set; }

        public ICommand PesquisarProdutoServicoCommand { get; set; }
        
        public override void Dispose()
        {
            // The working list is disposed before the base class cleans up.
            this.Itens.Dispose();
            base.Dispose();
        }
    }
}
