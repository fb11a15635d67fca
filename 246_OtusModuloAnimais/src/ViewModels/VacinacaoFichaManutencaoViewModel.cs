/*
 * Drives the editing form for one vaccination record and the product or service items attached to
 * it. ProjectedAsViewModel copies the VacinacaoDto into bindable properties, and AtualizarDto
 * writes them back. Items are added in a fixed order: Pesquisar looks the typed text up on the
 * server, or opens the product list view. CriarItem then prepares the chosen product, checks
 * stock, opens a stock-type screen if one is needed and fills the technician or seller list.
 * AdicionarItem asks the server to create the item. Several pieces of state (the stock
 * differences, Autorizacao, _callbackNavegar and _navegarCommandParameter) carry data between
 * these steps and the Quantidade setter's validation.
 */
using DevExpress.Mvvm;
using MelriRa.Application.Main.Dto;
using MelriRa.Application.Main.Dto.Auxiliares.Autorizacoes;
using MelriRa.Application.Main.Dto.Cadastros.Animais;
using MelriRa.Application.Main.Dto.Cadastros.Pessoas;
using MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos;
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.IndicadoresPresencaConsumidor;
using MelriRa.Infrastructure.Crosscutting.Dto;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Model.IndicadoresOperacaoConsumidorFinal;
using MelriRa.Infrastructure.Crosscutting.Module;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Commands;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Right;
using MelriRa.Infrastructure.Crosscutting.ViewModel;
using Otus.Infraestrutura.Models;
using Otus.Infraestrutura.ViewModels;
using Otus.Infraestrutura.ViewModels.Estoques.Grades;
using Otus.Infraestrutura.ViewModels.Estoques.Lotes;
using Otus.Infraestrutura.ViewModels.Estoques.Seriais;
using Otus.Infraestrutura.ViewModels.Estoques.TiposEstoque;
using Otus.Infraestrutura.Views;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using Prism.Regions;

namespace Otus.Modulo.Animais.ViewModels
{
    public class VacinacaoFichaManutencaoViewModel : FichaManutencaoDetalheBase<VacinacaoDto>
    {
        /// <summary>
        /// Backing value that the QuantidadeEmHora getter rebuilds from Quantidade on every read.
        /// </summary>
        private DateTime _quantidadeEmHora;
        /// <summary>
        /// Set by CriarItem to the stock QuantidadeSaldo minus the quantity of this product already
        /// in Itens; ValidarQuantidade accepts any Quantidade at or below it without asking.
        /// </summary>
        private decimal _diferencaQuantidadeSaldoEQuantidadeMovimentacaoAtual;
        /// <summary>
        /// Set by CriarItem to the stock Quantidade minus the quantity already in Itens; a
        /// Quantidade above the saldo difference but at or below this one may go on with an
        /// authorization.
        /// </summary>
        private decimal _diferencaQuantidadeEstoqueQuantidadeMovimentacaoAtual;

        /// <summary>
        /// Choices for the technician or seller of the next item; the first entry is always the
        /// "Nenhum" entry added by IniciarListaTecnicosVendedores.
        /// </summary>
        public Lista<PessoaDto> TecnicosVendedores { get; set; } = new Lista<PessoaDto>();
        /// <summary>
        /// Loaded once in the constructor and reused each time the list is filled for a service.
        /// </summary>
        private readonly IEnumerable<PessoaDto> _tecnicos;
        /// <summary>
        /// Loaded once in the constructor and reused each time the list is filled for a non-service
        /// item.
        /// </summary>
        private readonly IEnumerable<PessoaDto> _vendedores;

        private readonly NavigationBase _navigation;
        /// <summary>
        /// Action to run once the stock-type screen reports back; ProcessarCallbackEstoqueView
        /// invokes it and clears it.
        /// </summary>
        private Action _callbackNavegar;
        /// <summary>
        /// Navigation target of a pending stock-type screen; it stays set until that navigation's
        /// callback clears it.
        /// </summary>
        private ISelecaoCommandParameter _navegarCommandParameter;
        private AnimalDto _animalDto;

        public VacinacaoFichaManutencaoViewModel(VacinacaoDto baseDto) : base(baseDto)
        {
        }

        /// <summary>
        /// Fetches active technicians and sellers (page 1, up to 100 each) and waits on the
        /// results. The commands are built only after InicializarPropriedades, and the handler
        /// subscribed here is removed again in Dispose.
        /// </summary>
        public VacinacaoFichaManutencaoViewModel(VacinacaoDto baseDto, AnimalDto animalDto, NavigationBase navigation) : base(baseDto)
        {
            _navigation = navigation;
            _animalDto = animalDto;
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

            _tecnicos = DadosSistema.GetService().Canal((x) => x.PesquisarAtivosAsync(objetoPesquisaTecnicos)).Result.Lista.Cast<PessoaDto>();
            _vendedores = DadosSistema.GetService().Canal((x) => x.PesquisarAtivosAsync(objetoPesquisaVendedores)).Result.Lista.Cast<PessoaDto>();

            InicializarPropriedades();

            PesquisarProdutoServicoCommand = new DelegateCommand(Pesquisar, () => true);
            RemoverProdutoServicoCommand = new DelegateCommand(InicializarPropriedades);
            AdicionarItemCommand = new DelegateCommand(AdicionarItem, PodeAdicionarItem);
            RemoverItemCommand = new DelegateCommand<object>(RemoverItem, PodeRemoverItem);
            MudarFocoQuantidadeCommand = new DelegateCommand(MudarFocoQuantidade);
            _navigation.ParametroInformado += NavigationOnParametroInformado;
        }

        /// <summary>
        /// Any parameter reported by the navigation lets a pending stock-type callback run.
        /// </summary>
        private void NavigationOnParametroInformado(object sender, NavigationParameters navigationParameters)
        {
            ProcessarCallbackEstoqueView();
        }

        public void SetarAnimal(AnimalDto animalDto)
        {
            _animalDto = animalDto;
        }

        /// <summary>
        /// Looks up InformacaoPesquisa directly. A hit that passes the sellable check becomes the
        /// current item. A miss, signalled by the null-object DTO, opens the list view, whose
        /// selection goes back into CriarItem.
        /// </summary>
        private void Pesquisar()
        {
            try
            {
                var produtoServicoEmpresaDto = DadosSistema.GetService().Canal((service) => service.ObterProdutoServicoEmpresaPorIdentificador(InformacaoPesquisa));

                if (HelperObject.IsNot<ProdutoServicoEmpresaDtoNull>(produtoServicoEmpresaDto))
                {
                    // A rejected hit leaves the form unchanged; the validator holds the message to
                    // show.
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
            catch (Exception exception)
            {
                HelperException.ShowLastException(exception, String.Empty);
            }
        }

        /// <summary>
        /// Resets the item entry line. ProdutoServicoEmpresa is replaced by its null object before
        /// Quantidade is zeroed, because the Quantidade setter runs ValidarQuantidade, which reads
        /// ProdutoServicoEmpresa.
        /// </summary>
        private void InicializarPropriedades()
        {
            InformacaoPesquisa = String.Empty;
            ProdutoServicoEmpresa = new ProdutoServicoEmpresaDtoNull();
            Quantidade = Decimal.Zero;
            Valor = Decimal.Zero;
            PodeFocoQuantidade = false;
            EstoqueNegativo = false;
            // The previous stock-type view model is disposed before it is dropped; the setter also
            // sets PodeInformarQuantidade to false.
            TipoEstoque?.Dispose();
            TipoEstoque = null;
            MostrarQuantidadeEmHora = false;
            IniciarListaTecnicosVendedores();
            TecnicoVendedor = "Técnico";
        }

        /// <summary>
        /// Adding needs a real product, not the null object, and a positive quantity;
        /// ValidarQuantidade sets Quantidade to zero when stock is refused, which disables the
        /// command.
        /// </summary>
        private bool PodeAdicionarItem()
        {
            return HelperObject.IsNot<ProdutoServicoEmpresaDtoNull>(ProdutoServicoEmpresa) && Quantidade > Decimal.Zero;
        }

        /// <summary>
        /// The server builds the item from CriarItemDto. It is numbered one past the current count,
        /// and Itens is replaced with a new ordered sequence so the property setter sees a new
        /// value.
        /// </summary>
        private void AdicionarItem()
        {
            try
            {
                var itemDto = CriarItemDto();
                var itemDtoCriado = DadosSistema.GetService().Canal((x) => x.CriarItemMovimentacao(itemDto)).Result;

                itemDtoCriado.Numero = Itens.Count() + 1;

                Itens = new List<ItemDto>(Itens) { itemDtoCriado }.OrderBy(a => a.Numero);

                // Clearing the entry line sets PodeFocoQuantidade to false, so focus goes back to
                // the description field.
                InicializarPropriedades();

                MudarFoco();
            }
            catch (Exception exception)
            {
                HelperException.ShowLastException(exception, String.Empty);
            }
        }

        public IEnumerable<ItemDto> Itens
        {
            get { return GetProperty(() => Itens); }
            set { SetProperty(() => Itens, value); }
        }

        /// <summary>
        /// Cancelled items are left out, so in PAF mode a cancelled item stays in Itens but
        /// disappears from this text.
        /// </summary>
        public string ItensToText => string.Join("\n", Itens.Where(x => !x.Cancelado).Select(y => y.ProdutoServico.Descricao));

        /// <summary>
        /// Builds the request for a new item from the entry line, the animal's owner and the
        /// logged-in company. It calls the server for the company's full record and reads
        /// _animalDto, so SetarAnimal or the three-argument constructor must have supplied an
        /// animal.
        /// </summary>
        private ItemDto CriarItemDto()
        {
            var empresaLogada = DadosSistema.GetService().Canal((service) => service.ObterPessoaPorId(DadosSistema.EmpresaLogada.Id));

            var autorizacaoList = new List<AutorizacaoDto>();

            // An authorization granted by ValidarQuantidade for negative saldo goes with the item;
            // CriarItem clears it when the next product is chosen.
            if (HelperObject.IsNotNull(Autorizacao))
            {
                autorizacaoList.Add(Autorizacao);
            }

            var indicadorPresencaConsumidor = IndicadoresPresencaComprador.ObterPorCodigo(1);

            // Without a stock-type view model, the stock is a plain EstoqueDto carrying the
            // product's stock id and the entered quantity. The same ObterTecnicoVendedor choice is
            // used for both seller and technician. QuantidadeVendidaMovimentacao sums
            // QuantidadeInformada over items already in Itens for this product.
            var itemDto = new ItemDto
            {
                ProdutoServicoEmpresaReferencia = ProdutoServicoEmpresa.Id,
                PrecoUnitarioInformado = Valor,
                QuantidadeInformada = Quantidade,
                Estoque = HelperObject.IsNotNull(TipoEstoque) ? TipoEstoque.Dto : new EstoqueDto { Id = ProdutoServicoEmpresa.ProdutoEmpresa.Estoque.Id, Quantidade = Quantidade },
                VendedorResponsavel = ObterTecnicoVendedor(),
                TecnicoResponsavel = ObterTecnicoVendedor(),
                Autorizacoes = autorizacaoList,
                ObservacaoDigitada = Observacao,
                CondicaoEspecial = ProdutoServicoEmpresa.CondicaoEspecial,
                LimiteDesconto = ProdutoServicoEmpresa.LimiteDesconto,
                CalculadoPeloSistema = true,
                PessoaMovimentacao = _animalDto.Proprietario,
                EmpresaMovimentacao = empresaLogada,
                QuantidadeVendidaMovimentacao = Itens.Where(x => x.ProdutoServicoEmpresaReferencia.Equals(ProdutoServicoEmpresa.Id)).Sum(x => x.QuantidadeInformada),
                DepartamentoReferencia = DadosSistema.ObterDepartamentoVenda().DepartamentoVendaReferencia,
                TipoMovimentacao = TipoMovimentacao.Saida,
                IndicadorOperacaoMovimentacao = new CodigoDescricaoDto
                {
                    Codigo = IndicadoresOperacaoConsumidorFinal.ObterConsumidorFinal().Codigo,
                    Descricao = IndicadoresOperacaoConsumidorFinal.ObterConsumidorFinal().Descricao
                },
                IndicadorPresencaCompradorMovimentacao = new CodigoDescricaoDto
                {
                    Codigo = indicadorPresencaConsumidor.Codigo,
                    Descricao = indicadorPresencaConsumidor.Descricao
                },
            };

            return itemDto;
        }

        /// <summary>
        /// Returns the PessoaDtoNull object when nothing is selected or when the "Nenhum" entry is
        /// selected, so callers never get null here.
        /// </summary>
        private PessoaDto ObterTecnicoVendedor()
        {
            if (!TecnicosVendedores.PossuiItemSelecionado)
            {
                return new PessoaDtoNull();
            }

            if (TecnicosVendedores.ItemSelecionado.Id.Equals("Nenhum"))
            {
                return new PessoaDtoNull();
            }

            return TecnicosVendedores.ItemSelecionado;
        }



        /// <summary>
        /// Only an ItemDto that is not already cancelled can be removed; the parameter arrives
        /// untyped from the view.
        /// </summary>
        private bool PodeRemoverItem(object item)
        {
            return item is ItemDto && !((ItemDto)item).Cancelado;
        }

        /// <summary>
        /// In PAF mode the item is only flagged Cancelado and stays in Itens. Otherwise Itens is
        /// rebuilt without every entry that has the same Numero. The loader is hidden in finally,
        /// so it closes even when the removal throws.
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
                }
                else
                {
                    IEnumerable<ItemDto> itensList = Itens.Where(x => x.Numero != itemDto.Numero);

                    Itens = itensList.ToListEmptyWhenNull();
                }
            }
            catch (Exception exception)
            {
                HelperException.ShowLastException(exception, String.Empty);
            }
            finally
            {
                LoaderProcessoService.EsconderLoader();
            }
        }

        public String InformacaoPesquisa
        {
            get { return GetProperty(() => InformacaoPesquisa); }
            set { SetProperty(() => InformacaoPesquisa, value); }
        }

        public ValidateParameter<ProdutoServicoEmpresaDto> ValidarProdutoServicoSelecionado(String informacaoPesquisa)
        {
            // Accepts a product whose ProdutoServico.Id equals the typed search text, or any
            // product marked Vendavel. For example, typing the exact id of a non-sellable product
            // still passes.
            return new ValidateParameter<ProdutoServicoEmpresaDto>(x => x.ProdutoServico.Id.Equals(informacaoPesquisa) || x.Vendavel, "Selecione um item 'Vendável'!", HorizontalAlignment.Center);
        }

        /// <summary>
        /// Opens the product list view with the typed text as its InformacaoPesquisa parameter.
        /// CriarItem is the selection callback and the same validator applies; after the
        /// navigation, Resolucao is reset if it is set.
        /// </summary>
        private void NavegarProdutoServicoListaView()
        {
            var selecaoValidacaoCommandParameter = new SelecaoValidacaoCommandParameter<ProdutoServicoEmpresaDto>("ProdutoServicoListaView", CriarItem, ValidarProdutoServicoSelecionado(InformacaoPesquisa));

            selecaoValidacaoCommandParameter.Parametros.Add("InformacaoPesquisa", InformacaoPesquisa);

            _navigation.Navegar(selecaoValidacaoCommandParameter.View, result => _navigation.Resolucao?.Reset(), selecaoValidacaoCommandParameter.Parametros);
        }

        /// <summary>
        /// Prepares a chosen product as the current entry. The stock differences are computed
        /// before ProdutoServicoEmpresa is set and before Quantidade becomes 1, because that
        /// assignment triggers ValidarQuantidade, which reads both differences. Example: saldo 10,
        /// stock 12 and 3 already in Itens give differences of 7 and 9.
        /// </summary>
        private void CriarItem(ProdutoServicoEmpresaDto produtoServicoEmpresaDto)
        {
            // A previous product's authorization must not carry over to this one.
            Autorizacao = null;

            decimal quantidadeMovimentacao = Itens.Where(x => x.ProdutoServicoEmpresaReferencia.Equals(produtoServicoEmpresaDto.Id)).Sum(x => x.Quantidade);
            _diferencaQuantidadeSaldoEQuantidadeMovimentacaoAtual = produtoServicoEmpresaDto.ProdutoEmpresa.Estoque.QuantidadeSaldo - quantidadeMovimentacao;
            _diferencaQuantidadeEstoqueQuantidadeMovimentacaoAtual = produtoServicoEmpresaDto.ProdutoEmpresa.Estoque.Quantidade - quantidadeMovimentacao;
            ProdutoServicoEmpresa = produtoServicoEmpresaDto;
            MostrarQuantidadeEmHora = produtoServicoEmpresaDto.ProdutoServico.UnidadeMedida.IsHora;
            ThreadPrincipal.Executar(PreencherListaTecnicosVendedores);
            // If setting the quantity to 1 flagged negative stock without an authorization, the
            // product is dropped and the entry line is reset.
            if (ValidarQuantidadeCallbackProdutoServico() == false)
            {
                InicializarPropriedades();
                return;
            }

            // Only products, whose ServicoEmpresa is the null object, with a stock that is not
            // IsNormal get a stock-type view model. SetarQuantidade is its callback for pushing
            // the picked quantity back.
            if (HelperObject.Is<ServicoEmpresaDtoNull>(ProdutoServicoEmpresa.ServicoEmpresa) && !produtoServicoEmpresaDto.ProdutoEmpresa.Estoque.IsNormal)
            {
                TipoEstoque = new TipoEstoqueSaidaViewModel(null, ProdutoServicoEmpresa.ProdutoEmpresa.Estoque).ObterTipoEstoque().ViewModelBase;
                TipoEstoque.ProjectedAsViewModel();
                TipoEstoque.ActionSetarQuantidade(SetarQuantidade);

                // A barcode match in a grade fills the stock directly, so the stock screen is
                // opened only when there is no match.
                if (!PesquisarGrade())
                {
                    NavegarEstoque(TipoEstoque.EstoqueCommandParameter, SetarQuantidade);
                }
            }
            else
            {
                TipoEstoque?.Dispose();
                TipoEstoque = null;
                PodeInformarQuantidade = false;
            }

            // Price, display text and focus are set in every non-rejected case, including after a
            // stock screen has been queued.
            Valor = produtoServicoEmpresaDto.Preco.PrecoVendaVigente;
            InformacaoPesquisa = produtoServicoEmpresaDto.ToText;
            PodeFocoQuantidade = true;
        }

        /// <summary>
        /// Does nothing while a stock-screen navigation is still pending. Otherwise it runs the
        /// stored callback once and clears it, so repeated parameter events do not run it again.
        /// </summary>
        private void ProcessarCallbackEstoqueView()
        {
            if (HelperObject.IsNotNull(_navegarCommandParameter))
            {
                return;
            }

            _callbackNavegar?.Invoke();
            _callbackNavegar = null;
        }

        /// <summary>
        /// With no stock-type view model, Quantidade becomes 0.
        /// </summary>
        protected void SetarQuantidade()
        {
            Quantidade = this.TipoEstoque?.Quantidade ?? 0;
        }

        /// <summary>
        /// Compares the typed text, with diacritics removed and lowercased, against grade barcodes.
        /// The stock is tried first as a plain grade stock and then as a lot stock whose lots hold
        /// grades; a cast to the wrong type yields null, and the search then returns false.
        /// </summary>
        private bool PesquisarGrade()
        {
            var informacaoPesquisa = HelperString.RemoveDiacritics(InformacaoPesquisa).ToLower();

            return PesquisarEstoqueGrade(ProdutoServicoEmpresa.ProdutoEmpresa.Estoque as EstoqueGradeDto, informacaoPesquisa) || PesquisarEstoqueLoteGrade(ProdutoServicoEmpresa.ProdutoEmpresa.Estoque as EstoqueLoteDto, informacaoPesquisa);
        }

        private bool PesquisarEstoqueGrade(EstoqueGradeDto grade, string informacaoPesquisa)
        {
            if (HelperObject.IsNull(grade))
            {
                return false;
            }

            // Barcodes are lowercased before comparing, so a match ignores case on both sides.
            var gradeDto = grade.Grades.FirstOrDefault(a => a.CodigoBarras.ToLower().Equals(informacaoPesquisa));

            if (HelperObject.IsNotNull(gradeDto) && gradeDto.Estoque.IsNormal)
            {
                // A match counts as one unit, and the stock-type DTO keeps only that grade.
                gradeDto.Estoque.Quantidade = 1;
                TipoEstoque.Dto.To<EstoqueGradeDto>().Grades = new List<GradeDto> { gradeDto };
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

            // Select is lazy and Any stops at the first true result, so lots after the first
            // matching one are not searched.
            return lote.Lotes
                       .Where(a => a.Estoque.Is<EstoqueGradeDto>())
                       .Select(x => PesquisarEstoqueGrade(x.Estoque as EstoqueGradeDto, informacaoPesquisa))
                       .Any(a => a);
        }

        /// <summary>
        /// Starting every new product at quantity 1 runs the stock checks once. The result is false
        /// only when those checks set EstoqueNegativo and no authorization was granted.
        /// </summary>
        protected bool ValidarQuantidadeCallbackProdutoServico()
        {
            Quantidade = 1;

            return EstoqueNegativo == false || HelperObject.IsNotNull(Autorizacao);
        }

        /// <summary>
        /// Setting this also updates PodeInformarQuantidade: true when a stock-type view model is
        /// present and false when it is null.
        /// </summary>
        public TipoEstoqueBaseViewModel TipoEstoque
        {
            get { return GetProperty(() => TipoEstoque); }
            set
            {
                SetProperty(() => TipoEstoque, value, () =>
                {
                    PodeInformarQuantidade = TipoEstoque != null;
                });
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
            // Each change moves focus: to quantity when true, back to the description when false.
            set { SetProperty(() => PodeFocoQuantidade, value, MudarFoco); }
        }

        /// <summary>
        /// Focus is moved by toggling a bound flag after a 100 ms delay, so every call produces a
        /// change the view can react to even if the flag had the same value.
        /// </summary>
        private void MudarFoco()
        {
            if (PodeFocoQuantidade)
            {
                MudarFocoQuantidade();
            }
            else
            {
                DormirAsync(100, o =>
                {
                    FocoDescricaoItem = !FocoDescricaoItem;
                });
            }
        }

        public bool FocoDescricaoItem
        {
            get { return GetProperty(() => FocoDescricaoItem); }
            set { SetProperty(() => FocoDescricaoItem, value); }
        }

        public ICommand MudarFocoQuantidadeCommand { get; }

        private void MudarFocoQuantidade()
        {
            DormirAsync(100, o =>
            {
                FocoQuantidade = !FocoQuantidade;
            });
        }

        public bool FocoQuantidade
        {
            get { return GetProperty(() => FocoQuantidade); }
            set { SetProperty(() => FocoQuantidade, value); }
        }

        /// <summary>
        /// Shows Quantidade as hours and minutes: 1.5 gives hours 1 and minutes round(0.5 × 60) =
        /// 30, each passed to ToStringLeftZero with widths 3 and 2. The setter reads three
        /// characters from the left as hours and two from the right as minutes, so "001:30" gives
        /// 90 minutes, which is 1.5.
        /// </summary>
        public String QuantidadeEmHorasDisplay
        {
            get
            {
                var quantidadeHoras = (int)Quantidade;
                var quantidadeMinutos = (int)Math.Round((Quantidade - (int)Quantidade) * 60);
                return $"{quantidadeHoras.ToStringLeftZero(3)}:{quantidadeMinutos.ToStringLeftZero(2)}";
            }
            set
            {
                var horas = value.CopiarTexto(Sentido.Esquerda, 3).ToInt();
                var minutos = value.CopiarTexto(Sentido.Direita, 2).ToInt();

                var quantidadeMinutos = horas * 60 + minutos;
                Quantidade = (decimal)quantidadeMinutos / 60;
            }
        }

        /// <summary>
        /// Turns Quantidade into a time of day: 1.25 gives 75 minutes, formatted as "01:15" and
        /// parsed into a DateTime. The setter reverses this: 01:15 gives 75 / 60 = 1.25.
        /// </summary>
        public DateTime QuantidadeEmHora
        {
            get
            {
                var ts = TimeSpan.FromMinutes((double)Math.Round(Quantidade * 60));
                _quantidadeEmHora = Convert.ToDateTime(ts.ToString(@"hh\:mm"));
                return GetProperty(() => _quantidadeEmHora);
            }
            set
            {
                Quantidade = (decimal)value.TimeOfDay.TotalMinutes / 60;
                SetProperty(() => QuantidadeEmHora, value);
            }
        }

        public decimal Valor
        {
            get { return GetProperty(() => Valor); }
            set { SetProperty(() => Valor, value); }
        }

        public decimal Quantidade
        {
            get { return GetProperty(() => Quantidade); }
            // Every change runs ValidarQuantidade, including resets from InicializarPropriedades
            // and the reset to zero inside ValidarQuantidade itself.
            set { SetProperty(() => Quantidade, value, ValidarQuantidade); }
        }

        public ProdutoServicoEmpresaDto ProdutoServicoEmpresa { get; protected set; }

        /// <summary>
        /// Checks stock for products, not services. If negative stock is allowed for outgoing
        /// movements, or the quantity is zero, it accepts. With differences of 7 (saldo) and 9
        /// (stock), a quantity of 6 is accepted. A quantity of 8 asks whether to go on and then
        /// requests permission. A quantity of 10 shows a negative-stock message. A refusal sets
        /// Quantidade to zero and EstoqueNegativo to true.
        /// </summary>
        protected void ValidarQuantidade()
        {
            if (ProdutoServicoEmpresa.ProdutoServico.Tipo == TipoProdutoServico.Servico)
            {
                return;
            }

            ValidarQuantidadeMinima();

            if (DadosSistema.RetornarPermitirEstoqueNegativoPorTipoMovimentacao(TipoMovimentacao.Saida) || Quantidade == Decimal.Zero)
            {
                return;
            }

            if (Quantidade <= _diferencaQuantidadeSaldoEQuantidadeMovimentacaoAtual)
            {
                return;
            }

            if (Quantidade <= _diferencaQuantidadeEstoqueQuantidadeMovimentacaoAtual)
            {
                if (DialogoFactory.MostrarDialogoSimNao(MessagemQuantidadeSaldoNegativa(), false, 0, HorizontalAlignment.Center) == MessageBoxResult.Yes)
                {
                    Autorizacao = DadosSistema.AutenticacaoService.Instancia.VerificarPermissao<MovimentacaoSaida, PermitirVenderEstoqueSaldoNegativo>();

                    if (HelperObject.IsNotNull(Autorizacao))
                    {
                        return;
                    }
                }
            }
            else
            {
                DialogoFactory.MostrarDialogoConfirma($"{ProdutoServicoEmpresa.ProdutoServico.Descricao} atingiu estoque negativo!");
            }

            // Setting zero re-enters this method through the setter, which runs the minimum check
            // again and then returns at the zero test.
            Quantidade = Decimal.Zero;
            EstoqueNegativo = true;
        }

        public bool EstoqueNegativo
        {
            get { return GetProperty(() => EstoqueNegativo); }
            set { SetProperty(() => EstoqueNegativo, value); }
        }

        /// <summary>
        /// Permission returned by the negative-saldo prompt. CriarItem clears it, CriarItemDto
        /// attaches it, and ValidarQuantidadeCallbackProdutoServico accepts negative stock while it
        /// is set.
        /// </summary>
        AutorizacaoDto Autorizacao { get; set; }

        /// <summary>
        /// Warns only if the stock has a non-zero minimum and the outgoing-movement configuration
        /// asks for alerts. Example: stock 10, minimum 8 and quantity 2 give 10 − 2 = 8, which
        /// reaches the minimum and shows the warning.
        /// </summary>
        private void ValidarQuantidadeMinima()
        {
            if (ProdutoServicoEmpresa.ProdutoEmpresa.Estoque.QuantidadeMinima == decimal.Zero)
            {
                return;
            }

            if (DadosSistema.ConfiguracaoDto.Saida.AlertarQuantidadeMinimaMaximaAtingida.Valor == false)
            {
                return;
            }

            if (ProdutoServicoEmpresa.ProdutoEmpresa.Estoque.Quantidade - Quantidade <= ProdutoServicoEmpresa.ProdutoEmpresa.Estoque.QuantidadeMinima)
            {
                DialogoFactory.MostrarDialogoConfirma($"Quantidade mínima em estoque atingida. Quantidade mínima: {ProdutoServicoEmpresa.ProdutoEmpresa.Estoque.QuantidadeMinima}.");
            }
        }

        private String MessagemQuantidadeSaldoNegativa()
        {
            return $"{ProdutoServicoEmpresa.ProdutoServico.Descricao} atingiu quantidade saldo negativa! " +
                $"Porém, a quantidade em estoque é de {ProdutoServicoEmpresa.ProdutoEmpresa.Estoque.Quantidade}. " +
                "Continuar?";
        }

        public bool MostrarQuantidadeEmHora
        {
            get { return GetProperty(() => MostrarQuantidadeEmHora); }
            set { SetProperty(() => MostrarQuantidadeEmHora, value); }
        }

        /// <summary>
        /// Label for the technician or seller selector: "Técnico" after a reset, and "Vendedor"
        /// once a non-service product is chosen.
        /// </summary>
        public String TecnicoVendedor
        {
            get { return GetProperty(() => TecnicoVendedor); }
            set { SetProperty(() => TecnicoVendedor, value); }
        }

        /// <summary>
        /// The "Nenhum" entry uses the same text for Id and Nome; ObterTecnicoVendedor matches its
        /// Id to treat it as no choice.
        /// </summary>
        private void IniciarListaTecnicosVendedores()
        {
            TecnicosVendedores.Limpar();
            TecnicosVendedores.Adicionar(
                new PessoaDto
                {
                    Nome = "Nenhum",
                    Id = "Nenhum"
                });
        }

        /// <summary>
        /// Services offer the cached technicians, and other items the cached sellers. The list is
        /// rebuilt from the "Nenhum" entry each time, so picks from a previous product do not stay.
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

        /// <summary>
        /// Keeps the callback and target for the stock screen. If the product list view is still
        /// the current journal entry, it waits until navigation leaves that view; otherwise it
        /// navigates right away.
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
            return _navigation.NavigationService.Journal.CurrentEntry.Uri.ToString() == "ProdutoServicoListaView";
        }

        private void AssinarEventoFimNavegacaoProdutoServicoListaView()
        {
            _navigation.NavigationService.Navigated += NavigationServiceOnNavigated;
        }

        /// <summary>
        /// Ignores navigations that land on the product list view, or that arrive with no stock
        /// screen pending. It unsubscribes before navigating, so the stock screen is opened only
        /// once.
        /// </summary>
        private void NavigationServiceOnNavigated(object sender, RegionNavigationEventArgs regionNavigationEventArgs)
        {
            if (regionNavigationEventArgs.Uri.ToString() == "ProdutoServicoListaView")
            {
                return;
            }

            if (HelperObject.IsNull(_navegarCommandParameter))
            {
                return;
            }

            _navigation.NavigationService.Navigated -= NavigationServiceOnNavigated;
            NavegarEstoqueView();
        }

        private void NavegarEstoqueView()
        {
            // The navigation callback clears the pending target, which lets
            // ProcessarCallbackEstoqueView run the stored callback on the next parameter event.
            _navigation.Navegar(_navegarCommandParameter.View, o =>
            {
                _navegarCommandParameter = null;
            }, _navegarCommandParameter.Parametros);
        }

        public void Selecionar()
        {
            Selecionado = !Selecionado;
        }

        public Boolean Selecionado
        {
            get { return GetProperty(() => Selecionado); }
            set { SetProperty(() => Selecionado, value); }
        }

        public bool PermiteManutencaoVacina => DadosSistema.VerificarPermissao<Animal, PermitirManutencaoVacina>();

        public String LaboratorioNome
        {
            get { return GetProperty(() => LaboratorioNome); }
            set { SetProperty(() => LaboratorioNome, value); }
        }

        /// <summary>
        /// A new parameter object is built on every read. The validator accepts only people for
        /// whom IsExactlyObject&lt;PrescritorDto&gt; holds on Fisica.Prescritor. A selection
        /// reloads the prescriber list and positions it on the chosen person's Id.
        /// </summary>
        public ISelecaoCommandParameter VeterinarioCommandParameter => new SelecaoValidacaoCommandParameter<PessoaDto>("PessoaListaView", veterinario => { ObterVeterinarios(veterinario.Id); }, new ValidateParameterPessoa<PessoaDto>(pessoaDto => HelperObject.IsExactlyObject<PrescritorDto>(pessoaDto.Fisica.Prescritor), "Selecione um cadastro do tipo 'Prescritor'!", TipoPessoaCadastro.Prescritor, HorizontalAlignment.Center));

        /// <summary>
        /// Replaces Veterinarios with all active prescribers. The handler is detached from the old
        /// list first, and attached to the new one only after positioning on veterinarioReferencia,
        /// so setting the initial selection does not go through the handler. An empty reference
        /// leaves VeterinarioNome unchanged.
        /// </summary>
        public void ObterVeterinarios(String veterinarioReferencia)
        {
            var pessoaList = DadosSistema.GetService().Canal((service) => service.ObterPessoasAtivasPorTipoCadastro(TipoPessoaCadastro.Prescritor)).Result;

            if (Veterinarios.IsNotNull())
            {
                Veterinarios.AlterouItemSelecionadoEvent -= VeterinariosOnAlterouItemSelecionadoEvent;
            }

            Veterinarios = new Lista<PessoaDto>();
            Veterinarios.AdicionarSemPosicionar(pessoaList);

            if (!veterinarioReferencia.IsNullOrEmpty())
            {
                Veterinarios.Posicionar(x => x.Id.Equals(veterinarioReferencia));
                VeterinarioNome = Veterinarios?.ItemSelecionado?.Nome.ToStringEmptyWhenNull();
            }
            Veterinarios.AlterouItemSelecionadoEvent += VeterinariosOnAlterouItemSelecionadoEvent;
        }
        
        public Lista<PessoaDto> Veterinarios
        {
            get { return GetProperty(() => Veterinarios); }
            set { SetProperty(() => Veterinarios, value); }
        }

        public String VeterinarioNome
        {
            get { return GetProperty(() => VeterinarioNome); }
            set { SetProperty(() => VeterinarioNome, value); }
        }

        private void VeterinariosOnAlterouItemSelecionadoEvent(object sender, PessoaDto pessoaDto1)
        {
            VeterinarioNome = Veterinarios.ItemSelecionado.Nome;
        }

        public String Lote
        {
            get { return GetProperty(() => Lote); }
            set { SetProperty(() => Lote, value); }
        }

        public Int32 NumeroDose
        {
            get { return GetProperty(() => NumeroDose); }
            set { SetProperty(() => NumeroDose, value); }
        }

        /// <summary>
        /// Appends the chosen texts, joined by single spaces, to Observacao. Existing text is
        /// trimmed at its end and given one separating space, so "abc  " plus ["x","y"] becomes
        /// "abc x y"; an empty Observacao becomes "x y".
        /// </summary>
        public SelecaoCommandParameter<IEnumerable<ObservacaoDadoAdicionalDto>> ObservacaoCommandParameter => new SelecaoCommandParameter<IEnumerable<ObservacaoDadoAdicionalDto>>("ObservacaoDadoAdicionalListaView", observacao =>
        {
            if (!string.IsNullOrEmpty(Observacao))
            {
                Observacao = Observacao.TrimEnd() + " ";
            }
            Observacao += string.Join(" ", observacao.Select(x => x.Conteudo));
        }, true);


        public String Observacao
        {
            get { return GetProperty(() => Observacao); }
            set { SetProperty(() => Observacao, value); }
        }

        public DateTime DataAplicacao
        {
            get { return GetProperty(() => DataAplicacao); }
            // The scheduling parameter carries DataAplicacao, so it is raised again whenever the
            // date changes.
            set { SetProperty(() => DataAplicacao, value, () =>
            {
                RaisePropertyChanged(() => AgendamentoAdicionarCommandParameter);
            }); }
        }

        public String DoseAplicadaToText
        {
            get
            {
                return DoseAplicada ? "- Aplicada" : "- Não aplicada";
            }
        }

        public String AgendadoToText
        {
            get
            {
                return Agendado ? "Sim" : "Não";
            }
        }

        /// <summary>
        /// Built new on each read from the current date, animal, owner and observation. Completing
        /// the scheduling view sets Agendado to true. It reads _animalDto.Proprietario, so an
        /// animal must be set before the view asks for it.
        /// </summary>
        public ISelecaoCommandParameter AgendamentoAdicionarCommandParameter
        {
            get
            {
                var commandParameter = new SelecaoCommandParameter<MelriRa.Application.Main.Dto.Auxiliares.Agendamentos.AgendamentoDto>("AgendamentoFichaAdicionarView", (agendamento) =>
                {
                    Agendado = true;
                }, true);

                commandParameter.AdicionarParametro("DataHoraInicial", DataAplicacao);
                commandParameter.AdicionarParametro("AnimalDto", _animalDto);
                commandParameter.AdicionarParametro("PessoaDto", _animalDto.Proprietario);
                commandParameter.AdicionarParametro("Observacao", Observacao);
                commandParameter.AdicionarParametro("Assunto", "Vacinação");

                return commandParameter;
            }
        }

        public bool Agendado
        {
            get { return GetProperty(() => Agendado); }
            set
            {
                SetProperty(() => Agendado, value, () =>
                {
                    RaisePropertyChanged(() => AgendadoToText);
                });
            }
        }

        public bool DoseAplicada
        {
            get { return GetProperty(() => DoseAplicada); }
            set
            {
                SetProperty(() => DoseAplicada, value, () =>
                {
                    RaisePropertyChanged(() => DoseAplicadaToText);
                });
            }
        }

        public Int64 DavOsGerado
        {
            get { return GetProperty(() => DavOsGerado); }
            set { SetProperty(() => DavOsGerado, value); }
        }

        /// <summary>
        /// An item not yet invoiced has DavOsGerado equal to 0; the vaccine-maintenance permission
        /// is also required.
        /// </summary>
        public Boolean NaoFaturado => DavOsGerado == 0 && DadosSistema.VerificarPermissao<Animal, PermitirManutencaoVacina>();

        /// <summary>
        /// Loads the DTO into the form. A DataAplicacao of DateTime.MinValue, meaning no date, is
        /// shown as the current time. ObterVeterinarios runs before the other fields so the
        /// prescriber list and its selected name are ready.
        /// </summary>
        public override void ProjectedAsViewModel()
        {
            Lote = Dto.Lote;
            LaboratorioNome = Dto.LaboratorioNome;
            ObterVeterinarios(Dto.VeterinarioReferencia);
            NumeroDose = Dto.NumeroDose;
            Observacao = Dto.Observacao;
            DataAplicacao = Dto.DataAplicacao == DateTime.MinValue ? DateTime.Now : Dto.DataAplicacao;
            DoseAplicada = Dto.Aplicada;
            Agendado = Dto.Agendado;
            ProcessarItens();
            DavOsGerado = Dto.DavOsGerado;
        }

        /// <summary>
        /// Fetches the logged-in company once and sets it as EmpresaMovimentacao on each item
        /// object taken from Dto.Itens.
        /// </summary>
        private void ProcessarItens()
        {
            Itens = Dto.Itens;

            var empresaLogada = DadosSistema.GetService().Canal((service) => service.ObterPessoaPorId(DadosSistema.EmpresaLogada.Id));

            foreach (var item in Itens)
            {
                item.EmpresaMovimentacao = empresaLogada;
            }
        }

        /// <summary>
        /// Does nothing unless the target is a VacinacaoDto. With no prescriber selected, it stores
        /// PessoaDtoNull and an empty reference instead of null. The Itens sequence is handed over
        /// as it stands, then the base class update runs.
        /// </summary>
        public override void AtualizarDto<T>(ref T dto)
        {
            var vacinacaoDto = dto as VacinacaoDto;

            if (HelperObject.IsNull(vacinacaoDto))
            {
                return;
            }

            vacinacaoDto.Lote = Lote;
            vacinacaoDto.LaboratorioNome = LaboratorioNome;
            vacinacaoDto.Veterinario = Veterinarios?.ItemSelecionado ?? new PessoaDtoNull();
            vacinacaoDto.VeterinarioReferencia = Veterinarios?.ItemSelecionado?.Id ?? string.Empty;
            vacinacaoDto.NumeroDose = NumeroDose;
            vacinacaoDto.Observacao = Observacao;
            vacinacaoDto.DataAplicacao = DataAplicacao;
            vacinacaoDto.Agendado = Agendado;
            vacinacaoDto.Aplicada = DoseAplicada;
            vacinacaoDto.Itens = Itens;
            vacinacaoDto.DavOsGerado = DavOsGerado;
            UpdateModel(vacinacaoDto);
            base.AtualizarDto(ref vacinacaoDto);
        }

        public ICommand PesquisarProdutoServicoCommand { get; set; }

        public ICommand RemoverProdutoServicoCommand { get; set; }

        public ICommand AdicionarItemCommand { get; }

        public ICommand RemoverItemCommand { get; }

        /// <summary>
        /// Detaches the handlers added by ObterVeterinarios and the constructor before the base
        /// class is disposed.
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
