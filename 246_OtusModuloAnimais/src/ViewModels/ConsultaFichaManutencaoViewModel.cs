/*
 * Drives the editing screen for a veterinary consultation record: it loads the stored consultation
 * into bindable fields and writes them back through AtualizarDto. It also lets the user add sale
 * items by picking a product or service, checking stock and choosing a technician or seller. Each
 * item is created on the server through IMovimentacaoSaidaModuleService, and grade, lot or serial
 * stock goes through a separate stock view whose result is applied by a callback. The picked
 * product, the quantity, the stock differences and the pending authorization are shared state
 * across the search, validation and add steps, and InicializarPropriedades resets them after each
 * add or cancel. Other members handle the veterinarian list, scheduling a follow-up and printing
 * the record.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Linq.Expressions;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using DevExpress.Mvvm;
using DevExpress.XtraReports.UI;
using MelriRa.Application.Main.Dto;
using MelriRa.Application.Main.Dto.Auxiliares.Agendamentos;
using MelriRa.Application.Main.Dto.Auxiliares.Autorizacoes;
using MelriRa.Application.Main.Dto.Cadastros.Animais;
using MelriRa.Application.Main.Dto.Cadastros.Pessoas;
using MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos;
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Distributed.Wcf.Main.Contracts;
using MelriRa.Distributed.Wcf.Main.Contracts.CadastrosModulo;
using MelriRa.Distributed.Wcf.Main.Contracts.SaidasModulo;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.IndicadoresPresencaConsumidor;
using MelriRa.Infrastructure.Crosscutting.Dto;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Model;
using MelriRa.Infrastructure.Crosscutting.Module;
using MelriRa.Infrastructure.Crosscutting.Model.IndicadoresOperacaoConsumidorFinal;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Commands;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Right;
using MelriRa.Infrastructure.Crosscutting.ViewModel;
using Otus.Infraestrutura.Models;
using Otus.Infraestrutura.ViewModels;
using Otus.Infraestrutura.ViewModels.Estoques.Grades;
using Otus.Infraestrutura.ViewModels.Estoques.Lotes.LotesViewModel;
using Otus.Infraestrutura.ViewModels.Estoques.Seriais.SeriaisViewModel;
using Otus.Infraestrutura.ViewModels.Estoques.TiposEstoque;
using Otus.Modulo.Animais.Reports;
using Prism.Regions;

namespace Otus.Modulo.Animais.ViewModels
{
    public class ConsultaFichaManutencaoViewModel : FichaManutencaoDetalheBase<ConsultaDto>
    {
        #region Propriedades

        /// <summary>
        /// Backing value that the QuantidadeEmHora getter rebuilds from Quantidade on every read.
        /// </summary>
        private DateTime _quantidadeEmHora;

        /// <summary>
        /// Stock balance (QuantidadeSaldo) minus the quantity of the same product already in Itens,
        /// set in CriarItem; ValidarQuantidade compares Quantidade against it first.
        /// </summary>
        private decimal _diferencaQuantidadeSaldoEQuantidadeMovimentacaoAtual;

        /// <summary>
        /// Physical stock (Quantidade) minus the quantity already in Itens for the same product; a
        /// Quantidade above the balance difference but within this one may go through with an
        /// authorization.
        /// </summary>
        private decimal _diferencaQuantidadeEstoqueQuantidadeMovimentacaoAtual;

        /// <summary>
        /// Active technicians and sellers, fetched once in the constructor (first page, up to 100
        /// each) and reused every time a product or service is picked.
        /// </summary>
        private readonly IEnumerable<PessoaDto> _tecnicos;
        private readonly IEnumerable<PessoaDto> _vendedores;
        private AnimalDto _animalDto;

        private readonly IWService _service;
        private readonly NavigationBase _navigation;
        /// <summary>
        /// Action to run once the stock selection view has been used, and the parameter of that
        /// pending navigation; ProcessarCallbackEstoqueView runs the action only after the
        /// parameter has been cleared.
        /// </summary>
        private Action _callbackNavegar;
        private ISelecaoCommandParameter _navegarCommandParameter;

        /// <summary>
        /// Technician or seller picker for the item being added; its first entry is always the
        /// "Nenhum" placeholder, which ObterTecnicoVendedor turns into a null person.
        /// </summary>
        public Lista<PessoaDto> TecnicosVendedores { get; set; } = new Lista<PessoaDto>();

        #endregion Propriedades

        #region Construtor

        /// <summary>
        /// Creates only the print command; the service, navigation and item commands used by the
        /// other members are set up only by the three-argument constructor.
        /// </summary>
        public ConsultaFichaManutencaoViewModel(ConsultaDto baseDto) : base(baseDto)
        {
            ImprimirCommand = new DelegateCommand<object>(Imprimir, PodeImprimir);
        }

        /// <summary>
        /// Blocks on .Result for both person searches before the commands exist, so building the
        /// view model waits for two server round trips. Subscribes to ParametroInformado; Dispose
        /// removes that handler.
        /// </summary>
        public ConsultaFichaManutencaoViewModel(ConsultaDto dto, AnimalDto animalDto, NavigationBase navigation)
            : base(dto)
        {
            _navigation = navigation;
            _animalDto = animalDto;
            _service = DadosSistema.GetService();
            var objetoPesquisaTecnicos = new PesquisaDto
            {
                Informacao = new PesquisaPessoaDto
                {
                    TipoPessoaCadastro = TipoPessoaCadastro.Tecnico,
                },
                Pagina = 1,
                Tamanho = 100
            };
            var objetoPesquisaVendedores = new PesquisaDto
            {
                Informacao = new PesquisaPessoaDto
                {
                    TipoPessoaCadastro = TipoPessoaCadastro.Vendedor,
                },
                Pagina = 1,
                Tamanho = 100
            };
            _tecnicos = _service.Canal<IPessoaModuleService, Task<PaginaEntityDto>>(x => x.PesquisarAtivosAsync(objetoPesquisaTecnicos)).Result.Lista.Cast<PessoaDto>();
            _vendedores = _service.Canal<IPessoaModuleService, Task<PaginaEntityDto>>(x => x.PesquisarAtivosAsync(objetoPesquisaVendedores)).Result.Lista.Cast<PessoaDto>();

            InicializarPropriedades();
            PesquisarProdutoServicoCommand = new DelegateCommand(Pesquisar, () => true);
            RemoverProdutoServicoCommand = new DelegateCommand(InicializarPropriedades);
            AdicionarItemCommand = new DelegateCommand(AdicionarItem, PodeAdicionarItem);
            RemoverItemCommand = new DelegateCommand<object>(RemoverItem, PodeRemoverItem);
            MudarFocoQuantidadeCommand = new DelegateCommand(MudarFocoQuantidade);
            _navigation.ParametroInformado += NavigationOnParametroInformado;
            ImprimirCommand = new DelegateCommand<object>(Imprimir, PodeImprimir);
        }

        #endregion Construtor

        #region Métodos

        /// <summary>
        /// The command parameter must be a ConsultaDto; the report is built from it together with
        /// the current animal and shown as a preview dialog.
        /// </summary>
        private void Imprimir(object obj)
        {
            var _consulta = obj as ConsultaDto;
            var report = new ImpressoConsulta(_consulta, _animalDto).Processar();
            report.ShowPreviewDialog();
        }

        private bool PodeImprimir(object arg)
        {
            return DadosSistema.VerificarPermissao<Animal, PermitirManutencaoConsulta>();
        }

        /// <summary>
        /// Any parameter coming back from a navigated view is treated as the possible end of a
        /// stock selection.
        /// </summary>
        private void NavigationOnParametroInformado(object sender, NavigationParameters navigationParameters)
        {
            ProcessarCallbackEstoqueView();
        }

        /// <summary>
        /// While _navegarCommandParameter is still set, the stock view has not finished navigating
        /// (NavegarEstoqueView clears it), so nothing runs yet. The callback is cleared after it
        /// runs so it fires only once.
        /// </summary>
        private void ProcessarCallbackEstoqueView()
        {
            if (_navegarCommandParameter.IsNotNull()) return;
            _callbackNavegar?.Invoke();
            _callbackNavegar = null;
        }

        /// <summary>
        /// Replaces the animal whose owner becomes PessoaMovimentacao of new items and which is
        /// passed to the report and the scheduling parameters.
        /// </summary>
        public void SetarAnimal(AnimalDto animalDto)
        {
            _animalDto = animalDto;
        }

        /// <summary>
        /// Looks up the typed text as a product identifier. On a real match it must pass
        /// ValidarProdutoServicoSelecionado before it becomes the current item. A null-object
        /// result opens the product list view with the same text, so a partial description or code
        /// leads to a list search instead.
        /// </summary>
        private void Pesquisar()
        {
            try
            {
                var produtoServicoEmpresaDto = _service.Canal<IProdutoServicoModuleService, ProdutoServicoEmpresaDto>(service => service.ObterProdutoServicoEmpresaPorIdentificador(InformacaoPesquisa));
                if (produtoServicoEmpresaDto.IsNot<ProdutoServicoEmpresaDtoNull>())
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
            catch (Exception ex)
            {
                ex.ShowLastException();
            }
        }

        /// <summary>
        /// Puts the entry row back to its empty state: a null-object product, zero quantity and
        /// price, no stock view model (disposed first), the list holding only "Nenhum", and the
        /// label "Técnico". Called after each add, when the product is removed, and when a picked
        /// product fails the quantity check.
        /// </summary>
        private void InicializarPropriedades()
        {
            InformacaoPesquisa = string.Empty;
            ProdutoServicoEmpresa = new ProdutoServicoEmpresaDtoNull();
            Quantidade = decimal.Zero;
            Valor = decimal.Zero;
            PodeFocoQuantidade = false;
            EstoqueNegativo = false;
            TipoEstoque?.Dispose();
            TipoEstoque = null;
            MostrarQuantidadeEmHora = false;
            IniciarListaTecnicosVendedores();
            TecnicoVendedor = "Técnico";
            Observacao = string.Empty;
        }

        /// <summary>
        /// An item can be added only when a real product is selected and the quantity is above
        /// zero; ValidarQuantidade sets Quantidade back to zero on refused stock, which turns this
        /// off.
        /// </summary>
        private bool PodeAdicionarItem()
        {
            return ProdutoServicoEmpresa.IsNot<ProdutoServicoEmpresaDtoNull>() && Quantidade > decimal.Zero;
        }

        /// <summary>
        /// The server builds the final item from CriarItemDto. Its Numero is set locally to the
        /// current count plus one, the list is rebuilt ordered by Numero so bindings see a new
        /// collection, and the entry row is reset. MudarFoco then moves focus back to the
        /// description, because the reset left PodeFocoQuantidade false.
        /// </summary>
        private void AdicionarItem()
        {
            try
            {
                var dto = CriarItemDto();
                var retorno = _service.Canal<IMovimentacaoSaidaModuleService, Task<ItemDto>>(x => x.CriarItemMovimentacao(dto)).Result;
                retorno.Numero = Itens.Count() + 1;
                Itens = new List<ItemDto>(Itens) { retorno }.OrderBy(a => a.Numero);
                InicializarPropriedades();
                MudarFoco();
            }
            catch (Exception ex)
            {
                ex.ShowLastException();
            }
        }

        public IEnumerable<ItemDto> Itens
        {
            get { return GetProperty(() => Itens); }
            set { SetProperty(() => Itens, value); }
        }

        /// <summary>
        /// Gathers the entry row into the request sent to CriarItemMovimentacao. Without a
        /// TipoEstoque the stock is a plain EstoqueDto carrying the product's stock id and the
        /// typed quantity; otherwise the grade, lot or serial selection in TipoEstoque.Dto is sent.
        /// Both the seller and the technician fields get the same picked person.
        /// QuantidadeVendidaMovimentacao sums QuantidadeInformada of items already in the list for
        /// the same product, e.g. two earlier items of 2 and 3 give 5. Requires _animalDto to be
        /// set, since its owner is the customer.
        /// </summary>
        private ItemDto CriarItemDto()
        {
            var empresaMovimentacao = _service.Canal<IPessoaModuleService, PessoaDto>(service => service.ObterPessoaPorId(DadosSistema.EmpresaLogada.Id));
            var autorizacao = new List<AutorizacaoDto>();
            if (Autorizacao.IsNotNull())
            {
                autorizacao.Add(Autorizacao);
            }

            IndicadorPresencaComprador indicadorPresencaComprador = IndicadoresPresencaComprador.ObterPorCodigo(1);

            var dto = new ItemDto
            {
                ProdutoServicoEmpresaReferencia = ProdutoServicoEmpresa.Id,
                PrecoUnitarioInformado = Valor,
                QuantidadeInformada = Quantidade,
                Estoque = TipoEstoque == null
                    ? new EstoqueDto
                    {
                        Id = ProdutoServicoEmpresa.ProdutoEmpresa.Estoque.Id,
                        Quantidade = Quantidade
                    }
                    : TipoEstoque.Dto,
                VendedorResponsavel = ObterTecnicoVendedor(),
                TecnicoResponsavel = ObterTecnicoVendedor(),
                Autorizacoes = autorizacao,
                ObservacaoDigitada = Observacao,
                CondicaoEspecial = ProdutoServicoEmpresa.CondicaoEspecial,
                LimiteDesconto = ProdutoServicoEmpresa.LimiteDesconto,
                CalculadoPeloSistema = true,
                PessoaMovimentacao = _animalDto.Proprietario,
                EmpresaMovimentacao = empresaMovimentacao,
                QuantidadeVendidaMovimentacao = Itens.Where(x => x.ProdutoServicoEmpresaReferencia.Equals(ProdutoServicoEmpresa.Id)).Sum(x => x.QuantidadeInformada),
                DepartamentoReferencia = DadosSistema.ObterDepartamentoVenda().DepartamentoVendaReferencia,
                TipoMovimentacao = TipoMovimentacao.Saida,
                IndicadorOperacaoMovimentacao = new MelriRa.Infrastructure.Crosscutting.Dto.CodigoDescricaoDto
                {
                    Codigo = IndicadoresOperacaoConsumidorFinal.ObterConsumidorFinal().Codigo,
                    Descricao = IndicadoresOperacaoConsumidorFinal.ObterConsumidorFinal().Descricao
                },
                IndicadorPresencaCompradorMovimentacao = new MelriRa.Infrastructure.Crosscutting.Dto.CodigoDescricaoDto
                {
                    Codigo = indicadorPresencaComprador.Codigo,
                    Descricao = indicadorPresencaComprador.Descricao
                }
            };
            return dto;
        }

        /// <summary>
        /// Returns a PessoaDtoNull when nothing is selected or when the "Nenhum" placeholder is
        /// selected, so a real person is passed only when one was actually chosen.
        /// </summary>
        private PessoaDto ObterTecnicoVendedor()
        {
            if (TecnicosVendedores.PossuiItemSelecionado.Equals(false)) return new PessoaDtoNull();
            return TecnicosVendedores.ItemSelecionado.Id.Equals("Nenhum") ? new PessoaDtoNull() : TecnicosVendedores.ItemSelecionado;
        }

        /// <summary>
        /// Refuses anything that is not an ItemDto and items already marked Cancelado, so a
        /// cancelled item can't be cancelled again.
        /// </summary>
        private bool PodeRemoverItem(object item)
        {
            return item is ItemDto && ((item as ItemDto)?.Cancelado).Equals(false);
        }

        /// <summary>
        /// In PAF mode the item stays in the list and is only marked Cancelado; the early return
        /// still passes through finally, which hides the loader. Otherwise every item with the same
        /// Numero is dropped and Itens is replaced with a new list.
        /// </summary>
        private void RemoverItem(object item)
        {
            LoaderProcessoService.MostrarLoader(DadosSistema.IsPaf ? "Cancelando item" : "Excluindo item");
            try
            {
                var itemDto = item as ItemDto;

                if (DadosSistema.IsPaf)
                {
                    itemDto.Cancelado = true;
                    return;
                }

                var listaItensQueNaoForemOItemExcluido = from x in Itens
                                                         where !x.Numero.Equals(itemDto.Numero)
                                                         select x;

                Itens = listaItensQueNaoForemOItemExcluido.ToListEmptyWhenNull();
            }
            catch (Exception ex)
            {
                ex.ShowLastException();
            }
            finally
            {
                LoaderProcessoService.EsconderLoader();
            }
        }


        #endregion Métodos

        #region Produto Serviço

        public string InformacaoPesquisa
        {
            get { return GetProperty(() => InformacaoPesquisa); }
            set { SetProperty(() => InformacaoPesquisa, value); }
        }

        /// <summary>
        /// Accepts a product when its ProdutoServico.Id equals the search text, or when it is
        /// Vendavel; any other product is refused with the message shown.
        /// </summary>
        public ValidateParameter<ProdutoServicoEmpresaDto> ValidarProdutoServicoSelecionado(string informacaoPesquisa)
        {
            return new ValidateParameter<ProdutoServicoEmpresaDto>(
                x => x.ProdutoServico.Id.Equals(informacaoPesquisa) || x.Vendavel,
                "Selecione um item 'Vendável'!");
        }

        /// <summary>
        /// Opens ProdutoServicoListaView with the typed text as the "InformacaoPesquisa" parameter.
        /// The selection parameter also carries CriarItem and the same vendável rule. When the
        /// navigation finishes, _navigation.Resolucao is reset.
        /// </summary>
        private void NavegarProdutoServicoListaView()
        {
            var selecaoCommandParameter = new SelecaoValidacaoCommandParameter<ProdutoServicoEmpresaDto>("ProdutoServicoListaView", CriarItem, ValidarProdutoServicoSelecionado(InformacaoPesquisa))
            {
                Parametros =
                {
                    { "InformacaoPesquisa", InformacaoPesquisa }
                }
            };

            _navigation.Navegar(selecaoCommandParameter.View, result =>
            {
                _navigation.Resolucao?.Reset();
            }, selecaoCommandParameter.Parametros);
        }

        /// <summary>
        /// Makes the picked product the current item. Autorizacao is cleared first so an earlier
        /// authorization does not carry over. Both stock differences and ProdutoServicoEmpresa must
        /// be set before ValidarQuantidadeCallbackProdutoServico, because setting Quantidade runs
        /// ValidarQuantidade, which reads them. Example: balance 10, stock 15 and 4 already in the
        /// list give differences 6 and 11.
        /// </summary>
        private void CriarItem(ProdutoServicoEmpresaDto produtoServicoEmpresaDto)
        {
            Autorizacao = null;
            var quantidadeJaInformada = Itens.Where(x => x.ProdutoServicoEmpresaReferencia.Equals(produtoServicoEmpresaDto.Id)).Sum(x => x.Quantidade);
            _diferencaQuantidadeSaldoEQuantidadeMovimentacaoAtual = produtoServicoEmpresaDto.ProdutoEmpresa.Estoque.QuantidadeSaldo - quantidadeJaInformada;
            _diferencaQuantidadeEstoqueQuantidadeMovimentacaoAtual = produtoServicoEmpresaDto.ProdutoEmpresa.Estoque.Quantidade - quantidadeJaInformada;
            ProdutoServicoEmpresa = produtoServicoEmpresaDto;
            MostrarQuantidadeEmHora = produtoServicoEmpresaDto.ProdutoServico.UnidadeMedida.IsHora;
            // Fills the picker through ThreadPrincipal.Executar: technicians for a service,
            // sellers for anything else.
            ThreadPrincipal.Executar(PreencherListaTecnicosVendedores);
            // The quantity check starts at 1; if that leaves negative stock without authorization,
            // the whole entry row is reset and the product is dropped.
            if (ValidarQuantidadeCallbackProdutoServico().Equals(false))
            {
                InicializarPropriedades();
                return;
            }
            // Only products with non-normal stock (no service part) need grade, lot or serial
            // detail. A barcode that matches a grade directly skips the stock view; otherwise
            // NavegarEstoque opens it, and SetarQuantidade copies the chosen quantity back when it
            // returns.
            if (ProdutoServicoEmpresa.ServicoEmpresa.Is<ServicoEmpresaDtoNull>() && produtoServicoEmpresaDto.ProdutoEmpresa.Estoque.IsNormal.Equals(false))
            {
                TipoEstoque = new TipoEstoqueSaidaViewModel(null, ProdutoServicoEmpresa.ProdutoEmpresa.Estoque)
                    .ObterTipoEstoque().ViewModelBase;
                TipoEstoque.ProjectedAsViewModel();

                TipoEstoque.ActionSetarQuantidade(SetarQuantidade);

                if (PesquisarGrade().Equals(false)) NavegarEstoque(TipoEstoque.EstoqueCommandParameter, SetarQuantidade);
            }
            else
            {
                // Setting PodeInformarQuantidade here as well covers the case where TipoEstoque
                // was already null and the setter's change callback did not run.
                TipoEstoque?.Dispose();
                TipoEstoque = null;
                PodeInformarQuantidade = false;
            }

            // Prefills the current sale price and shows the product text in the search box;
            // PodeFocoQuantidade true moves focus to the quantity field.
            Valor = produtoServicoEmpresaDto.Preco.PrecoVendaVigente;
            InformacaoPesquisa = produtoServicoEmpresaDto.ToText;
            PodeFocoQuantidade = true;
        }

        /// <summary>
        /// Callback from the stock view model: takes its quantity, or zero when there is none.
        /// Setting Quantidade runs ValidarQuantidade again.
        /// </summary>
        protected void SetarQuantidade()
        {
            Quantidade = TipoEstoque?.Quantidade ?? decimal.Zero;
        }

        /// <summary>
        /// Compares case-insensitively and without diacritics against grade barcodes, first in a
        /// grade stock and then in the grades inside a lot stock. A stock that is neither type
        /// yields false.
        /// </summary>
        private bool PesquisarGrade()
        {
            var informacaoPesquisa = InformacaoPesquisa.RemoveDiacritics().ToLower();
            return PesquisarEstoqueGrade(ProdutoServicoEmpresa.ProdutoEmpresa.Estoque as EstoqueGradeDto, informacaoPesquisa)
                   || PesquisarEstoqueLoteGrade(ProdutoServicoEmpresa.ProdutoEmpresa.Estoque as EstoqueLoteDto, informacaoPesquisa);
        }

        /// <summary>
        /// On a barcode match with normal stock, the matched grade's quantity is set to 1 and
        /// TipoEstoque.Dto is narrowed to that single grade, so the item is sent with just that
        /// grade. A non-normal grade stock counts as no match.
        /// </summary>
        private bool PesquisarEstoqueGrade(EstoqueGradeDto grade, string informacaoPesquisa)
        {
            if (grade.IsNull()) return false;
            var gradeEncontrada = grade.Grades.FirstOrDefault(a => a.CodigoBarras.ToLower().Equals(informacaoPesquisa));
            if (gradeEncontrada.IsNotNull().Equals(false) || gradeEncontrada.Estoque.IsNormal.Equals(false)) return false;

            gradeEncontrada.Estoque.Quantidade = decimal.One;

            TipoEstoque.Dto.To<EstoqueGradeDto>().Grades = new List<GradeDto> { gradeEncontrada };
            return true;
        }

        /// <summary>
        /// Only lots whose stock is a grade are checked. Select is lazy and Any stops at the first
        /// true, so lots after the first match are not examined or changed.
        /// </summary>
        private bool PesquisarEstoqueLoteGrade(EstoqueLoteDto lote, string informacaoPesquisa)
        {
            if (lote.IsNull()) return false;
            return lote.Lotes
                       .Where(a => a.Estoque.Is<EstoqueGradeDto>())
                       .Select(x => PesquisarEstoqueGrade(x.Estoque as EstoqueGradeDto, informacaoPesquisa))
                       .Any(a => a.Equals(true));
        }

        /// <summary>
        /// Setting Quantidade to 1 runs ValidarQuantidade, which may set EstoqueNegativo or get an
        /// Autorizacao. The product is then usable if stock stayed non-negative or the negative
        /// stock was authorized.
        /// </summary>
        protected bool ValidarQuantidadeCallbackProdutoServico()
        {
            Quantidade = decimal.One;
            return EstoqueNegativo.Equals(false) || Autorizacao.IsNotNull();
        }

        /// <summary>
        /// After a change, PodeInformarQuantidade follows whether a stock view model exists.
        /// </summary>
        public TipoEstoqueBaseViewModel TipoEstoque
        {
            get { return GetProperty(() => TipoEstoque); }
            set
            {
                SetProperty(
                    () => TipoEstoque,
                    value,
                    () => PodeInformarQuantidade = TipoEstoque != null);
            }
        }

        public bool PodeInformarQuantidade
        {
            get { return GetProperty(() => PodeInformarQuantidade); }
            set { SetProperty(() => PodeInformarQuantidade, value); }
        }

        public bool PodeFocoQuantidade
        {
            get { return GetProperty(() => PodeFocoQuantidade); }
            set { SetProperty(() => PodeFocoQuantidade, value, MudarFoco); }
        }

        /// <summary>
        /// When the quantity field should get focus it is flipped after 100 ms; otherwise
        /// FocoDescricaoItem is flipped. Flipping rather than setting true makes the value change,
        /// and so notify, on every call.
        /// </summary>
        private void MudarFoco()
        {
            if (PodeFocoQuantidade)
            {
                MudarFocoQuantidade();
                return;
            }

            DormirAsync(100, (o) => { FocoDescricaoItem = !FocoDescricaoItem; });
        }

        public bool FocoDescricaoItem
        {
            get { return GetProperty(() => FocoDescricaoItem); }
            set { SetProperty(() => FocoDescricaoItem, value); }
        }

        private void MudarFocoQuantidade()
        {
            DormirAsync(100, (o) => { FocoQuantidade = !FocoQuantidade; });
        }

        public bool FocoQuantidade
        {
            get { return GetProperty(() => FocoQuantidade); }
            set { SetProperty(() => FocoQuantidade, value); }
        }

        /// <summary>
        /// Shows Quantidade as hours and minutes: 1.75 gives h = 1 and m = round(0.75 × 60) = 45.
        /// The setter reads the left three and right two characters as hours and minutes, so h = 2,
        /// m = 30 gives t = 150 and Quantidade = 2.5.
        /// </summary>
        public string QuantidadeEmHorasDisplay
        {
            get
            {
                int h = (int)Quantidade;
                int m = (int)Math.Round((Quantidade - (int)Quantidade) * 60);

                return string.Format("{0}:{1}", h.ToStringLeftZero(3), m.ToStringLeftZero(2));
            }
            set
            {
                int h = value.CopiarTexto(Sentido.Esquerda, 3).ToInt();
                int m = value.CopiarTexto(Sentido.Direita, 2).ToInt();
                int t = (h * 60) + m;

                Quantidade = (decimal)t / 60;
            }
        }

        /// <summary>
        /// Converts Quantidade to a time of day: 1.5 rounds to 90 minutes, formats as "01:30" and
        /// is parsed by Convert.ToDateTime as that time on the current date. The setter reverses
        /// this, taking only TimeOfDay, so 01:30 gives 90 / 60 = 1.5.
        /// </summary>
        public DateTime QuantidadeEmHora
        {
            get
            {
                var t = TimeSpan.FromMinutes((double)Math.Round(Quantidade * 60));

                _quantidadeEmHora = Convert.ToDateTime(t.ToString(@"hh\:mm"));

                return GetProperty(() => _quantidadeEmHora);
            }
            set
            {
                this.Quantidade = (decimal)value.TimeOfDay.TotalMinutes / 60;

                SetProperty(() => QuantidadeEmHora, value);
            }
        }

        public decimal Valor
        {
            get { return GetProperty(() => Valor); }
            set { SetProperty(() => Valor, value); }
        }

        /// <summary>
        /// Each change runs ValidarQuantidade, including changes that ValidarQuantidade itself
        /// makes.
        /// </summary>
        public decimal Quantidade
        {
            get { return GetProperty(() => Quantidade); }
            set { SetProperty(() => Quantidade, value, ValidarQuantidade); }
        }

        public ProdutoServicoEmpresaDto ProdutoServicoEmpresa { get; protected set; }

        /// <summary>
        /// Services skip all stock checks. For products the minimum-stock alert runs first. Zero
        /// quantity, or a configuration that allows negative stock on outgoing movements, ends the
        /// check. Example with differences 6 and 11: 5 passes. 8 asks the user and keeps the
        /// quantity only if the yes answer leads to a granted authorization. 12 only reports
        /// negative stock. Each refused case sets Quantidade to zero (which re-enters here and
        /// stops at the zero test) and sets EstoqueNegativo.
        /// </summary>
        protected void ValidarQuantidade()
        {
            if (ProdutoServicoEmpresa.ProdutoServico.Tipo == TipoProdutoServico.Servico)
                return;

            ValidarQuantidadeMinima();

            if (DadosSistema.RetornarPermitirEstoqueNegativoPorTipoMovimentacao(TipoMovimentacao.Saida) || Quantidade == decimal.Zero)
                return;

            if (Quantidade <= _diferencaQuantidadeSaldoEQuantidadeMovimentacaoAtual)
                return;

            if (Quantidade <= _diferencaQuantidadeEstoqueQuantidadeMovimentacaoAtual)
            {
                if (DialogoFactory.MostrarDialogoSimNao(MessagemQuantidadeSaldoNegativa()).Equals(MessageBoxResult.Yes))
                {
                    Autorizacao = DadosSistema.AutenticacaoService.Instancia.VerificarPermissao<MovimentacaoSaida, PermitirVenderEstoqueSaldoNegativo>();
                    if (Autorizacao.IsNotNull()) return;
                }
            }
            else
            {
                DialogoFactory.MostrarDialogoConfirma(string.Format("{0} atingiu estoque negativo!", ProdutoServicoEmpresa.ProdutoServico.Descricao));
            }
            Quantidade = decimal.Zero;
            EstoqueNegativo = true;
        }

        public bool EstoqueNegativo
        {
            get { return GetProperty(() => EstoqueNegativo); }
            set { SetProperty(() => EstoqueNegativo, value); }
        }

        /// <summary>
        /// Authorization granted for selling beyond the stock balance. It is cleared in CriarItem,
        /// and when present it is attached to the item and lets
        /// ValidarQuantidadeCallbackProdutoServico accept negative stock.
        /// </summary>
        private AutorizacaoDto Autorizacao { get; set; }

        /// <summary>
        /// No alert when the product has no minimum or the configuration turns the alert off.
        /// Otherwise stock minus Quantidade at or below the minimum warns: stock 20, minimum 5 and
        /// quantity 15 give 5 ≤ 5, so the message appears. It only warns and never changes the
        /// quantity.
        /// </summary>
        private void ValidarQuantidadeMinima()
        {
            if (ProdutoServicoEmpresa.ProdutoEmpresa.Estoque.QuantidadeMinima.Equals(decimal.Zero))
                return;
            if (DadosSistema.ConfiguracaoDto.Saida.AlertarQuantidadeMinimaMaximaAtingida.Valor.Equals(false))
                return;

            if (ProdutoServicoEmpresa.ProdutoEmpresa.Estoque.Quantidade - Quantidade <= ProdutoServicoEmpresa.ProdutoEmpresa.Estoque.QuantidadeMinima)
            {
                DialogoFactory.MostrarDialogoConfirma(string.Format("Quantidade mínima em estoque atingida. Quantidade mínima: {0}.", ProdutoServicoEmpresa.ProdutoEmpresa.Estoque.QuantidadeMinima));
            }
        }

        private string MessagemQuantidadeSaldoNegativa()
        {
            return string.Format("{0} atingiu quantidade saldo negativa! ", ProdutoServicoEmpresa.ProdutoServico.Descricao) +
            string.Format("Porém, a quantidade em estoque é de {0}. ", ProdutoServicoEmpresa.ProdutoEmpresa.Estoque.Quantidade) +
            "Continuar?";
        }

        #endregion Produto Serviço

        #region Técnico / Vendedor

        public bool MostrarQuantidadeEmHora
        {
            get { return GetProperty(() => MostrarQuantidadeEmHora); }
            set { SetProperty(() => MostrarQuantidadeEmHora, value); }
        }

        public string TecnicoVendedor
        {
            get { return GetProperty(() => TecnicoVendedor); }
            set { SetProperty(() => TecnicoVendedor, value); }
        }

        /// <summary>
        /// Clears the picker and adds the "Nenhum" entry, whose Id "Nenhum" is what
        /// ObterTecnicoVendedor checks for.
        /// </summary>
        private void IniciarListaTecnicosVendedores()
        {
            TecnicosVendedores.Limpar();
            TecnicosVendedores.Adicionar(new PessoaDto { Nome = "Nenhum", Id = "Nenhum" });
        }

        /// <summary>
        /// The label is set to "Vendedor" only for non-service types; the "Técnico" default comes
        /// from InicializarPropriedades.
        /// </summary>
        private void PreencherListaTecnicosVendedores()
        {
            IniciarListaTecnicosVendedores();
            switch (ProdutoServicoEmpresa.ProdutoServico.Tipo)
            {
                case TipoProdutoServico.Servico:
                    TecnicosVendedores.Adicionar(_tecnicos);
                    TecnicosVendedores.PosicionarNoPrimeiro();
                    break;

                default:
                    TecnicosVendedores.Adicionar(_vendedores);
                    TecnicosVendedores.PosicionarNoPrimeiro();
                    TecnicoVendedor = "Vendedor";
                    break;
            }
        }

        #endregion Técnico / Vendedor

        #region ColunasGrideItem

        public void Selecionar()
        {
            Selecionado = Selecionado.Equals(false);
        }

        public bool Selecionado
        {
            get { return GetProperty(() => Selecionado); }
            set { SetProperty(() => Selecionado, value); }
        }

        #endregion ColunasGrideItem

        #region Navegaçao

        /// <summary>
        /// Stores the callback and parameter for ProcessarCallbackEstoqueView. If the product list
        /// view is still the current journal entry, the stock view opens only after the region
        /// moves away from it; otherwise it opens at once.
        /// </summary>
        private void NavegarEstoque(ISelecaoCommandParameter commandParameter, Action callback)
        {
            _callbackNavegar = callback;
            _navegarCommandParameter = commandParameter;
            if (VerificarNavegandoProdutoServicoListaView())
            {
                AssinarEventoFimNavegacaoProdutoServicoListaView();
            }
            else
            {
                NavegarEstoqueView();
            }
        }

        private bool VerificarNavegandoProdutoServicoListaView()
        {
            // Compares the current journal entry's URI text with the list view name used in
            // NavegarProdutoServicoListaView.
            return _navigation.NavigationService.Journal.CurrentEntry.Uri.ToString() == "ProdutoServicoListaView";
        }

        private void AssinarEventoFimNavegacaoProdutoServicoListaView()
        {
            _navigation.NavigationService.Navigated += NavigationServiceOnNavigated;
        }

        /// <summary>
        /// Ignores navigations that still land on the list view, and does nothing if no stock
        /// navigation is pending. The handler unsubscribes before navigating, so it opens the stock
        /// view only once.
        /// </summary>
        private void NavigationServiceOnNavigated(object sender, RegionNavigationEventArgs regionNavigationEventArgs)
        {
            if (regionNavigationEventArgs.Uri.ToString() == "ProdutoServicoListaView") return;
            if (_navegarCommandParameter.IsNull()) return;
            _navigation.NavigationService.Navigated -= NavigationServiceOnNavigated;
            NavegarEstoqueView();
        }

        private void NavegarEstoqueView()
        {
            // The completion callback clears _navegarCommandParameter; from then on
            // ProcessarCallbackEstoqueView may run the stored callback.
            _navigation.Navegar(_navegarCommandParameter.View, (o) => { _navegarCommandParameter = null; }, _navegarCommandParameter.Parametros);
        }

        #endregion Navegaçao

        #region Right
        public bool PermiteManutencaoConsulta
        {
            get { return DadosSistema.VerificarPermissao<Animal, PermitirManutencaoConsulta>(); }
        }

        #endregion Right

        #region Agendamento

        /// <summary>
        /// Built again on every read, so it always carries the current DataConsulta, animal and
        /// owner. The DataConsulta setter raises a change for this property. Selecting an
        /// appointment only sets Agendado.
        /// </summary>
        public ISelecaoCommandParameter AgendamentoAdicionarCommandParameter
        {
            get
            {
                var agendamentoCommandParameter = new SelecaoCommandParameter<AgendamentoDto>("AgendamentoFichaAdicionarView",
                    (agendamento) => { Agendado = true; }, PodeAdicionarAgendamento);
                agendamentoCommandParameter.AdicionarParametro("DataHoraInicial", DataConsulta);
                agendamentoCommandParameter.AdicionarParametro("AnimalDto", _animalDto);
                agendamentoCommandParameter.AdicionarParametro("PessoaDto", _animalDto.Proprietario);
                return agendamentoCommandParameter;
            }
        }

        public bool Agendado
        {
            get { return GetProperty(() => Agendado); }
            // Also notifies AgendadoToText, the "Sim"/"Não" text derived from this flag.
            set { SetProperty(() => Agendado, value, () => { RaisePropertiesChanged(nameof(AgendadoToText)); }); }
        }

        public string AgendadoToText
        {
            get
            {
                if (!Agendado)
                    return "Não";

                return "Sim";
            }
        }

        public bool PodeAdicionarAgendamento
        {
            get { return DadosSistema.VerificarPermissao<Agendamento, Adicionar>(); }
        }

        #endregion Agendamento

        #region Veterinario
        /// <summary>
        /// Opens the person list limited to the Prescritor type and accepts only people whose
        /// Fisica.Prescritor is exactly a PrescritorDto. A chosen person reloads the veterinarian
        /// list positioned on that person.
        /// </summary>
        public ISelecaoCommandParameter VeterinarioCommandParameter
        {
            get
            {
                return
                    new SelecaoValidacaoCommandParameter<PessoaDto>
                        ("PessoaListaView", (veterinario) =>
                        {
                            ObterVeterinarios(veterinario.Id);
                        }
                        , new ValidateParameterPessoa<PessoaDto>(pessoaDto => pessoaDto.Fisica.Prescritor.IsExactlyObject<PrescritorDto>(), "Selecione um cadastro do tipo 'Prescritor'!", TipoPessoaCadastro.Prescritor));
            }
        }

        /// <summary>
        /// Loads active prescribers on each call, blocking on the result. The handler is removed
        /// from the old list before it is replaced, and added to the new one only after
        /// positioning. That order keeps the initial positioning from firing it, which is why
        /// VeterinarioNome is set directly here. With an empty or null reference, nothing is
        /// selected.
        /// </summary>
        public void ObterVeterinarios(string veterinarioReferencia)
        {
            var listaVendedoresPessoa = DadosSistema.GetService().Canal<IPessoaModuleService, Task<IEnumerable<PessoaDto>>>(service => service.ObterPessoasAtivasPorTipoCadastro(TipoPessoaCadastro.Prescritor)).Result;

            if (Veterinarios.IsNotNull())
                Veterinarios.AlterouItemSelecionadoEvent -= VeterinariosOnAlterouItemSelecionadoEvent;
            Veterinarios = new Lista<PessoaDto>();
            Veterinarios.AdicionarSemPosicionar(listaVendedoresPessoa);
            if (veterinarioReferencia.IsNullOrEmpty().Equals(false))
            {
                Veterinarios.Posicionar(x => x.Id.Equals(veterinarioReferencia));
                VeterinarioNome = Veterinarios?.ItemSelecionado?.Nome.ToStringEmptyWhenNull();
            }
            Veterinarios.AlterouItemSelecionadoEvent += VeterinariosOnAlterouItemSelecionadoEvent;
        }

        [Required(AllowEmptyStrings = false, ErrorMessage = "O campo 'Veterinário' é obrigatório.")]
        public string VeterinarioNome
        {
            get { return GetProperty(() => VeterinarioNome); }
            set { SetProperty(() => VeterinarioNome, value); }
        }

        public Lista<PessoaDto> Veterinarios
        {
            get { return GetProperty(() => Veterinarios); }
            set { SetProperty(() => Veterinarios, value); }
        }

        /// <summary>
        /// Keeps the bound name in step with the list selection made by the user.
        /// </summary>
        private void VeterinariosOnAlterouItemSelecionadoEvent(object sender, PessoaDto pessoaDto1)
        {
            VeterinarioNome = Veterinarios.ItemSelecionado.Nome;
        }
        #endregion Veterinario

        #region ConsultaFichaManutencao
        public string Anamnese
        {
            get { return GetProperty(() => Anamnese); }
            set { SetProperty(() => Anamnese, value); }
        }

        public string SuspeitaClinica
        {
            get { return GetProperty(() => SuspeitaClinica); }
            set { SetProperty(() => SuspeitaClinica, value); }
        }

        public string SinaisClinicos
        {
            get { return GetProperty(() => SinaisClinicos); }
            set { SetProperty(() => SinaisClinicos, value); }
        }

        public string Diagnostico
        {
            get { return GetProperty(() => Diagnostico); }
            set { SetProperty(() => Diagnostico, value); }
        }

        public string Tratamento
        {
            get { return GetProperty(() => Tratamento); }
            set { SetProperty(() => Tratamento, value); }
        }

        public string ExamesSolicitados
        {
            get { return GetProperty(() => ExamesSolicitados); }
            set { SetProperty(() => ExamesSolicitados, value); }
        }

        public string Observacao
        {
            get { return GetProperty(() => Observacao); }
            set { SetProperty(() => Observacao, value); }
        }

        public DateTime? DataConsulta
        {
            get { return GetProperty(() => DataConsulta); }
            set { SetProperty(() => DataConsulta, value, () => RaisePropertyChanged(() => AgendamentoAdicionarCommandParameter)); }
        }

        public long DavOsGerado
        {
            get { return GetProperty(() => DavOsGerado); }
            set { SetProperty(() => DavOsGerado, value); }
        }

        /// <summary>
        /// True only while no DAV/OS number is stored (zero) and the user holds the consultation
        /// maintenance permission.
        /// </summary>
        public bool NaoFaturado
        {
            get { return DavOsGerado == 0L && DadosSistema.VerificarPermissao<Animal, PermitirManutencaoConsulta>(); }
        }

        public ConsultaDto DtoAtualizado
        {
            get { return GetProperty(() => DtoAtualizado); }
            set { SetProperty(() => DtoAtualizado, value); }
        }

        /// <summary>
        /// Copies the stored consultation into the editable fields and loads the veterinarians
        /// positioned on the stored reference. A DataConsulta of DateTime.MinValue means no date
        /// and is shown as now.
        /// </summary>
        public override void ProjectedAsViewModel()
        {
            DtoAtualizado = base.Dto;
            ObterVeterinarios(base.Dto.VeterinarioReferencia);
            Anamnese = base.Dto.Anamnese;
            SuspeitaClinica = base.Dto.SuspeitaClinica;
            SinaisClinicos = base.Dto.SinaisClinicos;
            Diagnostico = base.Dto.Diagnostico;
            Tratamento = base.Dto.Tratamento;
            Observacao = base.Dto.Observacao;
            ExamesSolicitados = base.Dto.ExamesSolicitados;
            DataConsulta = base.Dto.DataConsulta == DateTime.MinValue ? DateTime.Now : base.Dto.DataConsulta;
            Agendado = base.Dto.Agendado;
            ProcessarItens();
            DavOsGerado = base.Dto.DavOsGerado;
        }

        /// <summary>
        /// Uses the DTO's item list directly and sets the logged company, fetched once from the
        /// service, on each item.
        /// </summary>
        private void ProcessarItens()
        {
            Itens = base.Dto.Itens;
            var empresaMovimentacao = DadosSistema.GetService().Canal<IPessoaModuleService, PessoaDto>(service => service.ObterPessoaPorId(DadosSistema.EmpresaLogada.Id));
            foreach (var item in Itens)
            {
                item.EmpresaMovimentacao = empresaMovimentacao;
            }
        }

        /// <summary>
        /// Does nothing unless the DTO is a ConsultaDto. Writes every field back, with the selected
        /// veterinarian and its Id (null when there is no list or selection), and maps a null
        /// DataConsulta to DateTime.MinValue, the reverse of ProjectedAsViewModel. It then calls
        /// UpdateModel and the base update.
        /// </summary>
        public override void AtualizarDto<T>(ref T dto)
        {
            var novoDto = dto as ConsultaDto;

            if (novoDto.IsNull()) return;
            DtoAtualizado = novoDto;
            novoDto.Veterinario = Veterinarios?.ItemSelecionado;
            novoDto.VeterinarioReferencia = Veterinarios?.ItemSelecionado?.Id;
            novoDto.Anamnese = Anamnese;
            novoDto.SuspeitaClinica = SuspeitaClinica;
            novoDto.SinaisClinicos = SinaisClinicos;
            novoDto.Diagnostico = Diagnostico;
            novoDto.Tratamento = Tratamento;
            novoDto.ExamesSolicitados = ExamesSolicitados;
            novoDto.Observacao = Observacao;
            novoDto.DataConsulta = DataConsulta ?? DateTime.MinValue;
            novoDto.Agendado = Agendado;
            novoDto.Itens = Itens;
            novoDto.DavOsGerado = DavOsGerado;
            UpdateModel(novoDto);
            base.AtualizarDto(ref novoDto);
        }

        public ICommand PesquisarProdutoServicoCommand { get; set; }

        public ICommand RemoverProdutoServicoCommand { get; set; }

        public ICommand AdicionarItemCommand { get; }

        public ICommand RemoverItemCommand { get; }

        public ICommand MudarFocoQuantidadeCommand { get; }

        public ICommand ImprimirCommand { get; set; }
        #endregion ConsultaFichaManutencao

        /// <summary>
        /// Requires Veterinarios to exist, as it does once ObterVeterinarios has run through
        /// ProjectedAsViewModel. Removes both event handlers added by this view model before the
        /// base disposal.
        /// </summary>
        public override void Dispose()
        {
            Veterinarios.AlterouItemSelecionadoEvent -= VeterinariosOnAlterouItemSelecionadoEvent;
            Veterinarios.Dispose();
            _navigation.ParametroInformado -= NavigationOnParametroInformado;
            base.Dispose();
        }
    }
}
