/*
 * Backs one supplier invoice item that was not imported, so the user can link it to a company
 * product or service, or build a new one from the XML data. The constructor stores the owner's
 * callbacks and lookup lists. ProjectedAsViewModel then copies the XML fields into properties and
 * fills the type, item-type, brand, line and stock lists. After that the CFOP, tax-situation,
 * conversion-factor and supplier-entry lists are built and positioned, in that order.
 * Selection-changed events on the Lista objects refresh dependent properties and pass selections
 * back to the owner through the stored actions. ObterItemRelacaoProdutoFornecedor and
 * ObterProdutoServicoEmpresaDtoParaIncluir turn the user's choices into DTOs for saving or for
 * registering a product.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using DevExpress.Mvvm;
using MelriRa.Application.Main.Dto.Cadastros.FatoresConversao;
using MelriRa.Application.Main.Dto.Cadastros.Grades;
using MelriRa.Application.Main.Dto.Cadastros.Linhas;
using MelriRa.Application.Main.Dto.Cadastros.Marcas;
using MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos;
using MelriRa.Application.Main.Dto.Cadastros.RelacoesProdutoFornecedor;
using MelriRa.Application.Main.Dto.Cadastros.TributacoesEstadual;
using MelriRa.Application.Main.Dto.Cadastros.UnidadesMedida;
using MelriRa.Application.Main.Dto.Entradas.RelacoesDadosFornecedorEntrada;
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Distributed.Wcf.Main.Contracts.CadastrosModulo;
using MelriRa.Infrastructure.Crosscutting.Dto.Cadastros.TiposItem;
using MelriRa.Infrastructure.Crosscutting.Dto.Cadastros.TributacoesEstadual;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Event;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Model.RegimesTributario;
using MelriRa.Infrastructure.Crosscutting.Module;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Commands;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Right;
using MelriRa.Infrastructure.Crosscutting.ValueObject;
using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.SituacoesTributaria;
using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.SituacoesTributaria.CsSOSN;
using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.SituacoesTributaria.CsSTICMS;
using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.TiposItem;
using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.TiposProdutoANP;
using MelriRa.Infrastructure.Crosscutting.ViewModel;
using MongoDB.Bson;
using Otus.Infraestrutura.Events;
using Otus.Infraestrutura.Models;
using Otus.Infraestrutura.Models.Sessoes;
using Otus.Infraestrutura.ViewModels;
using Otus.Infraestrutura.ViewModels.Estoques.Grades;
using Otus.Infraestrutura.ViewModels.Estoques.Lotes;
using Otus.Infraestrutura.ViewModels.Estoques.Seriais;
using Otus.Infraestrutura.ViewModels.Estoques.TiposEstoque;
using Otus.Modulo.ProdutosServicos.Services;
using Otus.Modulo.ProdutosServicos.Views;
using Prism.Regions;
using MelriRa.Infrastructure.Crosscutting.Projection;

namespace Otus.Modulo.ProdutosServicos.ViewModels.RelacaoProdutoFornecedor
{
    /// <summary>
    /// Wraps an ItemNaoImportadoNFeDto, which the base class exposes as Dto; most XML values are
    /// read from Dto, while the user's choices live in the Lista properties and in
    /// ProdutoServicoEmpresa.
    /// </summary>
    public class RelacaoProdutoFornecedorViewModelItem : ViewModelDtoBase<ItemNaoImportadoNFeDto>
    {
        /// <summary>
        /// Static, so one consultation service is shared by every item of this class;
        /// ObterProdutoServicoEmpresaDtoParaIncluir creates it on first use and reuses it
        /// afterwards.
        /// </summary>
        private static IConsultaProdutoService _service;
        /// <summary>
        /// Called by SetarOperacaoFiscal only when a real operation (not OperacaoFiscalDtoNull) is
        /// selected, so the owner can react to the item's CFOP.
        /// </summary>
        private readonly Action<OperacaoFiscalDto> _setarOperacaoFiscal;
        private readonly Action<SituacaoTributariaDto> _setarSituacaoTributaria;
        /// <summary>
        /// Unit list used only by AlertarUnidadeMedidaDiferente to map the XML and product unit
        /// abbreviations through RetornarUnidadeMedida.
        /// </summary>
        private readonly IEnumerable<UnidadeMedidaDto> _unidadesMedida;
        private readonly IEventPublisher _eventPublisher;
        /// <summary>
        /// Navigation callback taking a view name, a result callback and parameters;
        /// CadastrarProdutoAsync uses it to open the product add view.
        /// </summary>
        private readonly Action<string, Action<NavigationResult>, NavigationParameters> _navegarAction;
        /// <summary>
        /// May be null, because the constructor parameter is optional; ProjectedAsViewModel only
        /// appends it to Marcas when it is set.
        /// </summary>
        private readonly IEnumerable<MarcaDto> _marcasDisponiveis;
        /// <summary>
        /// Optional; invoked after a new brand is registered so the owner can share it. The
        /// null-conditional call makes a missing callback harmless.
        /// </summary>
        private readonly Action<MarcaDto> _adicionarMarca;
        private readonly IEnumerable<LinhaDto> _linhasDisponiveis;
        private readonly Action<LinhaDto> _adicionarLinha;
        /// <summary>
        /// Grid rows and columns from SetarLinhasColunas; AtualizarTipoEstoque copies them into the
        /// grade stock when there are any.
        /// </summary>
        private IEnumerable<LinhaColunaDto> _linhasColunas;
        /// <summary>
        /// Shown in CstCsosnFornecedor and OrigemMercadoria when the XML does not carry that value.
        /// </summary>
        private const string NaoInformadoNoXml = "?";

        /// <summary>
        /// Sets nothing up: the lists, commands and callbacks stay unassigned, so only the members
        /// that guard against null can be used on an instance built this way.
        /// </summary>
        public RelacaoProdutoFornecedorViewModelItem()
        {
        }

        /// <summary>
        /// The fields are assigned first because ProjectedAsViewModel reads _marcasDisponiveis and
        /// _linhasDisponiveis. The lists are then built before any Posicionar call, since
        /// positioning looks up entries in them.
        /// </summary>
        public RelacaoProdutoFornecedorViewModelItem(ItemNaoImportadoNFeDto dto,
            Action<string, string, bool, bool, Action<ProdutoServicoEmpresaDto>, bool, string> pesquisarProdutoServico,
            Action<OperacaoFiscalDto> setarOperacaoFiscal,
            IEnumerable<FatorConversaoDto> fatoresConversao,
            IEnumerable<OperacaoFiscalDto> operacoesFiscal,
            IEventPublisher eventPublisher,
            Action<string, Action<NavigationResult>, NavigationParameters> navegarAction,
            Action<SituacaoTributariaDto> setarSituacaoTributaria,
            IEnumerable<UnidadeMedidaDto> unidadesMedida,
            IEnumerable<MarcaDto> marcas = null,
            Action<MarcaDto> adicionarMarca = null,
            IEnumerable<LinhaDto> linhas = null,
            Action<LinhaDto> adicionarLinha = null)
            : base(dto)
        {
            _setarOperacaoFiscal = setarOperacaoFiscal;
            _eventPublisher = eventPublisher;
            _navegarAction = navegarAction;
            _setarSituacaoTributaria = setarSituacaoTributaria;
            _unidadesMedida = unidadesMedida;
            _marcasDisponiveis = marcas;
            _adicionarMarca = adicionarMarca;
            _linhasDisponiveis = linhas;
            _adicionarLinha = adicionarLinha;

            // The search text is ProdutoDescricao, or the supplier's product name when that is
            // empty. For example, an empty description with supplier name "A" searches for "A".
            // The fourth argument tells the search whether a real product is already linked. The
            // callback assigns the chosen product, which runs the ProdutoServicoEmpresa setter.
            PesquisarProdutoServicoCommand = new DelegateCommand(() =>
            {
                pesquisarProdutoServico(BarrasFornecedor, string.IsNullOrEmpty(ProdutoDescricao) ? NomeProdutoFornecedor : ProdutoDescricao, IsProduto, ProdutoServicoEmpresa.IsNotNull() && ProdutoServicoEmpresa.IsNot<ProdutoServicoEmpresaDtoNull>(), x => { ProdutoServicoEmpresa = x; }, true, NomeProdutoFornecedor);
            });

            // Must run before the calls below. It creates TiposItem before it assigns
            // ProdutoServicoEmpresa, and that setter positions TiposItem without a null check.
            ProjectedAsViewModel();

            // Supplier-entry relations are loaded before the CFOP and tax situation are
            // positioned, because both Posicionar methods prefer the first relation's values over
            // the stored relation and the XML.
            AdicionarCfops(operacoesFiscal);
            AdicionarSituacoesTributarias();
            AdicionarFatoresConversao(fatoresConversao);
            AdicionarRelacoesDadosFornecedorEntrada(dto.RelacoesDadosFornecedorEntrada);
            // Restores the factor saved in the existing relation, matched by value rather than by
            // Id.
            PosicionarFatorConversao(dto.ItemRelacaoProdutoFornecedor.FatorConversao);
            PosicionarCfop();
            PosicionarSituacaoTributaria();

            // The command is enabled only while PodeCadastrarProduto holds, which means no product
            // is linked yet and the user may add products.
            CadastrarProdutoCommand = new AsyncCommand(CadastrarProdutoAsync, PodeCadastrarProduto);
            ToolTipCommand = new DelegateCommand(MostrarToolTip);
            AbrirOutrosCommand = new DelegateCommand(AbrirOutros);
        }

        /// <summary>
        /// Opens one dialog with four combo fields that start at the current selections. Each field
        /// is editable only when its PodeAlterar flag is set, and the brand and line fields carry a
        /// command that registers a new entry. Cancelling changes nothing. On OK, each chosen value
        /// is matched back into its list by Value, Codigo or Id.
        /// </summary>
        private void AbrirOutros()
        {
            var campoTipo = new CampoComboDialogo("Tipo", TiposProdutoServico.Itens, "Key", TiposProdutoServico.ItemSelecionado, PodeAlterarTipoProdutoServico);
            var campoTipoItem = new CampoComboDialogo("Tipo item", TiposItem.Itens, "Descricao", TiposItem.ItemSelecionado, PodeAlterarTipoItem);

            // Declared as null first so the lambda can capture the variable that holds the field
            // being built; CadastrarMarcaAsync receives that same field and makes the new brand
            // its selection.
            CampoComboDialogo campoMarca = null;
            campoMarca = new CampoComboDialogo("Marca", Marcas.Itens, "Descricao", Marcas.ItemSelecionado, PodeAlterarMarca, new AsyncCommand(() => CadastrarMarcaAsync(campoMarca), () => PodeAlterarMarca), "Cadastrar nova marca");

            CampoComboDialogo campoLinha = null;
            campoLinha = new CampoComboDialogo("Linha", Linhas.Itens, "Descricao", Linhas.ItemSelecionado, PodeAlterarLinha, new AsyncCommand(() => CadastrarLinhaAsync(campoLinha), () => PodeAlterarLinha), "Cadastrar nova linha");

            if (!DialogoFactory.MostrarDialogoCampos("Tipo, tipo item, marca e linha", new[] { campoTipo, campoTipoItem, campoMarca, campoLinha }))
            {
                return;
            }

            // A choice is applied only when the field was editable and something was chosen.
            // Because KeyValuePair is a struct, the check is on the boxed selection rather than on
            // an "as" cast.
            if (PodeAlterarTipoProdutoServico && campoTipo.ItemSelecionado.IsNotNull())
            {
                var tipo = (KeyValuePair<string, TipoProdutoServico>)campoTipo.ItemSelecionado;
                TiposProdutoServico.Posicionar(x => x.Value.Equals(tipo.Value));
            }

            // The "as" cast turns a selection of any other type into null, so it is skipped
            // instead of failing at the cast below.
            if (PodeAlterarTipoItem && (campoTipoItem.ItemSelecionado as TipoItemDto).IsNotNull())
            {
                var tipoItemDto = (TipoItemDto)campoTipoItem.ItemSelecionado;
                TiposItem.Posicionar(x => x.Codigo.Equals(tipoItemDto.Codigo));
            }

            if (PodeAlterarMarca && (campoMarca.ItemSelecionado as MarcaDto).IsNotNull())
            {
                var marca = (MarcaDto)campoMarca.ItemSelecionado;
                Marcas.Posicionar(x => x.Id.Equals(marca.Id));
            }

            if (PodeAlterarLinha && (campoLinha.ItemSelecionado as LinhaDto).IsNotNull())
            {
                var linha = (LinhaDto)campoLinha.ItemSelecionado;
                Linhas.Posicionar(x => x.Id.Equals(linha.Id));
            }

            // FocoNoOutros is flipped rather than set to true, so every closing of the dialog is a
            // real property change that a binding can react to again.
            AtualizarOutros();
            FocoNoOutros = !FocoNoOutros;
        }

        /// <summary>
        /// Asks for a description and stops on anything but OK. It then adds the brand through the
        /// brand module service and appends it to Marcas without moving the current selection. It
        /// informs the owner and makes the new brand the dialog field's choice. If the service call
        /// throws, the exception is shown and nothing is added.
        /// </summary>
        private async Task CadastrarMarcaAsync(CampoComboDialogo campo)
        {
            var descricao = string.Empty;
            if (DialogoFactory.MostrarDialogoEntradaString(ref descricao, "Marca", "Informe a descrição da nova marca") != MessageBoxResult.OK)
            {
                return;
            }

            try
            {
                var novaMarca = await DadosSistema.GetService().Canal<IMarcaModuleService, Task<MarcaDto>>(x => x.AdicionarAsync(new MarcaDto { Descricao = descricao }));
                Marcas.AdicionarSemPosicionar(new[] { novaMarca });
                _adicionarMarca?.Invoke(novaMarca);
                campo.ItemSelecionado = novaMarca;
            }
            catch (Exception exception)
            {
                HelperException.ShowLastException(exception);
            }
        }

        /// <summary>
        /// Same flow as CadastrarMarcaAsync, for lines: prompt, add through the line module
        /// service, append to Linhas without repositioning, notify through _adicionarLinha, then
        /// select the new line in the dialog field.
        /// </summary>
        private async Task CadastrarLinhaAsync(CampoComboDialogo campo)
        {
            var descricao = string.Empty;
            if (DialogoFactory.MostrarDialogoEntradaString(ref descricao, "Linha", "Informe a descrição da nova linha") != MessageBoxResult.OK)
            {
                return;
            }

            try
            {
                var novaLinha = await DadosSistema.GetService().Canal<ILinhaModuleService, Task<LinhaDto>>(x => x.AdicionarAsync(new LinhaDto { Descricao = descricao }));
                Linhas.AdicionarSemPosicionar(new[] { novaLinha });
                _adicionarLinha?.Invoke(novaLinha);
                campo.ItemSelecionado = novaLinha;
            }
            catch (Exception exception)
            {
                HelperException.ShowLastException(exception);
            }
        }

        /// <summary>
        /// Stock kinds on offer. When the linked product already has a stock kind,
        /// ProjectedAsViewModel fills it with that single kind; otherwise it holds all four, with
        /// the first one selected.
        /// </summary>
        public Lista<TipoEstoque> TiposEstoque { get; set; }

        /// <summary>
        /// The key is the display text and the value is the enum. Five enum values are filtered out
        /// at projection; the ProdutoServicoEmpresa setter adds back Medicamento, Servico,
        /// ProdutoEstoqueConsolidado or Kit when a linked product has that type.
        /// </summary>
        public Lista<KeyValuePair<string, TipoProdutoServico>> TiposProdutoServico { get; set; }

        public Lista<TipoItemDto> TiposItem { get; set; }

        /// <summary>
        /// The first entry is always the MarcaDtoNull placeholder, meaning "no brand";
        /// ObterDescricaoMarca and PreencherInformacoesProduto treat it as no choice.
        /// </summary>
        public Lista<MarcaDto> Marcas { get; set; }

        /// <summary>
        /// Same layout as Marcas, with LinhaDtoNull first as the "no line" entry.
        /// </summary>
        public Lista<LinhaDto> Linhas { get; set; }

        /// <summary>
        /// Fills the lists and copies the XML fields into properties. It then decides what is
        /// chosen and locked. A linked real product fixes type, item type, brand and line and locks
        /// them. Without one, the values are guessed from the XML and left editable.
        /// </summary>
        public override void ProjectedAsViewModel()
        {
            TiposProdutoServico = new Lista<KeyValuePair<string, TipoProdutoServico>>();
            // Only the remaining enum values can be picked by hand; the ProdutoServicoEmpresa
            // setter adds the others back when a linked product needs them.
            TiposProdutoServico.Adicionar(HelperEnum.ObterParDeValores<TipoProdutoServico>().Where(x => x.Value != TipoProdutoServico.ProdutoEServico && x.Value != TipoProdutoServico.Servico && x.Value != TipoProdutoServico.ProdutoEstoqueConsolidado && x.Value != TipoProdutoServico.Kit && x.Value != TipoProdutoServico.Medicamento));
            TiposItem = new Lista<TipoItemDto>();
            // The item types come from the value-object repository; ToListEmptyWhenNull gives an
            // empty list when the source yields null.
            TiposItem.Adicionar(ValueObjectService<TipoItem, TipoItemValueObjectRepository>.ValueObjectRepository.Dados.Select(item => new TipoItemDto { Codigo = item.Codigo, Descricao = item.Descricao }).ToListEmptyWhenNull());
            Marcas = new Lista<MarcaDto>();
            Marcas.Adicionar(new MarcaDtoNull());

            // The constructor parameter is optional, so the placeholder may end up as the only
            // brand.
            if (_marcasDisponiveis.IsNotNull())
                Marcas.AdicionarSemPosicionar(_marcasDisponiveis);

            Linhas = new Lista<LinhaDto>();
            Linhas.Adicionar(new LinhaDtoNull());

            if (_linhasDisponiveis.IsNotNull())
                Linhas.AdicionarSemPosicionar(_linhasDisponiveis);

            Codigo = Dto.Codigo;
            BarrasFornecedor = Dto.Barras;
            NomeProdutoFornecedor = Dto.Descricao;
            UnidadeMedidaFornecedor = Dto.Unidade;
            CfopFornecedor = Dto.Cfop;
            CstCsosnFornecedor = Dto.CstCsosn?.ToString() ?? NaoInformadoNoXml;
            OrigemMercadoria = Dto.OrigemMercadoria?.ToString() ?? NaoInformadoNoXml;
            CstPis = Dto.CstPis;
            CstCofins = Dto.CstCofins;
            CstIpi = Dto.CstIpi;
            // Item type code 9 marks a service. The same test decides between
            // PreencherInformacoesServico and PreencherInformacoesProduto when a product is built.
            IsProduto = Dto.TipoItem.Codigo != 9;
            // This assignment already runs the property setter, which formats ProdutoDescricao and
            // raises Valido. The positioning and flag settings below repeat part of its work for
            // the lists built above.
            ProdutoServicoEmpresa = Dto.ItemRelacaoProdutoFornecedor.ProdutoServicoEmpresa;
            Quantidade = Dto.Quantidade;
            PrecoUnitario = Dto.ValorUnitario;

            // IsExactlyObject separates a real product from the ProdutoServicoEmpresaDtoNull
            // subclass. A real product's type wins and is locked.
            if (ProdutoServicoEmpresa.IsExactlyObject<ProdutoServicoEmpresaDto>())
            {
                TiposProdutoServico.Posicionar(x => x.Value.Equals(ProdutoServicoEmpresa.ProdutoServico.Tipo));
                PodeAlterarTipoProdutoServico = false;
            }
            else
            {
                // A positive ANP code picks the type. The GLP code gives ProdutoSimplificado, a
                // fuel code gives Combustivel, and any other code gives ProdutoComPartilhaIcms.
                // With no ANP code, the Produto entry is the fallback.
                if (Dto.CodigoAnp != null && Dto.CodigoAnp > 0)
                {
                    if (TipoProdutoANPValueObjectService.Glp.Codigo == Dto.CodigoAnp)
                        TiposProdutoServico.Posicionar(x => x.Value.Equals(TipoProdutoServico.ProdutoSimplificado));
                    else if (TipoProdutoANPValueObjectService.IsCombustivel(Dto.CodigoAnp.ToInt()))
                        TiposProdutoServico.Posicionar(x => x.Value.Equals(TipoProdutoServico.Combustivel));
                    else if (!TipoProdutoANPValueObjectService.IsCombustivel(Dto.CodigoAnp.ToInt()))
                        TiposProdutoServico.Posicionar(x => x.Value.Equals(TipoProdutoServico.ProdutoComPartilhaIcms));
                    else
                        TiposProdutoServico.Posicionar(x => x.Value.Equals(TipoProdutoServico.Produto));
                }
                else if (Dto.Medicamento.IsExactlyObject<MedicamentoItemNaoImportadoNFeDto>())
                {
                    TiposProdutoServico.Posicionar(x => x.Value.Equals(TipoProdutoServico.Medicamento));
                }
                else
                {
                    TiposProdutoServico.Posicionar(x => x.Value.Equals(TipoProdutoServico.Produto));
                }

                PodeAlterarTipoProdutoServico = true;
            }

            // For a real product, the item type follows it. Brand and line move only when the
            // product has a non-placeholder value, and all three are locked. Otherwise the item
            // type with code 0 is selected and everything stays editable.
            if (ProdutoServicoEmpresa.IsExactlyObject<ProdutoServicoEmpresaDto>())
            {
                TiposItem.Posicionar(x => x.Codigo == ProdutoServicoEmpresa.ProdutoServico.TipoItem.Codigo);
                PodeAlterarTipoItem = false;

                if (ProdutoServicoEmpresa.ProdutoServico.Produto.IsNotNull() && ProdutoServicoEmpresa.ProdutoServico.Produto.Marca.IsNotNull() && ProdutoServicoEmpresa.ProdutoServico.Produto.Marca.IsNot<MarcaDtoNull>())
                    Marcas.Posicionar(x => x.Id.Equals(ProdutoServicoEmpresa.ProdutoServico.Produto.Marca.Id));

                PodeAlterarMarca = false;

                if (ProdutoServicoEmpresa.ProdutoServico.Produto.IsNotNull() && ProdutoServicoEmpresa.ProdutoServico.Produto.Linha.IsNotNull() && ProdutoServicoEmpresa.ProdutoServico.Produto.Linha.IsNot<LinhaDtoNull>())
                    Linhas.Posicionar(x => x.Id.Equals(ProdutoServicoEmpresa.ProdutoServico.Produto.Linha.Id));

                PodeAlterarLinha = false;
            }
            else
            {
                TiposItem.Posicionar(x => x.Codigo == 0);
                PodeAlterarTipoItem = true;
                PodeAlterarMarca = true;
                PodeAlterarLinha = true;
            }

            // Subscribed only after the initial positioning. From here on, any selection change,
            // whether from the dialog or the ProdutoServicoEmpresa setter, refreshes OutrosResumo
            // and OutrosDetalhe.
            TiposProdutoServico.AlterouItemSelecionadoEvent += (s, e) => AtualizarOutros();
            TiposItem.AlterouItemSelecionadoEvent += (s, e) => AtualizarOutros();
            Marcas.AlterouItemSelecionadoEvent += (s, e) => AtualizarOutros();
            Linhas.AlterouItemSelecionadoEvent += (s, e) => AtualizarOutros();

            // PodeAlterarTipoEstoque stays false on each early return below. Because each check is
            // for an exact type, a known stock kind yields a list with only that kind.
            TiposEstoque = new Lista<TipoEstoque>();
            PodeAlterarTipoEstoque = false;

            if (ProdutoServicoEmpresa.ProdutoEmpresa.Estoque.IsExactlyObject<EstoqueGradeDto>())
            {
                TiposEstoque.Adicionar(new Grade<GradePrincipalCadastroViewModel>(new EstoqueGradeDto()));
                return;
            }

            if (ProdutoServicoEmpresa.ProdutoEmpresa.Estoque.IsExactlyObject<EstoqueSerialDto>())
            {
                TiposEstoque.Adicionar(new Serial<SeriaisViewModel.SerialCadastroViewModel>(new EstoqueSerialDto()));
                return;
            }

            if (ProdutoServicoEmpresa.ProdutoEmpresa.Estoque.IsExactlyObject<EstoqueLoteDto>())
            {
                TiposEstoque.Adicionar(new Lote<LotesViewModel.LoteCadastroViewModel>(new EstoqueLoteDto()));
                return;
            }

            if (ProdutoServicoEmpresa.ProdutoEmpresa.Estoque.IsExactlyObject<EstoqueDto>())
            {
                TiposEstoque.Adicionar(new Normal(new EstoqueDto()));
                return;
            }

            // Reached when the linked stock is none of the four exact types, for example with no
            // product linked. All kinds are offered, the first one (Normal) is selected, and the
            // choice is unlocked.
            TiposEstoque.Adicionar(new Normal(new EstoqueDto()));
            TiposEstoque.Adicionar(new Grade<GradePrincipalCadastroViewModel>(new EstoqueGradeDto()));
            TiposEstoque.Adicionar(new Serial<SeriaisViewModel.SerialCadastroViewModel>(new EstoqueSerialDto()));
            TiposEstoque.Adicionar(new Lote<LotesViewModel.LoteCadastroViewModel>(new EstoqueLoteDto()));

            TiposEstoque.PosicionarNoPrimeiro();
            PodeAlterarTipoEstoque = true;
        }

        public bool PodeAlterarTipoEstoque
        {
            get { return GetProperty(() => PodeAlterarTipoEstoque); }
            set { SetProperty(() => PodeAlterarTipoEstoque, value); }
        }

        public bool PodeAlterarTipoProdutoServico
        {
            get { return GetProperty(() => PodeAlterarTipoProdutoServico); }
            set { SetProperty(() => PodeAlterarTipoProdutoServico, value); }
        }

        public bool PodeAlterarTipoItem
        {
            get { return GetProperty(() => PodeAlterarTipoItem); }
            set { SetProperty(() => PodeAlterarTipoItem, value); }
        }

        public bool PodeAlterarMarca
        {
            get { return GetProperty(() => PodeAlterarMarca); }
            set { SetProperty(() => PodeAlterarMarca, value); }
        }

        public bool PodeAlterarLinha
        {
            get { return GetProperty(() => PodeAlterarLinha); }
            set { SetProperty(() => PodeAlterarLinha, value); }
        }

        /// <summary>
        /// Only ever toggled by AbrirOutros; its value carries no meaning beyond the change
        /// notification.
        /// </summary>
        public bool FocoNoOutros
        {
            get { return GetProperty(() => FocoNoOutros); }
            set { SetProperty(() => FocoNoOutros, value); }
        }

        /// <summary>
        /// Joins type key, item type description, brand and line with "/". Null parts become empty,
        /// so type "P", item type "I", no brand and line "L" gives "P/I//L".
        /// </summary>
        public string OutrosResumo
        {
            get
            {
                var separador = "/";
                return string.Join(separador, new[]
                {
                    TiposProdutoServico?.ItemSelecionado.Key,
                    TiposItem?.ItemSelecionado?.Descricao,
                    ObterDescricaoMarca(),
                    ObterDescricaoLinha()
                });
            }
        }

        /// <summary>
        /// Same four values as OutrosResumo, each labelled and on its own line, for example "Marca:
        /// " with nothing after it when no brand is chosen.
        /// </summary>
        public string OutrosDetalhe
        {
            get
            {
                var separador = Environment.NewLine;
                return string.Join(separador, new[]
                {
                    string.Format("Tipo: {0}", TiposProdutoServico?.ItemSelecionado.Key),
                    string.Format("Tipo item: {0}", TiposItem?.ItemSelecionado?.Descricao),
                    string.Format("Marca: {0}", ObterDescricaoMarca()),
                    string.Format("Linha: {0}", ObterDescricaoLinha())
                });
            }
        }

        /// <summary>
        /// Returns an empty string when the list is missing, nothing is selected, or the selection
        /// is the MarcaDtoNull placeholder.
        /// </summary>
        private string ObterDescricaoMarca()
        {
            return Marcas.IsNotNull() && Marcas.ItemSelecionado.IsNotNull() && Marcas.ItemSelecionado.IsNot<MarcaDtoNull>() ? Marcas.ItemSelecionado.Descricao : string.Empty;
        }

        private string ObterDescricaoLinha()
        {
            return Linhas.IsNotNull() && Linhas.ItemSelecionado.IsNotNull() && Linhas.ItemSelecionado.IsNot<LinhaDtoNull>() ? Linhas.ItemSelecionado.Descricao : string.Empty;
        }

        /// <summary>
        /// Both summaries are computed properties with no stored state, so raising the change is
        /// all it takes to refresh them.
        /// </summary>
        private void AtualizarOutros()
        {
            RaisePropertyChanged(() => OutrosResumo);
            RaisePropertyChanged(() => OutrosDetalhe);
        }

        /// <summary>
        /// Set once in ProjectedAsViewModel and passed to the product search as a filter hint.
        /// </summary>
        public bool IsProduto { get; private set; }

        /// <summary>
        /// Can be called again with a new list. It first detaches the handler from the old list and
        /// remembers its selection. It then rebuilds the list with the OperacaoFiscalDtoNull
        /// placeholder first, followed only by entries of the exact OperacaoFiscalDto type.
        /// </summary>
        public void AdicionarCfops(IEnumerable<OperacaoFiscalDto> operacoesFiscal)
        {
            OperacaoFiscalDto selecionado = null;

            if (OperacoesFiscais.IsNotNull())
            {
                DesassinarEventoOperacaoFiscal();
                selecionado = OperacoesFiscais.ItemSelecionado;
            }

            OperacoesFiscais = new Lista<OperacaoFiscalDto>();
            OperacoesFiscais.Limpar();
            OperacoesFiscais.Adicionar(new OperacaoFiscalDtoNull());
            OperacoesFiscais.AdicionarSemPosicionar(operacoesFiscal.Where(x => x.IsExactlyObject<OperacaoFiscalDto>()));

            // Attached before the old selection is restored, so any change the restore raises
            // reaches OperacoesFiscaisOnAlterouItemSelecionadoEvent.
            AssinarEventoOperacaoFiscal();

            // Only a real previous operation is looked up again by Id; a previous placeholder
            // selection is not restored.
            if (selecionado.IsNotNull() && selecionado.IsExactlyObject<OperacaoFiscalDto>())
            {
                OperacoesFiscais.Posicionar(dto => dto.Id.Equals(selecionado.Id));
            }
        }

        /// <summary>
        /// Lists every CST ICMS situation followed by every CSOSN situation from the value-object
        /// repository. Unlike the CFOP and factor lists, this one has no placeholder and keeps no
        /// previous selection.
        /// </summary>
        public void AdicionarSituacoesTributarias()
        {
            var csosn = CSOSNProjection.ProjectedAsCollectionDto(ValueObjectService<SituacaoTributaria, SituacaoTributariaValueObjectRepository>.ObterTodos().OfType<CSOSN>()).ToListEmptyWhenNull();
            var csSTICMS = CSTICMSProjection.ProjectedAsCollectionDto(ValueObjectService<SituacaoTributaria, SituacaoTributariaValueObjectRepository>.ObterTodos().OfType<CSTICMS>()).ToListEmptyWhenNull();
            var situacoesTributarias = new List<SituacaoTributariaDto>(csSTICMS);
            situacoesTributarias.AddRange(csosn);

            if (SituacoesTributarias.IsNotNull())
            {
                DesassinarEventoSituacaoTributaria();
            }

            SituacoesTributarias = new Lista<SituacaoTributariaDto>();
            SituacoesTributarias.Limpar();
            SituacoesTributarias.AdicionarSemPosicionar(situacoesTributarias);

            AssinarEventoSituacaoTributaria();
        }

        /// <summary>
        /// Follows the same rebuild pattern as AdicionarCfops: detach the handler and remember the
        /// selection, rebuild with FatorConversaoDtoNull first, then restore by Id.
        /// </summary>
        public void AdicionarFatoresConversao(IEnumerable<FatorConversaoDto> fatoresConversao)
        {
            FatorConversaoDto selecionado = null;

            if (FatoresConversao.IsNotNull())
            {
                FatoresConversao.AlterouItemSelecionadoEvent -= FatoresConversaoOnAlterouItemSelecionadoEvent;
                selecionado = FatoresConversao.ItemSelecionado;
            }

            FatoresConversao = new Lista<FatorConversaoDto>();
            FatoresConversao.Limpar();
            FatoresConversao.Adicionar(new FatorConversaoDtoNull());
            // Real factors are sorted ascending by Fator after the placeholder, so a list with
            // factors 12, 6 and 24 shows "none", 6, 12, 24.
            FatoresConversao.AdicionarSemPosicionar(fatoresConversao.Where(x => x.IsExactlyObject<FatorConversaoDto>()).OrderBy(x => x.Fator));
            FatoresConversao.AlterouItemSelecionadoEvent += FatoresConversaoOnAlterouItemSelecionadoEvent;

            if (selecionado.IsNotNull() && selecionado.IsExactlyObject<FatorConversaoDto>())
            {
                FatoresConversao.Posicionar(dto => dto.Id.Equals(selecionado.Id));
            }
        }

        /// <summary>
        /// A factor change affects only the unit-mismatch warning, which depends on whether a
        /// factor is selected.
        /// </summary>
        private void FatoresConversaoOnAlterouItemSelecionadoEvent(object sender, FatorConversaoDto fatorConversaoDto)
        {
            RaisePropertyChanged(() => AlertarUnidadeMedidaDiferente);
        }

        /// <summary>
        /// True only when no factor is chosen and the units do not line up. That happens when the
        /// XML unit or tributável unit cannot be mapped, or maps to a different sigla than the
        /// product's. For example, XML "CX" maps to the unit described "Caixa" while product sigla
        /// "UN" maps to "Unidade", so the warning shows until a factor is picked.
        /// </summary>
        public bool AlertarUnidadeMedidaDiferente
        {
            get
            {
                var unidadeMedidaFornecedor = RetornarUnidadeMedida(_unidadesMedida, Dto.Unidade);
                var unidadeMedida = RetornarUnidadeMedida(_unidadesMedida, ProdutoServicoEmpresa.ProdutoServico.UnidadeMedida.Sigla);
                var unidadeMedidaTributavelFornecedor = RetornarUnidadeMedida(_unidadesMedida, Dto.UnidadeTributavel);
                var unidadeMedidaTributavel = RetornarUnidadeMedida(_unidadesMedida, ProdutoServicoEmpresa.ProdutoServico.UnidadeMedidaTributavel.Sigla);

                return FatoresConversao.ItemSelecionado.Is<FatorConversaoDtoNull>() && (unidadeMedidaFornecedor == null || !unidadeMedidaFornecedor.Sigla.Equals(unidadeMedida?.Sigla) || unidadeMedidaTributavelFornecedor == null || !unidadeMedidaTributavelFornecedor.Sigla.Equals(unidadeMedidaTributavel?.Sigla));
            }
        }

        /// <summary>
        /// Keeps only entries of the exact RelacaoDadosFornecedorEntradaDto type. The handler is
        /// attached before the first entry is selected, so that entry can feed the tax situation
        /// and CFOP.
        /// </summary>
        public void AdicionarRelacoesDadosFornecedorEntrada(IEnumerable<RelacaoDadosFornecedorEntradaDto> relacoesDadosFornecedorEntrada)
        {
            RelacoesDadosFornecedorEntrada = new Lista<RelacaoDadosFornecedorEntradaDto>();
            RelacoesDadosFornecedorEntrada.Limpar();
            RelacoesDadosFornecedorEntrada.AdicionarSemPosicionar(relacoesDadosFornecedorEntrada.Where(x => x.IsExactlyObject<RelacaoDadosFornecedorEntradaDto>()));
            RelacoesDadosFornecedorEntrada.AlterouItemSelecionadoEvent += RelacoesDadosFornecedorEntradaOnAlterouItemSelecionadoEvent;
            RelacoesDadosFornecedorEntrada.PosicionarNoPrimeiro();
        }

        /// <summary>
        /// Copies the relation's entry tax situation directly. The CFOP is moved only when the
        /// relation's CFOP code exists in OperacoesFiscais; otherwise the current operation stays.
        /// OperacaoFiscal and its code are assigned directly rather than through
        /// SetarOperacaoFiscal.
        /// </summary>
        private void RelacoesDadosFornecedorEntradaOnAlterouItemSelecionadoEvent(object sender, RelacaoDadosFornecedorEntradaDto relacaoDadosFornecedorEntradaDto)
        {
            SituacaoTributaria = relacaoDadosFornecedorEntradaDto.SituacaoTributariaEntrada;
            if (OperacoesFiscais.Itens.Select(x => x.Cfop.Codigo).Any(i => i.Equals(relacaoDadosFornecedorEntradaDto.OperacaoFiscalEntrada.Cfop.Codigo)))
            {
                OperacoesFiscais.Posicionar(x => x.Cfop.Codigo.Equals(relacaoDadosFornecedorEntradaDto.OperacaoFiscalEntrada.Cfop.Codigo));
                OperacaoFiscal = OperacoesFiscais.ItemSelecionado;
                OperacaoFiscalCodigo = OperacoesFiscais.ItemSelecionado.Cfop.Codigo;
            }
        }

        /// <summary>
        /// Matches on the Multiplicacao flag together with Fator, not on Id, so a saved factor is
        /// found even if it came from another list. With no match, the first entry, the
        /// placeholder, is selected, meaning no conversion.
        /// </summary>
        private void PosicionarFatorConversao(FatorConversaoDto fatorConversao)
        {
            if (!FatoresConversao.Existe(x => x.Multiplicacao.Equals(fatorConversao.Multiplicacao) && x.Fator.Equals(fatorConversao.Fator)))
            {
                FatoresConversao.PosicionarNoPrimeiro();
            }
            else
            {
                FatoresConversao.Posicionar(x => x.Multiplicacao.Equals(fatorConversao.Multiplicacao) && x.Fator.Equals(fatorConversao.Fator));
            }
        }

        /// <summary>
        /// Takes the CFOP code from the first supplier-entry relation, or from the stored
        /// relation's operation when there are no relations. Nothing is selected if that code is
        /// not in the list.
        /// </summary>
        private void PosicionarCfop()
        {
            var cfop = Dto.RelacoesDadosFornecedorEntrada.FirstOrDefault()?.OperacaoFiscalEntrada.Cfop.Codigo ?? Dto.ItemRelacaoProdutoFornecedor.OperacaoFiscal.Cfop.Codigo;
            if (OperacoesFiscais.Itens.Select(x => x.Cfop.Codigo).Any(i => i.Equals(cfop)))
            {
                OperacoesFiscais.Posicionar(x => x.Cfop.Codigo.Equals(cfop));
                OperacaoFiscal = OperacoesFiscais.ItemSelecionado;
                OperacaoFiscalCodigo = OperacoesFiscais.ItemSelecionado.Cfop.Codigo;
            }
        }

        /// <summary>
        /// Default code used when the XML has no CST/CSOSN. It is 900 when a company is logged in
        /// and its regime is not RegimeNormal. It is 90 for RegimeNormal and also when no company
        /// is logged in, because of the "?? false".
        /// </summary>
        private static int CstCsosnSemIcmsNoXml => DadosSistema.EmpresaLogada?.RegimeTributario.IsNot<RegimeNormal>() ?? false ? 900 : 90;

        /// <summary>
        /// Picks the code in this order: the first relation's entry situation when present;
        /// otherwise the stored relation's situation when that relation is not the null object;
        /// otherwise the XML CstCsosn, or CstCsosnSemIcmsNoXml when the XML has none. For example,
        /// no relations, no stored relation and no XML value in a non-RegimeNormal company gives
        /// 900.
        /// </summary>
        private void PosicionarSituacaoTributaria()
        {
            var situacaoTributaria = (Dto.RelacoesDadosFornecedorEntrada.FirstOrDefault()?.SituacaoTributariaEntrada).IsNotNull() == false ? Dto.ItemRelacaoProdutoFornecedor.IsNot<ItemRelacaoProdutoFornecedorDtoNull>() ? Dto.ItemRelacaoProdutoFornecedor.SituacaoTributaria.Codigo : Dto.CstCsosn.GetValueOrDefault(CstCsosnSemIcmsNoXml) : Dto.RelacoesDadosFornecedorEntrada.FirstOrDefault().SituacaoTributariaEntrada.Codigo;
            // The code is only selected when it exists among the CST and CSOSN entries; an unknown
            // code leaves SituacaoTributaria unset.
            if (SituacoesTributarias.Itens.Select(x => x.Codigo).Any(i => i.Equals(situacaoTributaria)))
            {
                SituacoesTributarias.Posicionar(x => x.Codigo.Equals(situacaoTributaria));
                SituacaoTributaria = SituacoesTributarias.ItemSelecionado;
                SituacaoTributariaCodigo = SituacoesTributarias.ItemSelecionado.Codigo;
            }
        }

        /// <summary>
        /// Registering is offered only while the item is still linked to the
        /// ProdutoServicoEmpresaDtoNull placeholder and the user has the Adicionar permission for
        /// ProdutoServico.
        /// </summary>
        private bool PodeCadastrarProduto()
        {
            return ProdutoServicoEmpresa.IsNotNull() && ProdutoServicoEmpresa.Is<ProdutoServicoEmpresaDtoNull>() && DadosSistema.VerificarPermissao<ProdutoServico, Adicionar>();
        }

        /// <summary>
        /// Builds a pre-filled product for a single item (cadastrandoTodos false) and opens the add
        /// view with it. The callback links whatever product that view registers. The loader is
        /// hidden in finally on the main thread, whether navigation was requested or an error was
        /// shown.
        /// </summary>
        private async Task CadastrarProdutoAsync()
        {
            try
            {
                LoaderProcessoService.MostrarLoader("Processando...");

                var produtoServicoEmpresaParaIncluir = await ObterProdutoServicoEmpresaDtoParaIncluir(false);
                var produtoServicoEmpresaNavegado = produtoServicoEmpresaParaIncluir;
                var selecaoNavigateParameterCallBack = new SelecaoNavigateParameterCallBack<ProdutoServicoEmpresaDto>(cadastrado => SetarProdutoServicoEmpresaCadastrado(cadastrado, false));
                _navegarAction(typeof(ProdutoServicoFichaAdicionarView).Name, result => { }, new NavigationParameters { { typeof(ProdutoServicoViewModel).Name, new ProdutoServicoViewModel(produtoServicoEmpresaNavegado) }, { typeof(SelecaoNavigateParameterCallBack<ProdutoServicoEmpresaDto>).Name, selecaoNavigateParameterCallBack } });
            }
            catch (Exception e)
            {
                HelperException.ShowLastException(e);
            }
            finally
            {
                ThreadPrincipal.Executar(LoaderProcessoService.EsconderLoader);
            }
        }

        /// <summary>
        /// Links a newly registered product; a null or placeholder product is ignored. The entry
        /// for the product's stock kind is appended to TiposEstoque (the list is not cleared), and
        /// the stock type is locked. For a single item, focus moves to the product field after one
        /// second.
        /// </summary>
        public void SetarProdutoServicoEmpresaCadastrado(ProdutoServicoEmpresaDto produtoServicoEmpresaDto, bool cadastrandoTodos)
        {
            if (produtoServicoEmpresaDto.IsNull() || produtoServicoEmpresaDto.Is<ProdutoServicoEmpresaDtoNull>())
            {
                return;
            }

            ProdutoServicoEmpresa = produtoServicoEmpresaDto;

            if (ProdutoServicoEmpresa.ProdutoEmpresa.Estoque.IsExactlyObject<EstoqueGradeDto>())
            {
                TiposEstoque.Adicionar(new Grade<GradePrincipalCadastroViewModel>(new EstoqueGradeDto()));
            }
            if (ProdutoServicoEmpresa.ProdutoEmpresa.Estoque.IsExactlyObject<EstoqueSerialDto>())
            {
                TiposEstoque.Adicionar(new Serial<SeriaisViewModel.SerialCadastroViewModel>(new EstoqueSerialDto()));
            }
            if (ProdutoServicoEmpresa.ProdutoEmpresa.Estoque.IsExactlyObject<EstoqueLoteDto>())
            {
                TiposEstoque.Adicionar(new Lote<LotesViewModel.LoteCadastroViewModel>(new EstoqueLoteDto()));
            }
            if (ProdutoServicoEmpresa.ProdutoEmpresa.Estoque.IsExactlyObject<EstoqueDto>())
            {
                TiposEstoque.Adicionar(new Normal(new EstoqueDto()));
            }

            // The type list follows the new product, as in the property setter, which has already
            // run by this point.
            TiposProdutoServico.Posicionar(x => x.Value.Equals(ProdutoServicoEmpresa.ProdutoServico.Tipo));

            PodeAlterarTipoEstoque = false;

            if (!cadastrandoTodos)
            {
                DormirAsync(1000, x => AtribuirFocoNoItem<DevExpress.Xpf.Editors.ButtonEdit>(ProdutoDescricao));
            }
        }

        /// <summary>
        /// Tries to focus the element of type T found by the given text. When SetarFoco reports
        /// failure, it waits 500 ms, processes pending UI messages and tries again, until it
        /// succeeds.
        /// </summary>
        public void AtribuirFocoNoItem<T>(string informacao) where T : DependencyObject
        {
            if (GetElements.SetarFoco<T>(informacao))
                return;

            DormirAsync(500, x =>
            {
                ProcessMessages();
                AtribuirFocoNoItem<T>(informacao);
            });
        }

        /// <summary>
        /// The tooltip text is rebuilt first so the dialog shows the item's current problems.
        /// </summary>
        private void MostrarToolTip()
        {
            PreencherToolTip();

            DialogoFactory.MostrarDialogoConfirma(ToolTip, alignment: HorizontalAlignment.Center);
        }

        /// <summary>
        /// Writes the user's choices back into Dto and returns the same relation instance. A
        /// placeholder relation is first replaced by a new one with a fresh ObjectId string, so a
        /// saved relation always has an Id.
        /// </summary>
        public ItemRelacaoProdutoFornecedorDto ObterItemRelacaoProdutoFornecedor()
        {
            if (Dto.ItemRelacaoProdutoFornecedor.Is<ItemRelacaoProdutoFornecedorDtoNull>())
            {
                Dto.ItemRelacaoProdutoFornecedor = new ItemRelacaoProdutoFornecedorDto { Id = ObjectId.GenerateNewId().ToString() };
            }

            // The supplier code is kept when it is non-empty and equals Codigo; otherwise the
            // barcode is used, or Codigo when there is no barcode. Example: existing "", Codigo
            // "10", barcode "78" gives "78"; existing "10" with Codigo "10" keeps "10".
            Dto.ItemRelacaoProdutoFornecedor.CodigoFornecedor =
                !string.IsNullOrEmpty(Dto.ItemRelacaoProdutoFornecedor.CodigoFornecedor) && Dto.ItemRelacaoProdutoFornecedor.CodigoFornecedor == Codigo
                    ? Codigo
                    : (!string.IsNullOrEmpty(BarrasFornecedor) ? BarrasFornecedor : Codigo);
            Dto.ItemRelacaoProdutoFornecedor.FatorConversao = FatoresConversao.ItemSelecionado;
            Dto.ItemRelacaoProdutoFornecedor.OperacaoFiscal = OperacoesFiscais.ItemSelecionado;
            Dto.ItemRelacaoProdutoFornecedor.ProdutoServicoEmpresa = ProdutoServicoEmpresa;
            Dto.ItemRelacaoProdutoFornecedor.SituacaoTributaria = SituacaoTributaria;
            Dto.ItemRelacaoProdutoFornecedor.UnidadeMedidaFornecedor = UnidadeMedidaFornecedor;

            return Dto.ItemRelacaoProdutoFornecedor;
        }

        /// <summary>
        /// Builds the product DTO used to register this item. An existing relation starts from its
        /// stored product; otherwise the product comes from the consultation service, the item's
        /// own DTO, or a barcode lookup. In each case the fields are filled from the XML.
        /// cadastrandoTodos selects bulk behaviour: defaults are picked without asking and the
        /// stock comes from TiposEstoque.
        /// </summary>
        public async Task<ProdutoServicoEmpresaDto> ObterProdutoServicoEmpresaDtoParaIncluir(bool cadastrandoTodos)
        {
            _service = _service ?? await ConsultaProdutoServiceFactory.Init().Criar();
            var valorUnitario = Dto.ValorUnitario;

            // With a relation, the stored product is loaded with its lists filled.
            // PreencherDtoComDadosDaBase then clears its Id and stock and overwrites the XML
            // fields, so the result is a new product based on the old one.
            if (!Dto.ItemRelacaoProdutoFornecedor.Is<ItemRelacaoProdutoFornecedorDtoNull>())
            {
                var produtoServicoEmpresaDto = DadosSistema.GetService().Canal<IProdutoServicoModuleService, ProdutoServicoEmpresaDto>(x => x.ObterProdutoServicoEmpresaListasPreenchidas(Dto.ItemRelacaoProdutoFornecedor.ProdutoServicoEmpresa));

                PreencherDtoComDadosDaBase(produtoServicoEmpresaDto, cadastrandoTodos);

                if (DadosSistema.ConfiguracaoDto.Entrada.UsarCodigoFornecedorImportacaoXml.Valor)
                {
                    produtoServicoEmpresaDto.ProdutoServico.CodigoInterno = Dto.Codigo;
                }

                // The cost is set only when a real factor is chosen. If Multiplicacao is true the
                // XML unit price is divided by Fator, otherwise multiplied, rounded to 4 places. A
                // price of 24 with Fator 12 gives 2 or 288.
                if (FatoresConversao.PossuiItemSelecionado && FatoresConversao.ItemSelecionado.IsNot<FatorConversaoDtoNull>())
                {
                    valorUnitario = (FatoresConversao.ItemSelecionado.Multiplicacao
                                ? Dto.ValorUnitario / FatoresConversao.ItemSelecionado.Fator
                                : Dto.ValorUnitario * FatoresConversao.ItemSelecionado.Fator).Arredondar(4);

                    produtoServicoEmpresaDto.Preco.Custo.Valor = valorUnitario;
                }

                return produtoServicoEmpresaDto;
            }
            else
            {
                // Only a service of type IConsultaProdutoInclusaoXmlService is queried by barcode.
                // Any other service, or a placeholder result, falls back to the product DTO
                // carried by the item.
                ProdutoServicoEmpresaDto produtoServicoEmpresaDto = null;
                if (_service.Is<IConsultaProdutoInclusaoXmlService>())
                {
                    await _service.Consultar(Dto.Barras).ContinueWith(task => produtoServicoEmpresaDto = task.Result);
                }
                else
                {
                    produtoServicoEmpresaDto = new ProdutoServicoEmpresaDtoNull();
                }

                if (produtoServicoEmpresaDto.Is<ProdutoServicoEmpresaDtoNull>())
                {
                    produtoServicoEmpresaDto = Dto.ProdutoServicoEmpresa;
                }

                if (produtoServicoEmpresaDto.ProdutoServico.Is<ProdutoServicoDtoNull>())
                {
                    produtoServicoEmpresaDto.ProdutoServico = new ProdutoServicoDto();
                }

                // Each XML unit is mapped through RetornarUnidadeMedida; when it cannot be mapped,
                // the first unit flagged IsUnidade is used instead.
                produtoServicoEmpresaDto.ProdutoServico.UnidadeMedida = RetornarUnidadeMedida(produtoServicoEmpresaDto.UnidadesMedida, Dto.Unidade) ?? produtoServicoEmpresaDto.UnidadesMedida.FirstOrDefault(x => x.IsUnidade);

                produtoServicoEmpresaDto.ProdutoServico.UnidadeMedidaTributavel = RetornarUnidadeMedida(produtoServicoEmpresaDto.UnidadesMedida, Dto.UnidadeTributavel) ?? produtoServicoEmpresaDto.UnidadesMedida.FirstOrDefault(x => x.IsUnidade);

                // Both indicators get fixed "T" values with their descriptions, whatever the XML
                // says.
                produtoServicoEmpresaDto.ProdutoServico.IndicadorArredondamentoTruncamento = new IndicadorArredondamentoTruncamentoDto { Indicador = "T", Descricao = "Truncamento" };

                produtoServicoEmpresaDto.ProdutoServico.IndicadorProducaoPropriaTerceiro = new IndicadorProducaoPropriaTerceiroDto { Indicador = "T", Descricao = "Terceiro" };

                if (FatoresConversao.PossuiItemSelecionado && FatoresConversao.ItemSelecionado.IsNot<FatorConversaoDtoNull>())
                {
                    valorUnitario = (FatoresConversao.ItemSelecionado.Multiplicacao
                        ? Dto.ValorUnitario / FatoresConversao.ItemSelecionado.Fator
                        : Dto.ValorUnitario * FatoresConversao.ItemSelecionado.Fator).Arredondar(4);
                }

                // Preco is replaced as a whole, so any previous sale price is dropped. The cost
                // holds the unit price, converted by the factor when one is selected.
                produtoServicoEmpresaDto.Preco = new PrecoDto
                {
                    Custo = new PrecoBaseDto
                    {
                        Valor = valorUnitario
                    }
                };

                produtoServicoEmpresaDto.ProdutoServico.TipoItem = Dto.TipoItem;

                // The sale price is the raw XML unit price, never converted by the factor. It is
                // set when the configuration asks for it or in bulk mode.
                if (DadosSistema.ConfiguracaoDto.Entrada.UsarPrecoCustoComoPrecoVendaImportacaoXml.Valor | cadastrandoTodos)
                {
                    produtoServicoEmpresaDto.Preco.Venda = new PrecoBaseDto
                    {
                        Valor = Dto.ValorUnitario
                    };
                }

                // With a configured token and an XML barcode, the product is looked up by barcode
                // in the module service. If the lookup faults, the XML filling runs instead. On
                // success, description, NCM and taxes are taken from the lookup and
                // PreencherDtoComDadosDaBase is not called, so Id and stock are not cleared on
                // that path.
                if (!string.IsNullOrEmpty(DadosSistema.ConfiguracaoDto.Geral.TokenParametrizaSoft.Valor) && !string.IsNullOrEmpty(Dto.Barras))
                {
                    await DadosSistema.GetService().Canal<IParametrizaSoftModuleService, Task<ProdutoServicoEmpresaDto>>(service => service.ObterProdutoPorCodigoBarras(Dto.Barras)).ContinueWith(task =>
                    {
                        if (task.IsFaulted)
                        {
                            PreencherDtoComDadosDaBase(produtoServicoEmpresaDto, cadastrandoTodos);
                            return;
                        }

                        var dtoParaVincular = task.Result;

                        produtoServicoEmpresaDto.ProdutoServico.Descricao = dtoParaVincular.ProdutoServico.Descricao;

                        produtoServicoEmpresaDto.NcmNbs = dtoParaVincular.NcmNbs;

                        produtoServicoEmpresaDto.TributacoesFederais = dtoParaVincular.TributacoesFederais;

                        produtoServicoEmpresaDto.TributacaoFederal = dtoParaVincular.TributacaoFederal;

                        produtoServicoEmpresaDto.TributacoesEstaduais = dtoParaVincular.TributacoesEstaduais;

                        // For anything but item type 9, ProdutoEmpresa is replaced with one
                        // holding only the looked-up CEST and state tax; for item type 9 the
                        // service part is filled.
                        if (produtoServicoEmpresaDto.ProdutoServico.TipoItem.Codigo != 9)
                        {
                            produtoServicoEmpresaDto.ProdutoEmpresa = new ProdutoEmpresaDto
                            {
                                CodigoEspecificadorSubstituicaoTributaria = dtoParaVincular.ProdutoEmpresa.CodigoEspecificadorSubstituicaoTributaria,
                                TributacaoEstadual = dtoParaVincular.ProdutoEmpresa.TributacaoEstadual
                            };
                        }
                        else
                        {
                            PreencherInformacoesServico(produtoServicoEmpresaDto);
                        }
                    });
                }
                else
                {
                    PreencherDtoComDadosDaBase(produtoServicoEmpresaDto, cadastrandoTodos);
                }

                // In bulk mode a product whose stock is still exactly the EstoqueDtoNull object
                // takes the stock DTO of the kind selected in TiposEstoque.
                if (cadastrandoTodos && produtoServicoEmpresaDto.ProdutoEmpresa.Estoque.IsExactlyObject<EstoqueDtoNull>())
                {
                    produtoServicoEmpresaDto.ProdutoEmpresa.Estoque = TiposEstoque.ItemSelecionado.EstoqueDto;
                }

                return produtoServicoEmpresaDto;
            }
        }

        /// <summary>
        /// Known abbreviations are compared in upper case and resolved by the unit's Descricao, so
        /// "cx", "CAI" and "CXA" all give the unit described "Caixa". Any other text is compared
        /// with Sigla exactly as given: "kg" matches only a sigla of "kg". No match returns null.
        /// </summary>
        private UnidadeMedidaDto RetornarUnidadeMedida(IEnumerable<UnidadeMedidaDto> unidadesMedida, string unidadeMedida)
        {
            switch (unidadeMedida.ToUpper())
            {
                case "UN":
                case "UNI":
                case "UND":
                case "KU":
                case "UNT":
                    {
                        return unidadesMedida.FirstOrDefault(x => x.Descricao.Equals("Unidade"));
                    }
                case "PAR":
                case "PARES":
                    {
                        return unidadesMedida.FirstOrDefault(x => x.Descricao.Equals("Par(es)"));
                    }
                case "DUZIA":
                case "DZ":
                    {
                        return unidadesMedida.FirstOrDefault(x => x.Descricao.Equals("Dúzia"));
                    }
                case "CX":
                case "CAI":
                case "CXA":
                    {
                        return unidadesMedida.FirstOrDefault(x => x.Descricao.Equals("Caixa"));
                    }
                case "L":
                case "LT":
                    {
                        return unidadesMedida.FirstOrDefault(x => x.Descricao.Equals("Litro"));
                    }
                case "H":
                case "HR":
                    {
                        return unidadesMedida.FirstOrDefault(x => x.Descricao.Equals("Hora"));
                    }
                case "PC":
                case "PCA":
                case "PÇ":
                case "PÇA":
                    {
                        return unidadesMedida.FirstOrDefault(x => x.Descricao.Equals("Peça"));
                    }
                case "METRO":
                case "MT":
                case "MTO":
                    {
                        return unidadesMedida.FirstOrDefault(x => x.Descricao.Equals("Metro(s)"));
                    }
                case "SC":
                case "SCO":
                    {
                        return unidadesMedida.FirstOrDefault(x => x.Descricao.Equals("Saco"));
                    }
                case "RL":
                case "RLO":
                    {
                        return unidadesMedida.FirstOrDefault(x => x.Descricao.Equals("Rolo"));
                    }
                default:
                    return unidadesMedida.FirstOrDefault(x => x.Sigla.Equals(unidadeMedida));
            }
        }

        /// <summary>
        /// Turns a fetched or fallback product into a new one filled from the XML. Id and stock are
        /// cleared, and description and NCM are copied. Federal and IBS/CBS taxes are defaulted,
        /// then the product or service part is filled according to item type code 9.
        /// </summary>
        private void PreencherDtoComDadosDaBase(ProdutoServicoEmpresaDto dto, bool cadastrandoTodos)
        {
            if (dto.ProdutoServico.Is<ProdutoServicoDtoNull>())
            {
                dto.ProdutoServico = new ProdutoServicoDto();
            }

            dto.LimparId();
            dto.LimparEstoque();

            // The XML code becomes the internal code only when the configuration asks for it and
            // ValidarIdentificador does not throw. Any exception just leaves the internal code as
            // it was.
            if (DadosSistema.ConfiguracaoDto.Entrada.UsarCodigoFornecedorImportacaoXml.Valor && !string.IsNullOrWhiteSpace(Dto.Codigo))
            {
                try
                {
                    DadosSistema.GetService().Canal<IProdutoServicoModuleService>(service => service.ValidarIdentificador(dto.ProdutoServico.Id, Codigo));
                    dto.ProdutoServico.CodigoInterno = Dto.Codigo;
                }
                catch (Exception)
                { }
            }

            dto.ProdutoServico.Descricao = Dto.Descricao;
            dto.NcmNbs = Dto.Ncm;

            // Only a tax still exactly at EntityDescricaoDtoNull is defaulted. The configured
            // default is found by Id; without one, bulk mode takes the first tax, and single mode
            // takes it only when there is exactly one candidate.
            if (dto.TributacaoFederal.IsExactlyObject<EntityDescricaoDtoNull>())
            {
                if (!string.IsNullOrEmpty(DadosSistema.ConfiguracaoDto.Entrada.TributacaoFederalPadrao.Referencia) && dto.TributacaoFederal.Is<EntityDescricaoDtoNull>())
                {
                    dto.TributacaoFederal = dto.TributacoesFederais.FirstOrDefault(x => x.Id.Equals(DadosSistema.ConfiguracaoDto.Entrada.TributacaoFederalPadrao.Referencia));
                }
                else if (cadastrandoTodos)
                {
                    dto.TributacaoFederal = dto.TributacoesFederais.FirstOrDefault();
                }
                else if (dto.TributacoesFederais.Count() == 1)
                {
                    dto.TributacaoFederal = dto.TributacoesFederais.FirstOrDefault();
                }
            }

            // Same defaulting rule as the federal tax. The null-conditional operators skip it when
            // the DTO has no IBS/CBS tax or list, or when no default is configured.
            if (dto.TributacaoIbsCbs?.IsExactlyObject<EntityDescricaoDtoNull>() is true)
            {
                if (!string.IsNullOrEmpty(DadosSistema.ConfiguracaoDto.Entrada.TributacaoIbsCbsPadrao?.Referencia) && dto.TributacaoIbsCbs.Is<EntityDescricaoDtoNull>())
                {
                    dto.TributacaoIbsCbs = dto.TributacoesIbsCbs?.FirstOrDefault(x => x.Id.Equals(DadosSistema.ConfiguracaoDto.Entrada.TributacaoIbsCbsPadrao.Referencia));
                }
                else if (cadastrandoTodos)
                {
                    dto.TributacaoIbsCbs = dto.TributacoesIbsCbs?.FirstOrDefault();
                }
                else if (dto.TributacoesIbsCbs?.Count() == 1)
                {
                    dto.TributacaoIbsCbs = dto.TributacoesIbsCbs?.FirstOrDefault();
                }
            }

            if (dto.ProdutoServico.TipoItem.Codigo != 9)
            {
                PreencherInformacoesProduto(dto, cadastrandoTodos);
            }
            else
            {
                PreencherInformacoesServico(dto);
            }
        }

        /// <summary>
        /// Always replaces the service part. A municipal tax is chosen only when exactly one
        /// candidate exists, leaving the choice to the user otherwise.
        /// </summary>
        private static void PreencherInformacoesServico(ProdutoServicoEmpresaDto dto)
        {
            dto.ProdutoServico.Servico = new ServicoDto();

            if (dto.TributacoesMunicipais.Count() == 1)
            {
                dto.ServicoEmpresa.TributacaoMunicipal = dto.TributacoesMunicipais.FirstOrDefault();
            }
        }

        /// <summary>
        /// Replaces the product part with one holding the XML barcodes, then applies the selected
        /// brand and line (placeholders are skipped), item type and type. After that come the ANP
        /// data, CEST, medication data, lot stock and a state-tax default that follows the same
        /// rule as the federal tax.
        /// </summary>
        private void PreencherInformacoesProduto(ProdutoServicoEmpresaDto dto, bool cadastrandoTodos)
        {
            dto.ProdutoServico.Produto = new ProdutoDto
            {
                CodigoBarras = Dto.Barras,
                CodigoBarrasTributavel = Dto.BarrasTributavel
            };

            if (Marcas.IsNotNull() && Marcas.PossuiItemSelecionado && Marcas.ItemSelecionado.IsNot<MarcaDtoNull>())
            {
                dto.ProdutoServico.Produto.Marca = Marcas.ItemSelecionado;
            }

            if (Linhas.IsNotNull() && Linhas.PossuiItemSelecionado && Linhas.ItemSelecionado.IsNot<LinhaDtoNull>())
            {
                dto.ProdutoServico.Produto.Linha = Linhas.ItemSelecionado;
            }

            dto.ProdutoServico.TipoItem = TiposItem.ItemSelecionado;
            dto.ProdutoServico.Tipo = TiposProdutoServico.ItemSelecionado.Value;

            // The GLP code overrides the type chosen in TiposProdutoServico with
            // ProdutoSimplificado and adds the GLP percentages. The percentages are converted with
            // the DevExpress decimal helper.
            if (Dto.CodigoAnp.IsNotNull())
            {
                dto.ProdutoServico.Produto.TipoProdutoAnp = TipoProdutoANPProjection.ProjectedAsDto(TipoProdutoANPValueObjectService.ObterPorCodigo(Dto.CodigoAnp.ToInt()));
                dto.ProdutoServico.Produto.PercentualMisturaBiodiesel = DevExpress.Xpf.Editors.Helpers.ObjectToDecimalConverter.TryConvertToDecimal(Dto.PercentualBioDiesel);

                if (TipoProdutoANPValueObjectService.Glp.Codigo == Dto.CodigoAnp)
                {
                    dto.ProdutoServico.Tipo = TipoProdutoServico.ProdutoSimplificado;
                    dto.ProdutoServico.Produto.PercentualGlp = DevExpress.Xpf.Editors.Helpers.ObjectToDecimalConverter.TryConvertToDecimal(Dto.PercentualGlp);
                    dto.ProdutoServico.Produto.PercentualGlpImportado = DevExpress.Xpf.Editors.Helpers.ObjectToDecimalConverter.TryConvertToDecimal(Dto.PercentualGlpImportado);
                    dto.ProdutoServico.Produto.PercentualGlpNacional = DevExpress.Xpf.Editors.Helpers.ObjectToDecimalConverter.TryConvertToDecimal(Dto.PercentualGlpNacional);
                }
            }

            // A placeholder ProdutoEmpresa is replaced by a new one holding the CEST; an existing
            // one only has its CEST overwritten.
            if (dto.ProdutoEmpresa.Is<ProdutoEmpresaDtoNull>())
            {
                dto.ProdutoEmpresa = new ProdutoEmpresaDto
                {
                    CodigoEspecificadorSubstituicaoTributaria = Dto.Cest
                };
            }
            else
            {
                dto.ProdutoEmpresa.CodigoEspecificadorSubstituicaoTributaria = Dto.Cest;
            }

            // Medication runs before the call with Dto.Lotes, so it can override the type. If it
            // sets a lot stock, the later PreencherEstoque call returns early because the stock is
            // no longer the null object.
            PreencherMedicamento(dto);
            PreencherEstoque(dto, Dto.Lotes);

            if (dto.ProdutoEmpresa.TributacaoEstadual.IsExactlyObject<EntityDescricaoDtoNull>())
            {
                if (!string.IsNullOrEmpty(DadosSistema.ConfiguracaoDto.Entrada.TributacaoEstadualPadrao.Referencia) && dto.ProdutoEmpresa.TributacaoEstadual.Is<EntityDescricaoDtoNull>())
                {
                    dto.ProdutoEmpresa.TributacaoEstadual = dto.TributacoesEstaduais.FirstOrDefault(x => x.Id.Equals(DadosSistema.ConfiguracaoDto.Entrada.TributacaoEstadualPadrao.Referencia));
                }
                else if (cadastrandoTodos)
                {
                    dto.ProdutoEmpresa.TributacaoEstadual = dto.TributacoesEstaduais.FirstOrDefault();
                }
                else if (dto.TributacoesEstaduais.Count() == 1)
                {
                    dto.ProdutoEmpresa.TributacaoEstadual = dto.TributacoesEstaduais.FirstOrDefault();
                }
            }
        }

        /// <summary>
        /// Skipped for a placeholder medication. Otherwise the type becomes Medicamento and fixed
        /// default codes are filled in for the medication type, unit and pharmaceutical unit. The
        /// medication's single lot is offered as stock.
        /// </summary>
        private void PreencherMedicamento(ProdutoServicoEmpresaDto dto)
        {
            if (Dto.Medicamento.Is<MedicamentoItemNaoImportadoNFeDtoNull>())
                return;

            dto.ProdutoServico.Tipo = TipoProdutoServico.Medicamento;
            dto.ProdutoServico.Produto.Medicamento = new MedicamentoDto()
            {
                PrecoMaximoConsumidor = Dto.Medicamento.PrecoMaximoConsumidor,
                RegistroMinisterioSaude = Dto.Medicamento.CodigoProdutoAnvisa.ToStringEmptyWhenNull(),
                TipoMedicamento = new TipoMedicamentoDto { Codigo = 1, Descricao = "Similar" },
                UnidadeMedidaMedicamento = new UnidadeMedidaMedicamentoDto { Codigo = 1, Descricao = "Caixa" }
            };
            dto.ProdutoServico.Produto.UnidadeFarmacotecnica = new UnidadeFarmacotecnicaDto { Codigo = 1, Descricao = "Ampola" };
            PreencherEstoque(dto, new List<LoteItemNaoImportadoNFeDto>() { Dto.Medicamento.Lote });
        }

        /// <summary>
        /// Returns without change when there are no lots, all lots are placeholders, or a stock is
        /// already set. For the system types given to PodeExecutarFuncao, the stock is cleared
        /// without asking. Otherwise the user chooses between a lot stock and no stock.
        /// </summary>
        private void PreencherEstoque(ProdutoServicoEmpresaDto dto, IEnumerable<LoteItemNaoImportadoNFeDto> lotes)
        {
            if (!lotes.Any() || lotes.All(lote => lote.Is<LoteItemNaoImportadoNFeDtoNull>()) || dto.ProdutoEmpresa.Estoque.IsNot<EstoqueDtoNull>())
                return;

            if (DadosSistema.PodeExecutarFuncao(typeof(MelriRa.Infrastructure.Crosscutting.Model.Sistemas.Comercial), typeof(MelriRa.Infrastructure.Crosscutting.Model.Sistemas.ZenriZoMEI)))
            {
                dto.ProdutoEmpresa.Estoque = new EstoqueDtoNull();
                return;
            }

            if (DialogoFactory.MostrarDialogoSimNao("O XML importado contém informação de lotes neste produto. Deseja incluir o produto com os respectivos lotes? Observe que não será possível alterar o tipo do estoque após a inclusão de lotes.", showCancelButton: false) == MessageBoxResult.Yes)
            {
                // Lots with the same fabrication date, validity date and number are merged. Three
                // XML lots where two share all three values produce two LoteDto entries.
                dto.ProdutoEmpresa.Estoque = new EstoqueLoteDto
                {
                    PodeAdicionarEstoqueInicial = true,
                    Lotes = lotes.GroupBy(x => new {x.DataFabricacao, x.DataValidade, x.Numero}).Select(lote => new LoteDto { DataFabricacao = lote.Key.DataFabricacao, DataValidade = lote.Key.DataValidade, Numero = lote.Key.Numero }).ToListEmptyWhenNull()
                };

                return;
            }

            // Reached when the user answers No; the product is registered without a stock kind.
            dto.ProdutoEmpresa.Estoque = new EstoqueDtoNull();
        }

        public Lista<FatorConversaoDto> FatoresConversao
        {
            get { return GetProperty(() => FatoresConversao); }
            set { SetProperty(() => FatoresConversao, value); }
        }

        /// <summary>
        /// Required and non-empty; ObterItemRelacaoProdutoFornecedor falls back to it as the
        /// supplier code.
        /// </summary>
        [Required(ErrorMessage = "O campo 'Código' é obrigatório", AllowEmptyStrings = false)]
        public string Codigo
        {
            get { return GetProperty(() => Codigo); }
            set { SetProperty(() => Codigo, value); }
        }

        /// <summary>
        /// This and the XML-derived properties below are copied from Dto once in
        /// ProjectedAsViewModel and only shown; edits do not flow back into Dto, except through
        /// ObterItemRelacaoProdutoFornecedor.
        /// </summary>
        public string BarrasFornecedor
        {
            get { return GetProperty(() => BarrasFornecedor); }
            set { SetProperty(() => BarrasFornecedor, value); }
        }

        public string UnidadeMedidaFornecedor
        {
            get { return GetProperty(() => UnidadeMedidaFornecedor); }
            set { SetProperty(() => UnidadeMedidaFornecedor, value); }
        }

        public int CfopFornecedor
        {
            get { return GetProperty(() => CfopFornecedor); }
            set { SetProperty(() => CfopFornecedor, value); }
        }

        public string CstCsosnFornecedor
        {
            get { return GetProperty(() => CstCsosnFornecedor); }
            set { SetProperty(() => CstCsosnFornecedor, value); }
        }

        public string OrigemMercadoria
        {
            get { return GetProperty(() => OrigemMercadoria); }
            set { SetProperty(() => OrigemMercadoria, value); }
        }

        [Required(ErrorMessage = "O campo 'Nome do produto do fornecedor' é obrigatório", AllowEmptyStrings = false)]
        public string NomeProdutoFornecedor
        {
            get { return GetProperty(() => NomeProdutoFornecedor); }
            set { SetProperty(() => NomeProdutoFornecedor, value); }
        }

        /// <summary>
        /// The setter passes VerificarPodeCadastrarProduto as its change callback, so clearing the
        /// text unlinks the product.
        /// </summary>
        [Required(ErrorMessage = "O campo 'Produto' é obrigatório", AllowEmptyStrings = false)]
        public string ProdutoDescricao
        {
            get { return GetProperty(() => ProdutoDescricao); }
            set { SetProperty(() => ProdutoDescricao, value, VerificarPodeCadastrarProduto); }
        }

        /// <summary>
        /// Empty text links the ProdutoServicoEmpresaDtoNull placeholder. Through the
        /// ProdutoServicoEmpresa setter this unlocks all choices and makes the item eligible for
        /// registration again.
        /// </summary>
        private void VerificarPodeCadastrarProduto()
        {
            if (string.IsNullOrEmpty(ProdutoDescricao))
            {
                ProdutoServicoEmpresa = new ProdutoServicoEmpresaDtoNull();
            }
        }

        public decimal Quantidade
        {
            get { return GetProperty(() => Quantidade); }
            set { SetProperty(() => Quantidade, value); }
        }

        public decimal PrecoUnitario
        {
            get { return GetProperty(() => PrecoUnitario); }
            set { SetProperty(() => PrecoUnitario, value); }
        }

        public int CstPis
        {
            get { return GetProperty(() => CstPis); }
            set { SetProperty(() => CstPis, value); }
        }

        public int CstCofins
        {
            get { return GetProperty(() => CstCofins); }
            set { SetProperty(() => CstCofins, value); }
        }

        public int CstIpi
        {
            get { return GetProperty(() => CstIpi); }
            set { SetProperty(() => CstIpi, value); }
        }

        /// <summary>
        /// Stores the product, then refreshes everything that depends on it: description text,
        /// validity, unit warning, list positions, lock flags and the grade stock view.
        /// </summary>
        public ProdutoServicoEmpresaDto ProdutoServicoEmpresa
        {
            get { return GetProperty(() => ProdutoServicoEmpresa); }
            set
            {
                SetProperty(() => ProdutoServicoEmpresa, value,
                    () =>
                    {
                        // The barcode is appended in brackets when present: description "A" with
                        // barcode "1" gives "A (1)", and without a barcode just "A".
                        ProdutoDescricao = ProdutoServicoEmpresa.ProdutoServico.Produto.CodigoBarras.IsNullOrEmpty() ? $"{ProdutoServicoEmpresa.ProdutoServico.Descricao}" : $"{ProdutoServicoEmpresa.ProdutoServico.Descricao} ({ProdutoServicoEmpresa.ProdutoServico.Produto.CodigoBarras})";
                    });

                RaisePropertyChanged(() => Valido);
                RaisePropertyChanged(() => AlertarUnidadeMedidaDiferente);

                if (ProdutoServicoEmpresa.IsExactlyObject<ProdutoServicoEmpresaDto>())
                {
                    // Types filtered out of TiposProdutoServico at projection are added back as a
                    // new entry; other types are just selected. This lets a linked medication,
                    // service, consolidated-stock product or kit show its real type.
                    switch (ProdutoServicoEmpresa.ProdutoServico.Tipo)
                    {
                        case TipoProdutoServico.Medicamento:
                        case TipoProdutoServico.Servico:
                        case TipoProdutoServico.ProdutoEstoqueConsolidado:
                        case TipoProdutoServico.Kit:
                            TiposProdutoServico?.Adicionar(new KeyValuePair<string, TipoProdutoServico>(ProdutoServicoEmpresa.ProdutoServico.Tipo.RetornarDescricao(), ProdutoServicoEmpresa.ProdutoServico.Tipo));
                            break;
                        default:
                            TiposProdutoServico?.Posicionar(x => x.Value.Equals(ProdutoServicoEmpresa.ProdutoServico.Tipo));
                            break;
                    }

                    TiposItem.Posicionar(x => x.Codigo.Equals(ProdutoServicoEmpresa.ProdutoServico.TipoItem.Codigo));

                    if (ProdutoServicoEmpresa.ProdutoServico.Produto.IsNotNull() && ProdutoServicoEmpresa.ProdutoServico.Produto.Marca.IsNotNull() && ProdutoServicoEmpresa.ProdutoServico.Produto.Marca.IsNot<MarcaDtoNull>())
                    {
                        Marcas?.Posicionar(x => x.Id.Equals(ProdutoServicoEmpresa.ProdutoServico.Produto.Marca.Id));
                    }

                    if (ProdutoServicoEmpresa.ProdutoServico.Produto.IsNotNull() && ProdutoServicoEmpresa.ProdutoServico.Produto.Linha.IsNotNull() && ProdutoServicoEmpresa.ProdutoServico.Produto.Linha.IsNot<LinhaDtoNull>())
                    {
                        Linhas?.Posicionar(x => x.Id.Equals(ProdutoServicoEmpresa.ProdutoServico.Produto.Linha.Id));
                    }

                    PodeAlterarTipoProdutoServico = false;
                    PodeAlterarTipoItem = false;
                    PodeAlterarMarca = false;
                    PodeAlterarLinha = false;
                    AtualizarOutros();
                }
                else
                {
                    PodeAlterarTipoProdutoServico = true;
                    PodeAlterarTipoItem = true;
                    PodeAlterarTipoEstoque = true;
                    PodeAlterarMarca = true;
                    PodeAlterarLinha = true;
                }

                // The rest applies only to a real product whose stock is a grade; every other case
                // ends here.
                if (ProdutoServicoEmpresa is ProdutoServicoEmpresaDtoNull || ProdutoServicoEmpresa.ProdutoEmpresa.Estoque.IsNot<EstoqueGradeDto>())
                    return;

                // Builds an entry grade view from the product's stock, hands it the supplier
                // barcode and description, projects it, and hooks its quantity changes to
                // AtualizarTipo before applying any known rows and columns.
                var tipoEstoque = new Grade<GradePrincipalEntradaInclusaoViewModel>(ProdutoServicoEmpresa.ProdutoEmpresa.Estoque);
                tipoEstoque.SetarEstoqueProdutoEmpresa(ProdutoServicoEmpresa.ProdutoEmpresa.Estoque);
                TipoEstoque = tipoEstoque.ViewModelBase;
                ((TipoEstoqueGradeViewModel<GradePrincipalEntradaInclusaoViewModel>)TipoEstoque).ViewModel.SetarCodigosBarras(BarrasFornecedor);
                ((TipoEstoqueGradeViewModel<GradePrincipalEntradaInclusaoViewModel>)TipoEstoque).ViewModel.SetarDescricaoFornecedor(NomeProdutoFornecedor);
                TipoEstoque.ProjectedAsViewModel();
                TipoEstoque.ActionSetarQuantidade(AtualizarTipo);
                AtualizarTipoEstoque();
                RaisePropertyChanged(() => PodeAdicionarEstoqueGrade);
            }
        }

        /// <summary>
        /// Copies _linhasColunas into the grade DTO only when it has entries and the current stock
        /// view holds a grade, then refreshes the command parameter and availability.
        /// </summary>
        public void AtualizarTipoEstoque()
        {
            if (_linhasColunas.IsNotNull() && _linhasColunas.Any() && TipoEstoque.IsNotNull() && TipoEstoque.Dto.Is<EstoqueGradeDto>())
            {
                TipoEstoque.Dto.To<EstoqueGradeDto>().LinhasColunas = _linhasColunas;
            }

            RaisePropertyChanged(() => AdicionarEstoqueGradeCommandParameter);
            RaisePropertyChanged(() => PodeAdicionarEstoqueGrade);
        }

        public ISelecaoCommandParameter AdicionarEstoqueGradeCommandParameter => TipoEstoque?.EstoqueCommandParameter;

        /// <summary>
        /// True only for a real product with grade stock whose grades do not yet include the
        /// supplier barcode. With grades for barcodes "1" and "2" and supplier barcode "3", another
        /// grade can be added.
        /// </summary>
        public bool PodeAdicionarEstoqueGrade => ProdutoServicoEmpresa.IsNot<ProdutoServicoEmpresaDtoNull>() && ProdutoServicoEmpresa.ProdutoEmpresa.Estoque.Is<EstoqueGradeDto>() && TipoEstoque.IsNotNull() && !TipoEstoque.Dto.To<EstoqueGradeDto>().Grades.Any(x => x.CodigoBarras.Equals(BarrasFornecedor));

        public Lista<RelacaoDadosFornecedorEntradaDto> RelacoesDadosFornecedorEntrada
        {
            get { return GetProperty(() => RelacoesDadosFornecedorEntrada); }
            set { SetProperty(() => RelacoesDadosFornecedorEntrada, value); }
        }

        private void AtualizarTipo()
        {
            RaisePropertyChanged(() => PodeAdicionarEstoqueGrade);
        }

        /// <summary>
        /// Stores the rows and columns for later grade views and applies them to the current one
        /// right away.
        /// </summary>
        public void SetarLinhasColunas(IEnumerable<LinhaColunaDto> linhasColunas)
        {
            _linhasColunas = linhasColunas;
            AtualizarTipoEstoque();
        }

        public Lista<OperacaoFiscalDto> OperacoesFiscais
        {
            get { return GetProperty(() => OperacoesFiscais); }
            set { SetProperty(() => OperacoesFiscais, value); }
        }

        public OperacaoFiscalDto OperacaoFiscal
        {
            get { return GetProperty(() => OperacaoFiscal); }
            set { SetProperty(() => OperacaoFiscal, value); }
        }

        /// <summary>
        /// A code below 1 fails validation, so an item is not valid without a chosen CFOP.
        /// </summary>
        [Range(1, int.MaxValue, ErrorMessage = "O campo 'CFOP' é obrigatório'")]
        public int OperacaoFiscalCodigo
        {
            get { return GetProperty(() => OperacaoFiscalCodigo); }
            set { SetProperty(() => OperacaoFiscalCodigo, value, () => { RaisePropertyChanged(() => AlertarUnidadeMedidaDiferente); RaisePropertyChanged(() => Valido); }); }
        }

        /// <summary>
        /// Public so the owner can detach the handler; AdicionarCfops calls it before replacing the
        /// list, so the old list no longer drives this item.
        /// </summary>
        public void DesassinarEventoOperacaoFiscal()
        {
            OperacoesFiscais.AlterouItemSelecionadoEvent -= OperacoesFiscaisOnAlterouItemSelecionadoEvent;
        }

        public void AssinarEventoOperacaoFiscal()
        {
            OperacoesFiscais.AlterouItemSelecionadoEvent += OperacoesFiscaisOnAlterouItemSelecionadoEvent;
        }

        private void OperacoesFiscaisOnAlterouItemSelecionadoEvent(object sender, OperacaoFiscalDto operacaoFiscalDto)
        {
            SetarOperacaoFiscal(operacaoFiscalDto);
        }

        /// <summary>
        /// Fields are updated for any selection, placeholder included, so OperacaoFiscalCodigo
        /// follows the placeholder's CFOP. The owner callback runs only for a real operation;
        /// selecting the placeholder shows a warning instead.
        /// </summary>
        private void SetarOperacaoFiscal(OperacaoFiscalDto operacaoFiscal)
        {
            OperacaoFiscal = operacaoFiscal;
            OperacaoFiscalCodigo = operacaoFiscal.Cfop.Codigo;

            if (!operacaoFiscal.Is<OperacaoFiscalDtoNull>())
            {
                _setarOperacaoFiscal(operacaoFiscal);
                RaisePropertyChanged(() => AlertarUnidadeMedidaDiferente);
                RaisePropertyChanged(() => Valido);
            }
            else
            {
                DialogoFactory.MostrarDialogoConfirma("Selecione uma operação fiscal!", alignment: HorizontalAlignment.Center);
            }
        }

        public void DesassinarEventoSituacaoTributaria()
        {
            SituacoesTributarias.AlterouItemSelecionadoEvent -= SituacoesTributariasOnAlterouItemSelecionadoEvent;
        }

        public void AssinarEventoSituacaoTributaria()
        {
            SituacoesTributarias.AlterouItemSelecionadoEvent += SituacoesTributariasOnAlterouItemSelecionadoEvent;
        }

        private void SituacoesTributariasOnAlterouItemSelecionadoEvent(object sender,
            SituacaoTributariaDto situacaoTributariaDto)
        {
            SetarSituacaoTributaria(situacaoTributariaDto);
        }

        /// <summary>
        /// A null situation shows a warning and leaves the current one; a real one is stored and
        /// passed to the owner.
        /// </summary>
        private void SetarSituacaoTributaria(SituacaoTributariaDto situacaoTributaria)
        {
            if (!situacaoTributaria.IsNull())
            {
                SituacaoTributaria = situacaoTributaria;
                _setarSituacaoTributaria(situacaoTributaria);
            }
            else
            {
                DialogoFactory.MostrarDialogoConfirma("Selecione uma CST/CSOSN!", alignment: HorizontalAlignment.Center);
            }
        }

        public Lista<SituacaoTributariaDto> SituacoesTributarias
        {
            get { return GetProperty(() => SituacoesTributarias); }
            set { SetProperty(() => SituacoesTributarias, value); }
        }

        public SituacaoTributariaDto SituacaoTributaria
        {
            get { return GetProperty(() => SituacaoTributaria); }
            // The setter's callback keeps SituacaoTributariaCodigo in step, which in turn raises
            // Valido.
            set { SetProperty(() => SituacaoTributaria, value, () => { SituacaoTributariaCodigo = SituacaoTributaria.Codigo; }); }
        }

        [Range(0, int.MaxValue, ErrorMessage = "O campo 'Situação Tributária' é obrigatório'")]
        public int SituacaoTributariaCodigo
        {
            get { return GetProperty(() => SituacaoTributariaCodigo); }
            set { SetProperty(() => SituacaoTributariaCodigo, value, () => RaisePropertyChanged(() => Valido)); }
        }

        /// <summary>
        /// A new parameter is built on each read. Its callback adds the chosen factor only when no
        /// entry has the same Multiplicacao and Fator, and then publishes the full list so other
        /// items can take it. It selects the matching entry either way.
        /// </summary>
        public SelecaoCommandParameter<FatorConversaoDto> FatorConversaoCommandParameter
        {
            get
            {
                return new SelecaoCommandParameter<FatorConversaoDto>("FatorConversaoListaView", fatorConversao =>
                {
                    if (!FatoresConversao.Existe(x => x.Multiplicacao.Equals(fatorConversao.Multiplicacao) && x.Fator.Equals(fatorConversao.Fator)))
                    {
                        FatoresConversao.Adicionar(fatorConversao);
                        _eventPublisher.Publish(new AdicionarFatoresConversaoEvent(FatoresConversao.Itens));
                    }
                    
                    FatoresConversao.Posicionar(x => x.Multiplicacao.Equals(fatorConversao.Multiplicacao) && x.Fator.Equals(fatorConversao.Fator));
                }, true);
            }
        }

        /// <summary>
        /// The validator accepts only CFOP codes below 5000 and shows "Informe uma CFOP de
        /// entrada." otherwise. Accepted operations are appended and the full list is published
        /// through the event publisher.
        /// </summary>
        public SelecaoCommandParameter<OperacaoFiscalDto> OperacaoFiscalCommandParameter
        {
            get
            {
                return new SelecaoValidacaoCommandParameter<OperacaoFiscalDto>("OperacaoFiscalListaView", operacaoFiscal =>
                {
                    OperacoesFiscais.Adicionar(operacaoFiscal);
                    _eventPublisher.Publish(new AdicionarOperacoesFiscaisEvent(OperacoesFiscais.Itens));
                }, new ValidateParameter<OperacaoFiscalDto>(x => x.Cfop.Codigo < 5000, "Informe uma CFOP de entrada."));
            }
        }

        /// <summary>
        /// Set by the ProdutoServicoEmpresa setter only for a linked product with grade stock;
        /// otherwise it stays null.
        /// </summary>
        public TipoEstoqueBaseViewModel TipoEstoque { get; set; }

        /// <summary>
        /// Copies the grades of the given stock into the current grade view, under the same
        /// conditions as the parameterless overload.
        /// </summary>
        public void AtualizarTipoEstoque(EstoqueDto estoqueDto)
        {
            if (_linhasColunas.IsNotNull() && _linhasColunas.Any() && TipoEstoque.IsNotNull() && TipoEstoque.Dto.Is<EstoqueGradeDto>())
            {
                TipoEstoque.Dto.To<EstoqueGradeDto>().Grades = estoqueDto.To<EstoqueGradeDto>().Grades;
            }
        }

        public ICommand PesquisarProdutoServicoCommand { get; }

        public ICommand CadastrarProdutoCommand { get; set; }

        public ICommand ToolTipCommand { get; set; }

        public ICommand AbrirOutrosCommand { get; set; }

        /// <summary>
        /// Rebuilds ToolTip as a side effect, so the tooltip tracks every validity check. An item
        /// is valid with a real product, a real operation and any non-null tax situation.
        /// </summary>
        public override bool Valido
        {
            get
            {
                PreencherToolTip();
                return ProdutoServicoEmpresa.IsNot<ProdutoServicoEmpresaDtoNull>()
                       && OperacaoFiscal.IsNotNull()
                       && OperacaoFiscal.IsNot<OperacaoFiscalDtoNull>()
                       && SituacaoTributaria.IsNotNull();
            }
        }

        /// <summary>
        /// Collects one message per problem, separated by new lines. With no product and no
        /// operation, the text is those two messages on two lines. Units are compared
        /// case-insensitively through ToLower, so "UN" and "un" count as equal.
        /// </summary>
        private void PreencherToolTip()
        {
            ToolTip = string.Empty;

            if (ProdutoServicoEmpresa.Is<ProdutoServicoEmpresaDtoNull>())
            {
                ToolTip = "Esse item não foi relacionado com um produto do cadastro";
            }

            if (OperacaoFiscal.Is<OperacaoFiscalDtoNull>() || OperacaoFiscal.IsNull())
            {
                ToolTip = ToolTip + (ToolTip.IsNullOrEmpty() ? "Operação fiscal não indicada" : "\nOperação fiscal não indicada");
            }

            if (ProdutoServicoEmpresa.ProdutoServico.UnidadeMedida.Sigla.ToLower() != Dto.Unidade.ToLower())
            {
                ToolTip = ToolTip + (ToolTip.IsNullOrEmpty() ? "Unidade de medida diferente e fator de conversão não indicado" : "\nUnidade de medida diferente e fator de conversão não indicado");
            }

            if (ProdutoServicoEmpresa.ProdutoServico.UnidadeMedidaTributavel.Sigla.ToLower() != Dto.UnidadeTributavel.ToLower())
            {
                ToolTip = ToolTip + (ToolTip.IsNullOrEmpty() ? "Unidade de medida tributável diferente e fator de conversão não indicado" : "\nUnidade de medida tributável diferente e fator de conversão não indicado");
            }

            if (SituacaoTributaria.IsNull())
            {
                ToolTip = ToolTip + (ToolTip.IsNullOrEmpty() ? "Situação tributária não indicada" : "\nSituação tributária não indicada");
            }
        }

        public string ToolTip
        {
            get { return GetProperty(() => ToolTip); }
            set { SetProperty(() => ToolTip, value); }
        }
    }
}
