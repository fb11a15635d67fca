/*
 * Backs a panel that adds products, services and kits as items of an Internacao and keeps the
 * Internacao saved as items change. Preencher loads the Internacao, its items and the active
 * technicians and sellers, then clears the entry form. A search picks a product (CriarItem with a
 * product DTO), which prepares stock checks and an optional stock-type view model. Each change to
 * Quantidade re-runs the stock validation. Adding an item has the service build it, appends it to
 * Itens and saves the Internacao. Gravar hands the Internacao to the left panel and returns.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using DevExpress.Mvvm;
using MelriRa.Application.Main.Dto;
using MelriRa.Application.Main.Dto.Auxiliares.Autorizacoes;
using MelriRa.Application.Main.Dto.Auxiliares.Internacoes;
using MelriRa.Application.Main.Dto.Cadastros.Kits;
using MelriRa.Application.Main.Dto.Cadastros.Pessoas;
using MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos;
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Distributed.Wcf.Main;
using MelriRa.Distributed.Wcf.Main.Contracts.AuxiliaresModulo;
using MelriRa.Distributed.Wcf.Main.Contracts.CadastrosModulo;
using MelriRa.Distributed.Wcf.Main.Contracts.SaidasModulo;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.IndicadoresPresencaConsumidor;
using MelriRa.Domain.Main.Aggregates.ProdutosServicosAgg;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Dto;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Model;
using MelriRa.Infrastructure.Crosscutting.Module;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Commands;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Report.Mvvm;
using MelriRa.Infrastructure.Crosscutting.ViewModel;
using MelriRa.Infrastructure.Crosscutting.Right;
using Microsoft.Practices.Unity;
using Otus.Infraestrutura.Interfaces;
using Otus.Infraestrutura.Models;
using Otus.Infraestrutura.ViewModels;
using Otus.Infraestrutura.ViewModels.Estoques.TiposEstoque;

namespace Otus.Modulo.Internacoes.ViewModels.Paineis
{
    /// <summary>
    /// Preencher must run before any command, because Itens, Internacao and the technician and
    /// seller lists it sets are read without null checks on the add, remove and save paths.
    /// </summary>
    public class PainelDireitoProdutosServicosInternacao : UpdateViewBindableBase, IPainel
    {
        #region Construtor

        /// <summary>
        /// The right selector is only used to go back, while the left selector is only used by
        /// Gravar to reach PainelEsquerdoInternacao. The navegar action opens the product list, and
        /// navegarEstoque opens the stock screen with a quantity callback.
        /// </summary>
        public PainelDireitoProdutosServicosInternacao(Seletor<IPainel> seletorDireito, Action<object> navegar,
            Action<ISelecaoCommandParameter, Action> navegarEstoque, IWService service,
            IAutenticacaoService autenticacaoService, Seletor<IPainel> seletorEsquerdo)
        {
            _seletorDireito = seletorDireito;
            _navegar = navegar;
            _navegarEstoque = navegarEstoque;
            _service = service;
            _autenticacaoService = autenticacaoService;
            _seletorEsquerdo = seletorEsquerdo;
            // Search and F7 are always enabled, while add and remove are gated by
            // PodeAdicionarItem and PodeRemoverItem. Removing the selected product only resets the
            // entry form.
            PesquisarProdutoServicoCommand = new DelegateCommand(Pesquisar, () => true);
            RemoverProdutoServicoCommand = new DelegateCommand(InicializarPropriedades);
            AdicionarItemCommand = new DelegateCommand(AdicionarItem, PodeAdicionarItem);
            RemoverItemCommand = new DelegateCommand<object>(RemoverItem, PodeRemoverItem);
            MudarFocoQuantidadeCommand = new DelegateCommand(MudarFocoQuantidade);
            F7Command = new DelegateCommand(Gravar, () => true);
        }

        #endregion

        #region Propriedades

        
        /// <summary>
        /// Always starts with a placeholder entry whose Id and Nome are both "Nenhum", and
        /// ObterTecnicoVendedor maps that entry to PessoaDtoNull.
        /// </summary>
        public Lista<PessoaDto> TecnicosVendedores { get; set; } = new Lista<PessoaDto>();
        
        /// <summary>
        /// Set from the dialog shown when a kit with service items is added. CriarItemDto uses it
        /// only when it is exactly a PessoaDto, so the PessoaDtoNull left by a reset falls back to
        /// the list selection.
        /// </summary>
        public PessoaDto TecnicoKit { get; set; }

        #region IPainel

        public void FecharMethod()
        {
            _seletorDireito.Voltar();
        }

        public void Load()
        {
        }

        public void UnLoad()
        {
            TipoEstoque?.Dispose();
        }

        public bool PodeVoltar()
        {
            return true;
        }

        public ICommand PesquisarProdutoServicoCommand { get; set; }

        public ICommand RemoverProdutoServicoCommand { get; set; }

        public ICommand AdicionarItemCommand { get; }

        public ICommand RemoverItemCommand { get; }

        public ICommand MudarFocoQuantidadeCommand { get; }
        
        #endregion

        #region Métodos

        /// <summary>
        /// Looks the product up by the typed text. If it is found and passes the vendable check, it
        /// becomes the selected product. If the service returns the null-object DTO, the product
        /// list opens with the same text. Any exception is shown to the user and swallowed.
        /// </summary>
        private void Pesquisar()
        {
            try
            {
                ProdutoServicoEmpresaDto produtoServicoEmpresaDto = _service.Canal<IProdutoServicoModuleService, ProdutoServicoEmpresaDto>(service => service.ObterProdutoServicoEmpresaPorIdentificador(InformacaoPesquisa));
                if (HelperObject.IsNot<ProdutoServicoEmpresaDtoNull>(produtoServicoEmpresaDto))
                {
                    if (ValidarProdutoServicoSelecionado(InformacaoPesquisa).Execute(produtoServicoEmpresaDto))
                    {
                        CriarItem(produtoServicoEmpresaDto);
                    }
                }
                else
                {
                    NavegarProdutoServicoListaView();
                }
            }
            catch (Exception e)
            {
                HelperException.ShowLastException(e);
            }
        }

        /// <summary>
        /// Returns the form to its empty state using null-object DTOs rather than null, so
        /// PodeAdicionarItem and AdicionarItem see "nothing selected". ProdutoServicoEmpresa is
        /// replaced before Quantidade is zeroed, so the ValidarQuantidade callback returns early
        /// instead of running stock checks against the old product.
        /// </summary>
        private void InicializarPropriedades()
        {
            InformacaoPesquisa = string.Empty;
            ProdutoServicoEmpresa = new ProdutoServicoEmpresaDtoNull();
            Kit = new KitDtoNull();
            TecnicoKit = new PessoaDtoNull();
            Quantidade = decimal.Zero;
            PodeFocoQuantidade = false;
            EstoqueNegativo = false;
            // Disposed before being cleared. Setting it to null also drops PodeInformarQuantidade
            // through the TipoEstoque setter callback.
            TipoEstoque?.Dispose();
            TipoEstoque = null;
            MostrarQuantidadeEmHora = false;
            IniciarListaTecnicosVendedores();
            TecnicoVendedor = "Técnico";
            Observacao = string.Empty;
        }

        /// <summary>
        /// A product or a kit must be chosen and the quantity must be positive. When
        /// ValidarQuantidade zeroes the quantity after refusing negative stock, adding is disabled.
        /// </summary>
        private bool PodeAdicionarItem()
        {
            bool podeAdicionarItem = (HelperObject.IsNot<ProdutoServicoEmpresaDtoNull>(ProdutoServicoEmpresa)
                                      || HelperObject.IsNot<KitDtoNull>(Kit)) && Quantidade > decimal.Zero;
            return podeAdicionarItem;
        }

        private void AdicionarItem()
        {
            if (HelperObject.IsExactlyObject<KitDto>(Kit))
            {
                if (HelperObject.IsExactlyObject<KitDto>(Kit))
                {
                    // The technician is asked for only when at least one kit item is a service and
                    // technicians were loaded.
                    if (Kit.Itens.Any(x => x.ProdutoEmpresa.ProdutoServico.IsServico) && _tecnicos.Any())
                    {
                        List<PessoaDto> tecnicos = new List<PessoaDto>();
                        // The "Nenhum" entry added here carries no Id. Picking it, or cancelling
                        // the dialog, fails the Id check below and leaves TecnicoKit as it was.
                        if (DadosSistema.VerificarPermissao<MovimentacaoSaida, PermitirIndicarGarcomNenhum>())
                        {
                            tecnicos.Add(new PessoaDto {Nome = "Nenhum"});
                        }

                        tecnicos.AddRange(_tecnicos);
                        PessoaDto tecnicoSelecionado = DialogoFactory.MostrarDialogoComboBox<PessoaDto>("Informe o técnico", "Técnico", tecnicos, "Nome");
                        if (tecnicoSelecionado != null && !HelperString.IsObjectIdDefaultOrEmpty(tecnicoSelecionado.Id))
                        {
                            TecnicoKit = tecnicoSelecionado;
                        }
                    }
                }

                // Each kit item is selected as if searched (without refilling the technician
                // list), priced, posted with a scaled quantity, and then the kit quantity is
                // restored for the next item. For example, kit quantity 2 and item quantity 3 post
                // 6, then Quantidade goes back to 2. A kit quantity of zero counts as one.
                foreach (ItemKitDto itemKitDto in Kit.Itens)
                {
                    decimal quantidadeBase = (Quantidade.Equals(decimal.Zero) ? decimal.One : Quantidade );
                    CriarItem(itemKitDto.ProdutoEmpresa, false);
                    PrecoItemKit = Kit.UtilizarPrecoDosItensAoVender ? itemKitDto.PrecoVenda : itemKitDto.ProdutoEmpresa.Preco.PrecoVendaVigente;
                    // Assigning Quantidade runs ValidarQuantidade, so each item's scaled quantity
                    // is checked against that item's stock.
                    Quantidade = quantidadeBase * itemKitDto.Quantidade;
                    CriarItem(true);
                    Quantidade = quantidadeBase;
                }

                // CriarItem(true) does not reset the form, so the reset happens once after every
                // kit item is posted.
                InicializarPropriedades();
            }
            else
            {
                CriarItem(false);
            }
        }

        /// <summary>
        /// The service builds the item, and the call blocks on its result. The returned item is
        /// numbered, appended and saved. The form is reset only for single items, and both totals
        /// are re-raised because they are computed from Itens.
        /// </summary>
        private void CriarItem(bool isKit)
        {
            try
            {
                ItemDto itemDto = CriarItemDto(isKit);
                ItemDto itemDtoSalvo = _service.Canal<IMovimentacaoSaidaModuleService, Task<ItemDto>>(x => x.CriarItemMovimentacao(itemDto)).Result;
                // Numbers continue from the highest existing one rather than the count. For
                // example, items 1, 2 and 5 give 6, and an empty list gives 1.
                itemDtoSalvo.Numero = Itens.Any() ? Itens.Max(a => a.Numero) + 1 : 1;
                // A new sorted collection replaces Itens, so the setter raises a change and bound
                // views get the new list.
                Itens = new ObservableCollection<ItemDto>(new ObservableCollection<ItemDto>(Itens) {itemDtoSalvo}.OrderBy(a => a.Numero));
                SalvarInternacao();
                if (!isKit)
                {
                    InicializarPropriedades();
                }

                RaisePropertiesChanged(()=> TotalBruto, ()=> TotalLiquido);
            }
            catch (Exception e)
            {
                HelperException.ShowLastException(e);
            }
        }

        /// <summary>
        /// Builds the request from the current form state. The company is fetched again on every
        /// call, and a granted negative-stock authorization is attached when present. The price is
        /// PrecoItemKit for kit items and the current sale price otherwise. The stock is taken from
        /// the stock-type view model when one exists, or else from the product's own stock Id with
        /// the entered quantity. QuantidadeVendidaMovimentacao sums what Itens already hold for the
        /// same product.
        /// </summary>
        private ItemDto CriarItemDto(bool isKit)
        {
            PessoaDto empresaDto = _service.Canal<IPessoaModuleService,PessoaDto>(service => service.ObterPessoaPorId(DadosSistema.EmpresaLogada.Id));
            List<AutorizacaoDto> autorizacoes = new List<AutorizacaoDto>();
            if (HelperObject.IsNotNull(Autorizacao))
            {
                autorizacoes.Add(Autorizacao);
            }

            IndicadorPresencaComprador indicadorPresencaCompradorForaEstabelecimento = IndicadoresPresencaComprador.ObterPorCodigo(1);
            ItemDto itemDto = new ItemDto
            {
                ProdutoServicoEmpresaReferencia = ProdutoServicoEmpresa.Id,
                PrecoUnitarioInformado = isKit ? PrecoItemKit : ProdutoServicoEmpresa.Preco.PrecoVendaVigente,
                QuantidadeInformada = Quantidade,
                Estoque = HelperObject.IsNotNull(TipoEstoque) ? ((EstoqueDto)TipoEstoque.Dto) : new EstoqueDto {Id = ProdutoServicoEmpresa.ProdutoEmpresa.Estoque.Id, Quantidade = Quantidade},
                VendedorResponsavel = ObterTecnicoVendedor(),
                TecnicoResponsavel = HelperObject.IsExactlyObject<PessoaDto>(TecnicoKit) ? TecnicoKit : ObterTecnicoVendedor(),
                Autorizacoes = autorizacoes,
                ObservacaoDigitada = Observacao,
                CondicaoEspecial = ProdutoServicoEmpresa.CondicaoEspecial,
                LimiteDesconto = ProdutoServicoEmpresa.LimiteDesconto,
                CalculadoPeloSistema = true,
                PessoaMovimentacao = Internacao.Proprietario,
                EmpresaMovimentacao = empresaDto,
                QuantidadeVendidaMovimentacao = Itens.Where(x => x.ProdutoServicoEmpresaReferencia.Equals(ProdutoServicoEmpresa.Id)).Sum(x => x.QuantidadeInformada),
                DepartamentoReferencia = DadosSistema.ObterDepartamentoVenda().DepartamentoVendaReferencia,
                TipoMovimentacao = TipoMovimentacao.Saida,
                IndicadorOperacaoMovimentacao = new CodigoDescricaoDto {Codigo = IndicadoresOperacaoConsumidorFinal.IndicadoresOperacaoConsumidorFinal.ObterConsumidorFinal().Codigo, Descricao = IndicadoresOperacaoConsumidorFinal.IndicadoresOperacaoConsumidorFinal.ObterConsumidorFinal().Descricao},
                IndicadorPresencaCompradorMovimentacao = new CodigoDescricaoDto {Codigo = indicadorPresencaCompradorForaEstabelecimento.Codigo, Descricao = indicadorPresencaCompradorForaEstabelecimento.Descricao}
            };
            return itemDto;
        }

        /// <summary>
        /// Because this is async void, callers go on (for example, resetting the form) before the
        /// save finishes. Every item is stamped with the Internacao owner and the company before
        /// sending. The returned Internacao replaces the current one only when the task did not
        /// fault, and a faulted save is otherwise ignored.
        /// </summary>
        private async void SalvarInternacao()
        {
            PessoaDto empresaDto = _service.Canal<IPessoaModuleService,PessoaDto>(service => service.ObterPessoaPorId(DadosSistema.EmpresaLogada.Id));
            foreach (ItemDto item in Itens)
            {
                item.PessoaMovimentacao = Internacao.Proprietario;
                item.EmpresaMovimentacao = empresaDto;
            }
            await _service.Canal<IInternacaoModuleService, Task<InternacaoDto>>(service => service.SalvarInternacao(Internacao, Itens))
                          .ContinueWith(task =>
                                            {
                                                if (!task.IsFaulted)
                                                {
                                                    Internacao = task.Result;
                                                }
                                            });
        }

        /// <summary>
        /// Returns PessoaDtoNull both when nothing is selected and when the "Nenhum" placeholder is
        /// selected.
        /// </summary>
        private PessoaDto ObterTecnicoVendedor()
        {
            if (!TecnicosVendedores.PossuiItemSelecionado)
            {
                return new PessoaDtoNull();
            }

            if (!TecnicosVendedores.ItemSelecionado.Id.Equals("Nenhum"))
            {
                return TecnicosVendedores.ItemSelecionado;
            }

            return new PessoaDtoNull();
        }

        /// <summary>
        /// Only ItemDto instances that are not already cancelled can be removed.
        /// </summary>
        private bool PodeRemoverItem(object item)
        {
            return item is ItemDto itemDto && !itemDto.Cancelado;
        }

        /// <summary>
        /// In PAF mode the item stays in the list marked as cancelled, which excludes it from the
        /// totals. Otherwise it is removed by Numero. Remaining items keep their numbers, so the
        /// next item still gets the highest number plus one. Either way the Internacao is saved
        /// again.
        /// </summary>
        private void RemoverItem(object item)
        {
            try
            {
                ItemDto itemDto = item as ItemDto;
                if (DadosSistema.IsPaf)
                {
                    itemDto.Cancelado = true;
                }
                else
                {
                    // The filter is materialized into a list before Clear, and the same collection
                    // instance is refilled instead of replaced.
                    List<ItemDto> result = Itens.Where(x => x.Numero != itemDto.Numero)
                                                .ToListEmptyWhenNull();
                    Itens.Clear();
                    Itens.AddRange(result.ToListEmptyWhenNull());
                }

                SalvarInternacao();
            }
            catch (Exception e)
            {
                HelperException.ShowLastException(e);
            }
        }

        /// <summary>
        /// Passes the current Internacao to the left panel before leaving this panel.
        /// </summary>
        private void Gravar()
        {
            _seletorEsquerdo.Get<PainelEsquerdoInternacao>().AtualizarInternacao(Internacao);
            _seletorDireito.Voltar();
        }

        #endregion

        #endregion

        #region Atributos

        private readonly Seletor<IPainel> _seletorDireito;
        private readonly Action<object> _navegar;
        private readonly Action<ISelecaoCommandParameter, Action> _navegarEstoque;
        private readonly IWService _service;
        private readonly IAutenticacaoService _autenticacaoService;
        private readonly Seletor<IPainel> _seletorEsquerdo;
        /// <summary>
        /// Backing value that the QuantidadeEmHora getter recomputes on every read.
        /// </summary>
        private DateTime _quantidadeEmHora;
        /// <summary>
        /// Available balance and physical stock of the selected product, each minus the quantity of
        /// that product already in Itens. CriarItem sets them and ValidarQuantidade compares
        /// against them.
        /// </summary>
        private decimal _diferencaQuantidadeSaldoEQuantidadeMovimentacaoAtual;
        private decimal _diferencaQuantidadeEstoqueQuantidadeMovimentacaoAtual;
        /// <summary>
        /// Loaded once in Preencher, limited to the first page of 100 active people each.
        /// </summary>
        private IEnumerable<PessoaDto> _tecnicos;
        private IEnumerable<PessoaDto> _vendedores;

        #endregion

        public string InformacaoPesquisa
        {
            get => GetProperty(() => InformacaoPesquisa);
            set => SetProperty(() => InformacaoPesquisa, value);
        }

        /// <summary>
        /// Passes when the product is Vendavel, or when the typed text equals its ProdutoServico
        /// Id, so an exact Id reaches even a non-vendable product.
        /// </summary>
        public ValidateParameter<ProdutoServicoEmpresaDto> ValidarProdutoServicoSelecionado(string informacaoPesquisa)
        {
            var validateparameter = new ValidateParameter<ProdutoServicoEmpresaDto>(x => x.ProdutoServico.Id.Equals(informacaoPesquisa) || x.Vendavel, "Selecione um item 'Vendável'!");
            return validateparameter;
        }

        /// <summary>
        /// The list view calls back into CriarItem with the chosen product, which also refills the
        /// technician or seller list, and applies the same vendable rule.
        /// </summary>
        private void NavegarProdutoServicoListaView()
        {
            SelecaoValidacaoCommandParameter<ProdutoServicoEmpresaDto> selecao =
                new SelecaoValidacaoCommandParameter<ProdutoServicoEmpresaDto>("ProdutoServicoListaView", x => CriarItem(x), ValidarProdutoServicoSelecionado(InformacaoPesquisa));
            selecao.Parametros.Add("InformacaoPesquisa", InformacaoPesquisa);
            _navegar(selecao);
        }

        /// <summary>
        /// Prepares a newly chosen product. Reserved quantity is the sum of this product's
        /// Quantidade in Itens; for example, a balance of 10 with 4 already listed leaves 6
        /// available. Setting Quantidade to 1 then runs the stock validation, and a refused
        /// quantity without authorization resets the form.
        /// </summary>
        private void CriarItem(ProdutoServicoEmpresaDto produtoServicoEmpresaDto, bool preencherListaTecnicosVendedores = true)
        {
            // Cleared so an authorization granted for a previous product never carries over.
            Autorizacao = null;
            decimal totalEstoqueReservado = Itens.Where(x => x.ProdutoServicoEmpresaReferencia.Equals(produtoServicoEmpresaDto.Id)).Sum(x => x.Quantidade);
            _diferencaQuantidadeSaldoEQuantidadeMovimentacaoAtual = produtoServicoEmpresaDto.ProdutoEmpresa.Estoque.QuantidadeSaldo - totalEstoqueReservado;
            _diferencaQuantidadeEstoqueQuantidadeMovimentacaoAtual = produtoServicoEmpresaDto.ProdutoEmpresa.Estoque.Quantidade - totalEstoqueReservado;

            ProdutoServicoEmpresa = produtoServicoEmpresaDto;
            MostrarQuantidadeEmHora = produtoServicoEmpresaDto.ProdutoServico.UnidadeMedida.IsHora;
            if (preencherListaTecnicosVendedores)
            {
                ThreadPrincipal.Executar(PreencherListaTecnicosVendedores);
            }

            bool permitir = ValidarQuantidadeCallbackProdutoServico();
            if (!permitir)
            {
                InicializarPropriedades();
                return;
            }

            // Products (not services) whose stock is not normal get a stock-type view model that
            // reports its quantity through SetarQuantidade. If the typed text does not match a
            // grade barcode, the stock screen opens so the user can choose.
            if (HelperObject.Is<ServicoEmpresaDtoNull>(ProdutoServicoEmpresa.ServicoEmpresa) &&
                !produtoServicoEmpresaDto.ProdutoEmpresa.Estoque.IsNormal)
            {
                TipoEstoque = new TipoEstoqueSaidaViewModel(null, ProdutoServicoEmpresa.ProdutoEmpresa.Estoque).ObterTipoEstoque().ViewModelBase;
                TipoEstoque.ProjectedAsViewModel();
                TipoEstoque.ActionSetarQuantidade(SetarQuantidade);
                if (!PesquisarGrade())
                {
                    _navegarEstoque(TipoEstoque.EstoqueCommandParameter, SetarQuantidade);
                }
            }
            else
            {
                TipoEstoque?.Dispose();
                TipoEstoque = null;
                PodeInformarQuantidade = false;
            }

            // The search box shows the chosen product, and raising PodeFocoQuantidade moves focus
            // to the quantity field.
            InformacaoPesquisa = produtoServicoEmpresaDto.ToText;
            PodeFocoQuantidade = true;
        }

        /// <summary>
        /// Callback for the stock-type view model and the stock screen. The quantity becomes 0 when
        /// there is no stock-type view model.
        /// </summary>
        protected void SetarQuantidade()
        {
            Quantidade = TipoEstoque?.Quantidade ?? decimal.Zero;
        }

        /// <summary>
        /// The search text is stripped of diacritics and lowercased before it is compared with
        /// grade barcodes. Grade stock is tried first, then lot stock whose lots hold grade stock.
        /// The as casts yield null for other stock types, which the helpers treat as no match.
        /// </summary>
        private bool PesquisarGrade()
        {
            string informacaoPesquisa = HelperString.RemoveDiacritics(InformacaoPesquisa).ToLower();
            return PesquisarEstoqueGrade(ProdutoServicoEmpresa.ProdutoEmpresa.Estoque as EstoqueGradeDto, informacaoPesquisa)
                   || PesquisarEstoqueLoteGrade(ProdutoServicoEmpresa.ProdutoEmpresa.Estoque as EstoqueLoteDto, informacaoPesquisa);
        }

        private bool PesquisarEstoqueGrade(EstoqueGradeDto grade, string informacaoPesquisa)
        {
            if (HelperObject.IsNull(grade))
            {
                return false;
            }
            
            // The barcode is lowercased but keeps its diacritics, so a match needs the stored
            // barcode to have none.
            GradeDto gradeDto = grade.Grades.FirstOrDefault(a => a.CodigoBarras.ToLower().Equals(informacaoPesquisa));
            if (HelperObject.IsNotNull(gradeDto) && gradeDto.Estoque.IsNormal)
            {
                // The matched grade gets quantity 1 and becomes the only grade in the stock-type
                // DTO, so the item records just that grade.
                gradeDto.Estoque.Quantidade = 1;
                HelperObject.To<EstoqueGradeDto>(((EstoqueDto)TipoEstoque.Dto)).Grades = new List<GradeDto> {gradeDto};
                return true;
            }

            return false;
        }

        private bool PesquisarEstoqueLoteGrade(EstoqueLoteDto lote, string informacaoPesquisa)
        {
            if (HelperObject.IsNull(lote))
            {
                return false;
            }

            // Select is lazy and Any stops at the first true result, so only the first lot with a
            // matching grade is applied.
            bool resultado = lote.Lotes.Where(a => HelperObject.Is<EstoqueGradeDto>(a.Estoque)).Select(x => PesquisarEstoqueGrade((EstoqueGradeDto) x.Estoque, informacaoPesquisa)).Any(a => a);
            return resultado;
        }

        /// <summary>
        /// Resets the quantity to 1, which triggers ValidarQuantidade. It returns false only when
        /// that check flagged negative stock and no authorization was granted.
        /// </summary>
        protected bool ValidarQuantidadeCallbackProdutoServico()
        {
            Quantidade = decimal.One;
            return !EstoqueNegativo || HelperObject.IsNotNull(Autorizacao);
        }

        public TipoEstoqueBaseViewModel TipoEstoque
        {
            get => GetProperty(() => TipoEstoque);
            // Any non-null stock-type view model enables quantity entry, and clearing it disables
            // entry.
            set => SetProperty(() => TipoEstoque, value, () => PodeInformarQuantidade = TipoEstoque != null);
        }

        public bool PodeInformarQuantidade
        {
            get => GetProperty(() => PodeInformarQuantidade);
            set => SetProperty(() => PodeInformarQuantidade, value);
        }

        public bool PodeFocoQuantidade
        {
            get { return GetProperty(() => PodeFocoQuantidade); }
            // True moves focus to the quantity field, and false moves it back to the description
            // field. After a 100 ms delay the focus flags are toggled rather than set, so each
            // request changes the value and raises a notification.
            set { SetProperty(() => PodeFocoQuantidade, value, MudarFoco); }
        }

        private void MudarFoco()
        {
            if (PodeFocoQuantidade)
            {
                MudarFocoQuantidade();
            }
            else
            {
                DormirAsync(100, (o) => FocoDescricaoItem = !FocoDescricaoItem);
            }
        }

        public bool FocoDescricaoItem
        {
            get => GetProperty(() => FocoDescricaoItem);
            set => SetProperty(() => FocoDescricaoItem, value);
        }

        private void MudarFocoQuantidade()
        {
            DormirAsync(100, (o) => FocoQuantidade = !FocoQuantidade);
        }

        public bool FocoQuantidade
        {
            get => GetProperty(() => FocoQuantidade);
            set => SetProperty(() => FocoQuantidade, value);
        }

        /// <summary>
        /// Shows the quantity as hours with three digits and minutes with two; for example, 1.75
        /// gives 001:45. The setter reads the left three and right two characters, so "002:30"
        /// becomes 150 minutes and a quantity of 2.5.
        /// </summary>
        public string QuantidadeEmHorasDisplay
        {
            get
            {
                int horas = (int) Quantidade;
                int minutos = (int) Math.Round(
                        (Quantidade - (int) Quantidade) * 60);
                string formatoHora = $"{horas.ToStringLeftZero(3)}:{minutos.ToStringLeftZero(2)}";
                return formatoHora;
            }
            set
            {
                int valorHora = HelperString.ToInt(HelperString.CopiarTexto(value, Sentido.LadoEsquerdo, 3));
                int valorMinuto = HelperString.ToInt(HelperString.CopiarTexto(value, Sentido.LadoDireito, 2));
                int resultado = (valorHora * 60) + valorMinuto;
                Quantidade = (decimal) resultado / 60;
            }
        }

        /// <summary>
        /// Rounds the quantity to whole minutes and parses them back as a time of day. The hh
        /// format takes only the hours component of the TimeSpan, which excludes whole days. The
        /// setter converts a time of day to hours, so 01:30 gives 1.5.
        /// </summary>
        public DateTime QuantidadeEmHora
        {
            get
            {
                TimeSpan ts = TimeSpan.FromMinutes(
                    (double) Math.Round(Quantidade * 60));
                _quantidadeEmHora = Convert.ToDateTime(ts.ToString(@"hh\:mm"));
                return GetProperty(() => _quantidadeEmHora);
            }
            set
            {
                Quantidade =
                    (decimal) value.TimeOfDay.TotalMinutes / 60;
                SetProperty(() => QuantidadeEmHora, value);
            }
        }

        private ProdutoServicoEmpresaDto _produtoServicoEmpresa;
        public ProdutoServicoEmpresaDto ProdutoServicoEmpresa
        {
            get => _produtoServicoEmpresa;
            protected set => _produtoServicoEmpresa = value;
        }
        
        public KitDto Kit { get; protected set; }

        /// <summary>
        /// Every assignment, including internal ones, runs ValidarQuantidade.
        /// </summary>
        public decimal Quantidade
        {
            get => GetProperty(() => Quantidade);
            set => SetProperty(() => Quantidade, value, ValidarQuantidade);
        }

        /// <summary>
        /// Services and the no-product state skip every check. A quantity within the available
        /// balance passes. Above the balance but within physical stock, the user is asked and a
        /// permission is requested on yes. In any other case the quantity is zeroed and
        /// EstoqueNegativo is set. For example, with a balance difference of 5 and a stock
        /// difference of 8: 4 passes, 7 asks, and 9 is refused.
        /// </summary>
        protected void ValidarQuantidade()
        {
            if (ProdutoServicoEmpresa.ProdutoServico.Tipo == TipoProdutoServico.Servico || HelperObject.IsExactlyObject<ProdutoServicoEmpresaDtoNull>(ProdutoServicoEmpresa))
            {
                return;
            }

            ValidarQuantidadeMinima();
            if (DadosSistema.RetornarPermitirEstoqueNegativoPorTipoMovimentacao(TipoMovimentacao.Saida) ||
                Quantidade == decimal.Zero)
            {
                return;
            }

            if (Quantidade <= _diferencaQuantidadeSaldoEQuantidadeMovimentacaoAtual)
            {
                return;
            }

            if (Quantidade <= _diferencaQuantidadeEstoqueQuantidadeMovimentacaoAtual)
            {
                MessageBoxResult result = DialogoFactory.MostrarDialogoSimNao(MessagemQuantidadeSaldoNegativa());
                if (result.Equals(MessageBoxResult.Yes))
                {
                    Autorizacao = _autenticacaoService.Instancia.VerificarPermissao<MovimentacaoSaida, PermitirVenderEstoqueSaldoNegativo>();
                    if (HelperObject.IsNotNull(Autorizacao))
                    {
                        return;
                    }
                }
            }
            else
            {
                DialogoFactory.MostrarDialogoConfirma($"{ProdutoServicoEmpresa.ProdutoServico.Descricao} atingiu estoque negativo!", false);
            }

            Quantidade = decimal.Zero;
            EstoqueNegativo = true;
        }

        public bool EstoqueNegativo
        {
            get => GetProperty(() => EstoqueNegativo);
            set => SetProperty(() => EstoqueNegativo, value);
        }

        /// <summary>
        /// Holds the negative-stock permission for the current product. CriarItemDto attaches it to
        /// the item, and ValidarQuantidadeCallbackProdutoServico accepts negative stock when it is
        /// present.
        /// </summary>
        private AutorizacaoDto Autorizacao { get; set; }

        /// <summary>
        /// Only alerts and never changes the quantity. It is skipped when no minimum is set or the
        /// alert is turned off. For example, stock 10, minimum 3 and quantity 7 give 3 ≤ 3, so the
        /// alert shows.
        /// </summary>
        private void ValidarQuantidadeMinima()
        {
            if (ProdutoServicoEmpresa.ProdutoEmpresa.Estoque.QuantidadeMinima == decimal.Zero)
            {
                return;
            }

            if (!DadosSistema.ConfiguracaoDto.Saida.AlertarQuantidadeMinimaMaximaAtingida.Valor)
            {
                return;
            }

            if (ProdutoServicoEmpresa.ProdutoEmpresa.Estoque.Quantidade - Quantidade <=
                ProdutoServicoEmpresa.ProdutoEmpresa.Estoque.QuantidadeMinima)
            {
                DialogoFactory.MostrarDialogoConfirma(
                    $"Quantidade mínima em estoque atingida. Quantidade mínima: {ProdutoServicoEmpresa.ProdutoEmpresa.Estoque.QuantidadeMinima}.");
            }
        }

        private string MessagemQuantidadeSaldoNegativa()
        {
            return $"{ProdutoServicoEmpresa.ProdutoServico.Descricao} atingiu quantidade saldo negativa! " +
                   $"Porém, a quantidade em estoque é de {ProdutoServicoEmpresa.ProdutoEmpresa.Estoque.Quantidade}. " + 
                   "Continuar?";
        }

        public bool MostrarQuantidadeEmHora
        {
            get => GetProperty(() => MostrarQuantidadeEmHora);
            set => SetProperty(() => MostrarQuantidadeEmHora, value);
        }

        /// <summary>
        /// Every service call here blocks until it returns. The form is reset last, after the lists
        /// it depends on are loaded.
        /// </summary>
        public void Preencher(InternacaoDto internacaoDto)
        {
            Internacao = internacaoDto;
            IEnumerable<ItemDto> itens = _service.Canal<IInternacaoModuleService, IEnumerable<ItemDto>>(service => service.ObterItensInternacao(Internacao.Id));
            Itens = new ObservableCollection<ItemDto>(itens);
            PesquisaDto objetoPesquisaTecnicos = new PesquisaDto {Informacao = new PesquisaPessoaDto{TipoPessoaCadastro = TipoPessoaCadastro.Tecnico}, Pagina = 1, Tamanho = 100};
            PesquisaDto objetoPesquisaVendedores = new PesquisaDto {Informacao = new PesquisaPessoaDto{TipoPessoaCadastro = TipoPessoaCadastro.Vendedor}, Pagina = 1, Tamanho = 100};
            _tecnicos = _service.Canal<IPessoaModuleService, Task<PaginaEntityDto>>(x => x.PesquisarAtivosAsync(objetoPesquisaTecnicos)).Result.Lista.Cast<PessoaDto>();
            _vendedores = _service.Canal<IPessoaModuleService, Task<PaginaEntityDto>>(x => x.PesquisarAtivosAsync(objetoPesquisaVendedores)).Result.Lista.Cast<PessoaDto>();
            InicializarPropriedades();
        }

        public ObservableCollection<ItemDto> Itens
        {
            get => GetProperty(() => Itens);
            set => SetProperty(() => Itens, value);
        }

        /// <summary>
        /// Cancelled items, which are kept in PAF mode, are excluded from both totals.
        /// </summary>
        public decimal TotalBruto => Itens.Where(x => !x.Cancelado).Sum(x => x.TotalBruto);
        public decimal TotalLiquido => Itens.Where(x => !x.Cancelado).Sum(x => x.TotalLiquido);

        public InternacaoDto Internacao
        {
            get => GetProperty(() => Internacao);
            set => SetProperty(() => Internacao, value);
        }

        /// <summary>
        /// Caption for the person list: "Técnico" after a reset, and "Vendedor" when the list holds
        /// sellers.
        /// </summary>
        public string TecnicoVendedor
        {
            get => GetProperty(() => TecnicoVendedor);
            set => SetProperty(() => TecnicoVendedor, value);
        }

        private void IniciarListaTecnicosVendedores()
        {
            TecnicosVendedores.Limpar();
            TecnicosVendedores.Adicionar(new PessoaDto {Id = "Nenhum", Nome = "Nenhum"});
        }

        /// <summary>
        /// Services offer technicians, and anything else offers sellers, always after the "Nenhum"
        /// placeholder. Callers run it through ThreadPrincipal.Executar.
        /// </summary>
        private void PreencherListaTecnicosVendedores()
        {
            IniciarListaTecnicosVendedores();
            if (ProdutoServicoEmpresa.ProdutoServico.Tipo == TipoProdutoServico.Servico)
            {
                TecnicosVendedores.Adicionar(_tecnicos);
                TecnicosVendedores.PosicionarNoPrimeiro();
            }
            else
            {
                TecnicosVendedores.Adicionar(_vendedores);
                TecnicosVendedores.PosicionarNoPrimeiro();
                TecnicoVendedor = "Vendedor";
            }
        }

        public string Observacao
        {
            get => GetProperty(() => Observacao);
            set => SetProperty(() => Observacao, value);
        }

        /// <summary>
        /// Creates a new parameter on every read. Choosing a kit sets the quantity to 1 (which runs
        /// ValidarQuantidade against the current product), shows the kit in the search box and
        /// refills the person list.
        /// </summary>
        public ISelecaoCommandParameter KitCommandParameter => new SelecaoCommandParameter<KitDto>(
            "KitListaView", dto =>
                            {
                                Kit = dto;
                                Quantidade = decimal.One;
                                InformacaoPesquisa = dto.ToText;
                                ThreadPrincipal.Executar(PreencherListaTecnicosVendedores);
                            }, true);

        public ICommand F7Command { get; }

        /// <summary>
        /// Price of the kit item being posted. AdicionarItem sets it before each CriarItem(true),
        /// and CriarItemDto reads it only for kit items.
        /// </summary>
        public decimal PrecoItemKit
        {
            get => GetProperty(() => PrecoItemKit);
            set => SetProperty(() => PrecoItemKit, value);
        }
    }
}
