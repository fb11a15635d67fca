using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;

using DevExpress.Mvvm;
using DevExpress.XtraReports.UI;
using MelriRa.Application.Main.Dto.Auxiliares.ConferenciasEstoque;
using MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos;
using MelriRa.Distributed.Wcf.Main.Contracts.AuxiliaresModulo;
using MelriRa.Distributed.Wcf.Main.Contracts.CadastrosModulo;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Model.Sistemas;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Commands;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using MelriRa.Infrastructure.Crosscutting.ViewModel;
using NClone;
using Otus.Infraestrutura.Models;
using Otus.Infraestrutura.ViewModels;
using Otus.Modulo.ConferenciasEstoque.Reports;

namespace Otus.Modulo.ConferenciasEstoque.ViewModels
{
    public class ConferenciaEstoqueViewModel
        : ViewModelAtivoBase<ConferenciaEstoqueDto>, IViewModelPrincipal, IViewModelSelecao
    {
        #region propriedades

        public Lista<ItemConferenciaEstoqueViewModel> ItensNaoRelacionados { get; set; }

        public bool MostrarItensNaoRelacionados
        {
            get { return GetProperty(() => MostrarItensNaoRelacionados); }
            set { SetProperty(() => MostrarItensNaoRelacionados, value); }
        }

        public Lista<KeyValuePair<string, ItemConferenciaEstoqueViewModel>> ResultadoBuscaProdutos { get; set; }

        public string DescricaoItem
        {
            get { return GetProperty(() => DescricaoItem); }
            set { SetProperty(() => DescricaoItem, value); }
        }

        public bool FocoQuantidade
        {
            get { return GetProperty(() => FocoQuantidade); }
            set { SetProperty(() => FocoQuantidade, value); }
        }

        public bool FocoDescricaoItem
        {
            get { return GetProperty(() => FocoDescricaoItem); }
            set { SetProperty(() => FocoDescricaoItem, value); }
        }

        private IWService _service;
        private Action<Object> _navegar;

        public event EventHandler<AbrirMovimentacaoEvent> AbirMovimentacao;

        public ItemConferenciaEstoqueViewModel ItemSelecionadoBusca
        {
            get { return GetProperty(() => ItemSelecionadoBusca); }
            set { SetProperty(() => ItemSelecionadoBusca, value); }
        }

        [Required(AllowEmptyStrings = false, ErrorMessage = "O campo 'Descrição' é obrigatório.")]
        public String Descricao
        {
            get { return GetProperty(() => Descricao); }
            set { SetProperty(() => Descricao, value); }
        }

        public DateTime DataConferencia { get; set; }

        public String Usuario { get; set; }

        public String UsuarioReferencia { get; set; }

        public String EmpresaReferencia { get; set; }

        public String ToText => $"{DataConferencia:dd/MM/yyyy} Usuário: {Usuario}";

        #region Itens

        public Lista<ItemConferenciaEstoqueDto> Itens { get; set; }

        public ICommand AdicionarItemCommand { get; set; }

        public ICommand RemoverItemCommand { get; set; }

        public ICommand PesquisarProdutoServicoCommand { get; set; }

        public string InformacaoPesquisa
        {
            get { return GetProperty(() => InformacaoPesquisa); }
            set { SetProperty(() => InformacaoPesquisa, value); }
        }

        public ICommand LimparBuscaCommand { get; set; }

        #endregion

        #region ProdutosNaoRelacionados

        public ICommand ObterProdutosNaoRelacionadosCommand { get; set; }

        public ICommand AdicionarProdutosNaoRelacionadosCommand { get; set; }

        public ICommand ImprimirCommand { get; set; }

        #endregion

        #endregion

        /// <summary>
        /// Inicializa uma nova instancia de ConferenciaEstoqueEstoqueViewModel
        /// </summary>
        public ConferenciaEstoqueViewModel() { }

        /// <summary>
        /// Inicializa uma nova instancia de ConferenciaEstoqueEstoqueViewModel com um Dto já existente
        /// </summary>
        /// <param name="dto">Dto para selecionar</param>
        public ConferenciaEstoqueViewModel(ConferenciaEstoqueDto dto)
            : base(dto)
        {
            PesquisarProdutoServicoCommand = new DelegateCommand(PesquisarProduto, PodePesquisarProduto);
            AdicionarItemCommand = new DelegateCommand(AdicionarItem, PodeAdicionarItem);
            RemoverItemCommand = new DelegateCommand<ItemConferenciaEstoqueDto>(RemoverItem);
            Itens = new Lista<ItemConferenciaEstoqueDto>();
            ResultadoBuscaProdutos = new Lista<KeyValuePair<string, ItemConferenciaEstoqueViewModel>>();
            ResultadoBuscaProdutos.AlterouItemSelecionadoEvent += ResultadoBuscaProdutosOnAlterouItemSelecionadoEvent;

            LimparBuscaCommand = new DelegateCommand(Limpar);

            ObterProdutosNaoRelacionadosCommand = new AsyncCommand(ObterProdutosNaoRelacionados, PodeObterProdutosNaoRelacionados);
            AdicionarProdutosNaoRelacionadosCommand = new DelegateCommand(AdicionarProdutosNaoRelacionados, PodeAdicionarProdutosNaoRelacionados);
            ImprimirCommand = new AsyncCommand(ImprimirItensNaoRelacionados, PodeObterProdutosNaoRelacionados);

            PesquisarCommand = new DelegateCommand(PesquisarItens, PodePesquisarItens);
            LimparCommand = new DelegateCommand(LimparPesquisa);
        }

        /// <summary>
        /// Pesquisa os itens por descrição já adicionados
        /// </summary>
        private void PesquisarItens()
        {
            // The term has diacritics removed and is lowercased, but ToText is compared as is.
            // Matches therefore depend on ToText already being in that normalized form.
            var informacao = InformacaoPesquisa.ToStringEmptyWhenNull().RemoveDiacritics().ToLower();

            Itens.Limpar();
            // StartsWith is implied by Contains, so this filter reduces to a substring match. An
            // empty term keeps every item.
            Itens.Adicionar(Dto.Itens.Where(x => x.ToText.StartsWith(informacao) || x.ToText.Contains(informacao)));

            // With no search term the cursor goes to the last item, where a new entry usually
            // lands. A filtered search goes to the first match instead.
            if (string.IsNullOrWhiteSpace(informacao))
            {
                Itens.PosicionarNoUltimo();
                return;
            }

            Itens.PosicionarNoPrimeiro();
        }

        /// <summary>
        /// Pode pesquisar os itens do estoque
        /// </summary>
        /// <returns>Retorna se pode pesquisar ou não</returns>
        private bool PodePesquisarItens()
        {
            return Dto.Itens.Any();
        }

        /// <summary>
        /// Limpa a pesquisa
        /// </summary>
        private void LimparPesquisa()
        {
            InformacaoPesquisa = string.Empty;
            PesquisarItens();
        }

        #region Determinar valor para campo

        /// <summary>
        /// O evento do itemSelecionado da lista de resultado busca
        /// Se diferente de nulo, será passado para o item selecionado da busca
        /// </summary>
        /// <param name="sender">source do evento</param>
        /// <param name="conferenciaEstoqueViewModel">Item passado</param>
        private void ResultadoBuscaProdutosOnAlterouItemSelecionadoEvent(object sender, KeyValuePair<string, ItemConferenciaEstoqueViewModel> conferenciaEstoqueViewModel)
        {
            if (HelperObject.IsNull(conferenciaEstoqueViewModel.Value))
            {
                return;
            }

            ItemSelecionadoBusca = conferenciaEstoqueViewModel.Value;
        }

        #endregion

        #region Service

        /// <summary>
        /// Método para setar o serviço a partir da view
        /// </summary>
        /// <param name="service">Serviço</param>
        public void SetarService(IWService service)
        {
            _service = service;
        }

        #endregion

        #region Navegação

        /// <summary>
        /// Método para setar o método de navegação a partir da view
        /// </summary>
        /// <param name="navegar">Método de navegação</param>
        public void SetarNavegar(Action<Object> navegar)
        {
            _navegar = navegar;
        }

        #endregion

        #region Produto

        /// <summary>
        /// Valida se pode pesquisar o produto/serviço, aceita a pesquisa quando o campo não estiver nulo
        /// </summary>
        /// <returns>Verdadeiro ou false</returns>
        private bool PodePesquisarProduto()
        {
            // Only null blocks the search. An empty string is allowed through and opens the
            // product list instead.
            return DescricaoItem != null;
        }

        /// <summary>
        /// Método de busca do produto/Serviço
        /// caso o campo de pesquisa esteja vazio, ele navega para a lista de produto e serviço empresa
        /// se não, faz a busca do produto pelo identificador informado
        /// </summary>
        private void PesquisarProduto()
        {
            try
            {
                if (string.IsNullOrEmpty(DescricaoItem))
                {
                    NavegarProdutoServicoListaView();

                    return;
                }

                ObterProduto(DescricaoItem);

                if (!ResultadoBuscaProdutos.Valido)
                {
                    return;
                }

                // The value is toggled, not set, so every successful search changes the property
                // and the view can move focus to quantity each time.
                FocoQuantidade = !FocoQuantidade;
            }
            catch (Exception e)
            {
                HelperException.ShowLastException(e);
            }
        }

        /// <summary>
        /// Vai navegar para a View de escolha de produto e serviço
        /// </summary>
        private void NavegarProdutoServicoListaView()
        {
            // The validator refuses a selection with a null-object ProdutoEmpresa. A valid pick is
            // added through the same path as a typed search.
            var argumento = new SelecaoValidacaoCommandParameter<ProdutoServicoEmpresaDto>("ProdutoServicoListaView", x =>
            {
                 AdicionarProdutos(new List<ProdutoServicoEmpresaDto> { x });
            }, new ValidateParameter<ProdutoServicoEmpresaDto>(x => x.ProdutoEmpresa.IsNot<ProdutoEmpresaDtoNull>(), "Selecione um produto", HorizontalAlignment.Center));

            // The text passed to the product list is the item filter term, not DescricaoItem.
            argumento.Parametros.Add("InformacaoPesquisa", InformacaoPesquisa);

            _navegar(argumento);
        }

        /// <summary>
        /// Método que vai buscar o produto e preencher os campos do viewmodel
        /// </summary>
        /// <param name="descricao">Identificador do Produto</param>
        private void ObterProduto(string descricao)
        {
            // The previous results are disposed and cleared before each lookup, so results never
            // accumulate across searches.
            Limpar();

            var produtosServicos = _service.Canal((IProdutoServicoModuleService service) =>
                service.ObterProdutoServicoEmpresaPorIdentificadorParaConferenciaEstoque(descricao)).ToList();

            AdicionarProdutos(produtosServicos);
        }

        public void AdicionarProdutos(IEnumerable<ProdutoServicoEmpresaDto> produtosServicos)
        {
            // Empty input, or input that is entirely services or null products, leaves the results
            // and DescricaoItem untouched.
            if (!produtosServicos.Any())
            {
                return;
            }

            var resultado =
                produtosServicos.Where(ValidarProdutoServicoSelecionado)
                    .Select(item => new KeyValuePair<string, ItemConferenciaEstoqueViewModel>(item.ToText, ItemConferenciaEstoqueViewModel.Criar(item))).ToListEmptyWhenNull();

            if (!resultado.Any())
            {
                return;
            }

            ResultadoBuscaProdutos.AdicionarSemPosicionar(resultado);
            ResultadoBuscaProdutos.PosicionarNoPrimeiro();

            // The search box is replaced by the first valid match's text.
            DescricaoItem = ResultadoBuscaProdutos.ItemSelecionado.Key;
        }

        /// <summary>
        /// Limpa os campos com exceção do Campo de Descrição
        /// </summary>
        private void Limpar()
        {
            // Result view models are disposed before the list is cleared, because the list owns
            // them.
            foreach (var produto in ResultadoBuscaProdutos.Itens)
            {
                produto.Value?.Dispose();
            }

            ResultadoBuscaProdutos.Limpar();
            // Resetting the selection to default leaves Value null, which makes the Valido check
            // fail until a new search.
            ResultadoBuscaProdutos.ItemSelecionado = default(KeyValuePair<string, ItemConferenciaEstoqueViewModel>);
        }

        /// <summary>
        /// Valida o tipo de produto que está sendo retornado na busca, caso seja serviço não será aceito
        /// </summary>
        /// <param name="resultado">Dto a ser validado</param>
        /// <returns>Retorna se a validação foi efetuada com sucesso</returns>
        public virtual bool ValidarProdutoServicoSelecionado(ProdutoServicoEmpresaDto resultado)
        {
            // Both a null ProdutoEmpresa and a service-type product are rejected. Stock counts
            // accept goods only.
            return new ValidateParameter<ProdutoServicoEmpresaDto>(x => x.ProdutoEmpresa.IsNot<ProdutoEmpresaDtoNull>() && x.ProdutoServico.Tipo != MelriRa.Infrastructure.Crosscutting.Enum.TipoProdutoServico.Servico,
                "Selecione um produto", HorizontalAlignment.Center).Execute(resultado);
        }
        #endregion

        #region Itens

        /// <summary>
        /// Validar se é um item de movimentação adicionado e aqui irá somar os itens
        /// mas se for um item de estoque que foi adicionado irá informar e não permitirá inserir
        /// </summary>
        private void AdicionarItem()
        {
            // This relies on a selected search result. The command's can-execute guard requires
            // ResultadoBuscaProdutos.Valido.
            AdicionarProduto(ResultadoBuscaProdutos.ItemSelecionado.Value);
            
            DescricaoItem = string.Empty;
            // The value is toggled so focus returns to the description field after each addition.
            FocoDescricaoItem = !FocoDescricaoItem;
            ItemSelecionadoBusca = null;
        }

        /// <summary>
        /// Envia uma lista de itens e adiciona
        /// </summary>
        /// <param name="itens">Itens para serem adicionados</param>
        /// <returns>Itens não adicionados</returns>
        public IEnumerable<string> AdicionarItens(string[] itens)
        {
            var itensNaoAdicionados = new List<string>();

            string[] itemArray = new string[2];

            foreach (var item in itens)
            {
                try
                {
                    // Each line is expected as "code,quantity". Lines with fewer than two parts
                    // throw on itemArray[1] and are reported as not added.
                    itemArray = item.Split(',');

                    ObterProduto(itemArray[0]);

                    // The quantity text has its dots replaced by commas before conversion, so
                    // "3.5" parses as 3,5 under a comma-decimal culture. Any failure on a line,
                    // whether a missing quantity, a code with no product found or a bad number,
                    // adds that line's code to the returned list, and the loop moves on to the
                    // next line.
                    ResultadoBuscaProdutos.ItemSelecionado.Value.QuantidadeInformada = Convert.ToDecimal(itemArray[1].Replace(".", ","));

                    AdicionarProduto(ResultadoBuscaProdutos.ItemSelecionado.Value);

                    // Clearing is marshalled to the UI thread, because this method may run off it
                    // during an import.
                    ThreadPrincipal.Executar(Limpar);
                }
                catch (Exception)
                {
                    // itemArray still holds the previous line's split if Split itself failed, so
                    // the reported code depends on how far the line got.
                    itensNaoAdicionados.Add(itemArray[0]);
                }
            }

            return itensNaoAdicionados;
        }

        /// <summary>
        /// Adicionar os itens
        /// </summary>
        /// <param name="itemViewModel">Item do viewmodel 'ItemConferenciaEstoqueViewModel'</param>
        private void AdicionarProduto(ItemConferenciaEstoqueViewModel itemViewModel)
        {
            // The visible list is rebuilt from Dto.Itens first, so a filter left by PesquisarItens
            // does not hide an existing entry from the duplicate lookup below.
            Itens.Limpar();
            Itens.Adicionar(Dto.Itens);

            // Items are matched by ProdutoServicoEmpresaReferencia. A repeated product is summed
            // into one entry, never added as a second row.
            var itemExistente = Itens.Itens.FirstOrDefault(x => x.ProdutoServicoEmpresaReferencia.Equals(itemViewModel.Dto.ProdutoServicoEmpresaReferencia));
            if (itemExistente != null)
            {
                // When EstoqueSistema is not normal, a repeated entry only raises a dialog. The
                // new quantity is discarded and the list is left unchanged.
                if (!itemViewModel.Dto.EstoqueSistema.IsNormal)
                {
                    DialogoFactory.MostrarDialogoConfirma("Item já foi adicionado!");
                }
                else
                {
                    // The existing quantity is folded into the new view model, and the summed item
                    // then replaces the old entry in place.
                    itemViewModel.Somar(itemExistente);

                    Itens.Substituir(x => x.ProdutoServicoEmpresaReferencia.Equals(itemViewModel.Dto.ProdutoServicoEmpresaReferencia), itemViewModel.ObterDto());

                    AlterarItensDto(Itens.Itens);
                }
            }
            else
            {
                Itens.Adicionar(itemViewModel.ObterDto());

                AlterarItensDto(Itens.Itens);
            }

            // The search result is always cleared afterwards, including the duplicate-rejected
            // path, so the next entry starts from an empty selection.
            Limpar();
        }

        private bool PodeAdicionarItem()
        {
            return ResultadoBuscaProdutos.Valido;
        }

        private void RemoverItem(ItemConferenciaEstoqueDto obj)
        {
            Itens.Remover(obj);

            // Dto.Itens is rebuilt without every entry that has the removed item's reference. The
            // view is then reset to the unfiltered list.
            AlterarItensDto(new List<ItemConferenciaEstoqueDto>(Dto.Itens.Where(x => x.ProdutoServicoEmpresaReferencia != obj.ProdutoServicoEmpresaReferencia)));

            LimparPesquisa();
        }

        #endregion

        /// <summary>
        /// Método para alterar os itens do Dto ao invés da forma InPlace
        /// </summary>
        /// <param name="itensDto">Lista dos itens a ser colocado no Dto</param>
        protected void AlterarItensDto(IEnumerable<ItemConferenciaEstoqueDto> itensDto)
        {
            // Dto.Itens is replaced with a deep copy of the list rather than edited in place.
            // Later edits to Itens therefore do not leak into the Dto until AlterarItensDto runs
            // again.
            Dto.Itens = Clone.ObjectGraph(itensDto);
            RaisePropertyChanged(() => Itens);
        }

        #region Adicionar itens não relacionados

        /// <summary>
        /// Itens não relacionados vai pegar os itens que não encontrarem o vínculo com o produtoServicoEmpresaReferencia
        /// caso o banco tenha itens com referência errada, o usuário poderá fazer a correlação e poderá informar a quantidade normalmente
        /// </summary>
        private async Task ObterProdutosNaoRelacionados()
        {
            LoaderProcessoService.MostrarLoader("Pesquisando produtos não relacionados...");
            // This sends the references of the items currently listed, which may be a filtered
            // subset, so filtered-out items can come back as unrelated.
            var itensRelacionados = Itens.Itens.Select(x => x.ProdutoServicoEmpresaReferencia);

            await _service.Canal((IConferenciaEstoqueModuleService x) => x.ObterItensConferenciaEstoqueNaoRelacionados(itensRelacionados))
                .ContinueWith(task =>
                {
                    // The loader is hidden before the fault check, so it closes on both the
                    // success and the failure paths.
                    LoaderProcessoService.EsconderLoader();
                    if (task.IsFaulted)
                    {
                        HelperException.ShowLastException(task.Exception);
                        return;
                    }

                    var itensNaoRelacionados = task.Result;

                    if (itensNaoRelacionados.Any() == false)
                    {
                        DialogoFactory.MostrarDialogoConfirma("Todos os produtos já foram relacionados!");
                        return;
                    }

                    // The continuation can run off the UI thread. Bound lists are created and
                    // shown on the main thread.
                    ThreadPrincipal.Executar(() =>
                    {
                        AbrirListaItensNaoRelacionados(itensNaoRelacionados);
                    });
                });
        }

        /// <summary>
        /// Método para imprimir os itens não relacionados
        /// </summary>
        private async Task ImprimirItensNaoRelacionados()
        {
            LoaderProcessoService.MostrarLoader("Pesquisando produtos não relacionados...");

            var itensRelacionados = Itens.Itens.Select(x => x.ProdutoServicoEmpresaReferencia);

            var itensNaoRelacionados =
                await _service.Canal((IConferenciaEstoqueModuleService x) => x.ObterItensConferenciaEstoqueNaoRelacionados(itensRelacionados));

            var relatotioItensNaoRelacionados = new ImpressoItensNaoRelacionados(itensNaoRelacionados);

            LoaderProcessoService.EsconderLoader();
            // This path has no fault handling, so a failed service call skips hiding the loader.
            relatotioItensNaoRelacionados.Processar().ShowPreviewDialog();
        }

        /// <summary>
        /// Faz o carregamento da lista de produtos não relacionados
        /// </summary>
        /// <param name="itensNaoRelacionados">Lista de produtos não relacionados</param>
        private void AbrirListaItensNaoRelacionados(IEnumerable<ItemConferenciaEstoqueDto> itensNaoRelacionados)
        {
            ItensNaoRelacionados = new Lista<ItemConferenciaEstoqueViewModel>();

            ItensNaoRelacionados.Adicionar(itensNaoRelacionados.Select(ItemConferenciaEstoqueViewModel.Criar));
            ItensNaoRelacionados.PosicionarNoPrimeiro();

            MostrarItensNaoRelacionados = true;
        }

        /// <summary>
        /// Pode obter os produtos não relacionados
        /// </summary>
        /// <returns>Retorna se pode pesquisar ou não</returns>
        private bool PodeObterProdutosNaoRelacionados()
        {
            // This requires at least one listed item and either an administrator role or the
            // add-on module named exactly as in this string.
            return Itens.IsNotNull() && Itens.Numero > 0
                && (DadosSistema.PodeExecutarFuncao(typeof(Administrador), typeof(AdministradorIndustria)) || DadosSistema.EmpresaLogada.ModulosAdicionais.Contains("Conferência de estoque"));
        }

        /// <summary>
        /// Adiciona os produtos filtrados da lista de itens não relacionados
        /// </summary>
        private void AdicionarProdutosNaoRelacionados()
        {
            // Every unrelated item is added as it stands. The dialog text speaks of quantities,
            // but no filtering by quantity happens here.
            var itensAdicionar = ItensNaoRelacionados.Itens.Select(x => x.ObterDto());

            if (itensAdicionar.Any())
            {
                // These are appended without the duplicate merge that AdicionarProduto does.
                Itens.Adicionar(itensAdicionar);

                AlterarItensDto(Itens.Itens);
            }
            else
            {
                DialogoFactory.MostrarDialogoConfirma("Nenhum produto com quantidade informada para ser adicionado!");
            }

            FecharListaItensNaoRelacionados();
        }

        /// <summary>
        /// Fecha a lista de itens não relacionados
        /// </summary>
        private void FecharListaItensNaoRelacionados()
        {
            ItensNaoRelacionados.Dispose();

            ItensNaoRelacionados = null;

            MostrarItensNaoRelacionados = false;
        }

        /// <summary>
        /// Pode adicionar os produtos não relacionados
        /// </summary>
        /// <returns>Retorna se pode adicionar ou não</returns>
        private bool PodeAdicionarProdutosNaoRelacionados()
        {
            return MostrarItensNaoRelacionados && ItensNaoRelacionados.IsNotNull() && ItensNaoRelacionados.Numero > 0;
        }

        /// <summary>
        /// Indica se o viewmodel é válido, não sendo enquanto a lista de itens não relacionados estiver aberta
        /// </summary>
        public override bool Valido => MostrarItensNaoRelacionados == false && base.Valido;

        #endregion

        #region Ficha/Lista

        public IFormulario CriarFormulario()
        {
            return new ConferenciaEstoqueFormulario(Dto);
        }

        public String ToTituloLista()
        {
            return "Conferências de estoque";
        }

        public string ToTituloFicha()
        {
            return "Conferência de estoque";
        }

        public override void ProjectedAsViewModel()
        {
            Descricao = Dto.Descricao;
            DataConferencia = Dto.DataConferencia;
            // This appends to Itens without clearing it first, so calling it twice duplicates the
            // entries.
            Itens.Adicionar(Dto.Itens);
            Usuario = Dto.Usuario;
            UsuarioReferencia = Dto.UsuarioReferencia;
            Ativo = Dto.Ativo;
            EmpresaReferencia = Dto.EmpresaReferencia;
        }

        public override void AtualizarDto<T>(ref T dto)
        {
            // The filter is cleared first so Itens holds every item. Otherwise only the visible
            // subset would be written to the Dto.
            LimparPesquisa();

            var localDto = dto as ConferenciaEstoqueDto;

            localDto.Descricao = Descricao;
            localDto.Ativo = Ativo;
            // The Dto receives the live list instance, not a copy.
            localDto.Itens = Itens.Itens;
            localDto.DataConferencia = DataConferencia;
            localDto.Usuario = Usuario;
            localDto.UsuarioReferencia = UsuarioReferencia;
            localDto.EmpresaReferencia = EmpresaReferencia;

            base.AtualizarDto(ref dto);
        }
        #endregion

        public override void Dispose()
        {
            Itens?.Dispose();

            Itens = null;

            ItensNaoRelacionados?.Dispose();

            ItensNaoRelacionados = null;

            // Limpar runs before ResultadoBuscaProdutos is disposed, so its contained view models
            // are disposed too.
            Limpar();
            ResultadoBuscaProdutos?.Dispose();

            base.Dispose();
        }

        protected virtual void OnAbirMovimentacao(AbrirMovimentacaoEvent e)
        {
            AbirMovimentacao?.Invoke(this, e);
        }

        public ICommand PesquisarCommand { get; }

        public ICommand LimparCommand { get; }

        public bool Selecionado
        {
            get { return GetProperty(() => Selecionado); }
            set { SetProperty(() => Selecionado, value); }
        }

        public void Selecionar()
        {
            Selecionado = !Selecionado;
        }
    }
}
