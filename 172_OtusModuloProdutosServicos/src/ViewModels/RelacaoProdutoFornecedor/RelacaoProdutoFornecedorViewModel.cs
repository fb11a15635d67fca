/*
 * Lets the user relate each entry of Dto.ItensNaoImportadosNfe to a company product or service,
 * one RelacaoProdutoFornecedorViewModelItem per entry. ProjectedAsViewModel builds the rows and
 * hands each one the shared brand and line lists plus callbacks, so a fiscal operation, tax
 * situation, brand or line set on one row can spread to the others. It then runs the product
 * search in parallel for rows that have no product yet. Commands find and focus a row, re-sort the
 * rows, or copy a chosen stock type, kind, item type, brand or line to every unlinked row.
 * ObterRelacaoProdutoFornecedor and ObterRelacaoEstoque read back only rows whose Valido is true.
 */
using DevExpress.Mvvm;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using MelriRa.Application.Main.Dto.Cadastros.Pessoas;
using MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos;
using MelriRa.Application.Main.Dto.Cadastros.RelacoesProdutoFornecedor;
using MelriRa.Application.Main.Dto.Cadastros.TributacoesEstadual;
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Infrastructure.Crosscutting.Dto.Cadastros.TiposItem;
using MelriRa.Infrastructure.Crosscutting.Dto.Cadastros.TributacoesEstadual;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Event;
using MelriRa.Infrastructure.Crosscutting.Function;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.ValueObject;
using MelriRa.Infrastructure.Crosscutting.ViewModel;
using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.TiposItem;
using Otus.Infraestrutura.Events;
using Otus.Infraestrutura.Models;
using Otus.Infraestrutura.ViewModels;
using Otus.Infraestrutura.ViewModels.Estoques.TiposEstoque;
using Otus.Infraestrutura.ViewModels.Estoques.Grades;
using Otus.Infraestrutura.ViewModels.Estoques.Seriais;
using Otus.Infraestrutura.ViewModels.Estoques.Lotes;
using Prism.Regions;
using DevExpress.Xpf.Editors;
using MelriRa.Application.Main.Dto.Cadastros.Marcas;
using MelriRa.Application.Main.Dto.Cadastros.Linhas;

namespace Otus.Modulo.ProdutosServicos.ViewModels.RelacaoProdutoFornecedor
{
    /// <summary>
    /// The base class holds the ImportacaoXmlNFeDto as Dto, and ProjectedAsViewModel reads its
    /// path, supplier, items, conversion factors, fiscal operations and units of measure.
    /// </summary>
    public class RelacaoProdutoFornecedorViewModel : ViewModelDtoBase<ImportacaoXmlNFeDto>
    {
        #region Estatisticas
        /// <summary>
        /// Search delegate, also passed to every row. In ProjectedAsViewModel it receives the
        /// barcode, a description, IsProduto, an already-linked flag, a callback that gets the
        /// found product, false, and the supplier's product name.
        /// </summary>
        private readonly Action<string, string, bool, bool,
            Action<ProdutoServicoEmpresaDto>, bool, string> _pesquisarProdutoServico;

        /// <summary>
        /// Not called here; it is only forwarded to each row's constructor.
        /// </summary>
        private readonly Action<string, Action<NavigationResult>, NavigationParameters> _navegarAction;
        /// <summary>
        /// Used for the three subscriptions in the constructor and forwarded to every row.
        /// </summary>
        private readonly IEventPublisher _eventPublisher;
        /// <summary>
        /// The same list instance goes to every row, and AdicionarMarca appends to it, so every row
        /// sees brands added later.
        /// </summary>
        private readonly List<MarcaDto> _marcas;
        /// <summary>
        /// Shared with every row in the same way as _marcas; AdicionarLinha appends to it.
        /// </summary>
        private readonly List<LinhaDto> _linhas;
        #endregion

        #region Constructors
        /// <summary>
        /// This constructor leaves every readonly field and every command property null.
        /// </summary>
        public RelacaoProdutoFornecedorViewModel()
        {
        }

        public RelacaoProdutoFornecedorViewModel(ImportacaoXmlNFeDto
            dto, 
            Action<string, string, bool, bool, 
            Action<ProdutoServicoEmpresaDto>, bool, string> pesquisarProdutoServico,
            IEventPublisher eventPublisher, Action<string,
            Action<NavigationResult>,
            NavigationParameters> navegarAction,
            IEnumerable<MarcaDto> marcas = null, 
            IEnumerable<LinhaDto> linhas = null)
            : base(dto)
        {
            _pesquisarProdutoServico = pesquisarProdutoServico;
            _eventPublisher = eventPublisher;
            _navegarAction = navegarAction;
            // The marcas and linhas arguments default to null and are turned into the lists the
            // rows share and the Adicionar callbacks append to.
            _marcas = marcas.ToListEmptyWhenNull();
            _linhas = linhas.ToListEmptyWhenNull();

            // These three handlers loop over ItensRelacaoProdutoFornecedor, so they expect
            // ProjectedAsViewModel to have built the collection before the events are published.
            _eventPublisher.GetEvent<AtualizarLinhasColunasEvent>(@event =>
            {
                // Pushes the new line/column settings into every row, linked or not.
                foreach (RelacaoProdutoFornecedorViewModelItem relacaoProdutoFornecedorViewModelItem in ItensRelacaoProdutoFornecedor)
                {
                    relacaoProdutoFornecedorViewModelItem.SetarLinhasColunas(@event.LinhasColunas);
                }
            });
            _eventPublisher.GetEvent<AdicionarFatoresConversaoEvent>(@event =>
            {
                // Conversion factors from the event are added to every row.
                foreach (RelacaoProdutoFornecedorViewModelItem relacaoProdutoFornecedorViewModelItem in ItensRelacaoProdutoFornecedor)
                {
                    relacaoProdutoFornecedorViewModelItem.AdicionarFatoresConversao(@event.FatoresConversao);
                }
            });
            _eventPublisher.GetEvent<AdicionarOperacoesFiscaisEvent>(@event =>
            {
                // Fiscal operations from the event are added to each row's CFOP options.
                foreach (RelacaoProdutoFornecedorViewModelItem relacaoProdutoFornecedorViewModelItem in ItensRelacaoProdutoFornecedor)
                {
                    relacaoProdutoFornecedorViewModelItem.AdicionarCfops(@event.OperacoesFiscais);
                }
            });

            // Every command here has the same CanExecute: the `?.` yields null while the
            // collection is unset, and `== true` turns that null and an empty collection into
            // false.
            OrdenarItensDescricaoFornecedorCommand = new DelegateCommand(OrdenarItensDescricaoFornecedor,
            () =>
            {
                return ItensRelacaoProdutoFornecedor?.Any() == true;
            });

            OrdenarItensDescricaoCommand = new DelegateCommand(OrdenarItensDescricao,
            () =>
            {
                return ItensRelacaoProdutoFornecedor?.Any() == true;
            });

            PesquisarCodigoCommand = new DelegateCommand(PesquisarCodigo,
            () =>
            {
                return ItensRelacaoProdutoFornecedor?.Any() == true;
            });

            PesquisarBarrasCommand = new DelegateCommand(PesquisarBarras,
            () =>
            {
                return ItensRelacaoProdutoFornecedor?.Any() == true;
            });

            PesquisarNomeProdutoFornecedorCommand = new DelegateCommand(PesquisarNomeProdutoFornecedor,
            () =>
            {
                return ItensRelacaoProdutoFornecedor?.Any() == true;
            });

            PesquisarProdutoDescricaoCommand = new DelegateCommand(PesquisarProdutoDescricao,
            () =>
            {
                return ItensRelacaoProdutoFornecedor?.Any() == true;
            });

            DefinirTipoEstoqueCommand = new DelegateCommand(DefinirTipoEstoque,
            () =>
            {
                return ItensRelacaoProdutoFornecedor?.Any() == true;
            });

            DefinirTipoCommand = new DelegateCommand(DefinirTipo,
            () =>
            {
                return ItensRelacaoProdutoFornecedor?.Any() == true;
            });

            DefinirTipoItemCommand = new DelegateCommand(DefinirTipoItem,
            () =>
            {
                return ItensRelacaoProdutoFornecedor?.Any() == true;
            });

            DefinirMarcaCommand = new DelegateCommand(DefinirMarca,
            () =>
            {
                return ItensRelacaoProdutoFornecedor?.Any() == true;
            });

            DefinirOutrosCommand = new DelegateCommand(DefinirOutros,
            () =>
            {
                return ItensRelacaoProdutoFornecedor?.Any() == true;
            });
        }
        #endregion

        #region OrdenarItensCommandMethod
        /// <summary>
        /// These strings must match the literals tested in OrdenarItens; any other string makes
        /// OrdenarItens do nothing.
        /// </summary>
        private void OrdenarItensDescricaoFornecedor() => OrdenarItens("NomeProdutoFornecedor");
        private void OrdenarItensDescricao() => OrdenarItens("ProdutoDescricao");
        #endregion

        #region Campos
        //Código
        private void PesquisarCodigo()
        {
            // informacao is passed by ref, so the text the user types comes back in this variable.
            string informacao = string.Empty;

            // Anything but OK, such as a cancel, ends the method with no search and no message.
            if (DialogoFactory.MostrarDialogoPesquisaString(ref informacao, "Código", "Informe o código.", informacao: informacao) == MessageBoxResult.OK)
            {
                // Only a null or empty entry is refused. A whitespace-only entry still goes to the
                // search.
                if (string.IsNullOrEmpty(informacao))
                {
                    DialogoFactory.MostrarDialogoConfirma("Não será pesquisado. Código não informado.", false, HorizontalAlignment.Center);
                    return;
                }

                // Whole-value match that ignores case through ToLower on both sides; the first
                // matching row in the current order wins. If nothing matches, nothing happens and
                // no message is shown.
                RelacaoProdutoFornecedorViewModelItem relacaoProdutoFornecedorViewModelItem = ItensRelacaoProdutoFornecedor.FirstOrDefault(x => x.Codigo.ToLower().Equals(informacao.ToLower()));
                if (relacaoProdutoFornecedorViewModelItem.IsNotNull())
                {
                    // Moves focus to the row's TextEdit, given the row's Codigo value.
                    relacaoProdutoFornecedorViewModelItem.AtribuirFocoNoItem<TextEdit>(relacaoProdutoFornecedorViewModelItem.Codigo);
                }
            }
        }

        //Código de barras
        private void PesquisarBarras()
        {
            string informacao = string.Empty;

            if (DialogoFactory.MostrarDialogoPesquisaString(ref informacao, "Código de barras", "Informe o código de barras.", informacao: informacao) == MessageBoxResult.OK)
            {
                if (string.IsNullOrEmpty(informacao))
                {
                    DialogoFactory.MostrarDialogoConfirma("Não será pesquisado. Código de barras não informado.", false, HorizontalAlignment.Center);
                    return;
                }

                // Same exact, case-insensitive match as the code search, but on the supplier
                // barcode.
                RelacaoProdutoFornecedorViewModelItem relacaoProdutoFornecedorViewModelItem = ItensRelacaoProdutoFornecedor.FirstOrDefault(x => x.BarrasFornecedor.ToLower().Equals(informacao.ToLower()));
                if (relacaoProdutoFornecedorViewModelItem.IsNotNull())
                {
                    relacaoProdutoFornecedorViewModelItem.AtribuirFocoNoItem<TextEdit>(relacaoProdutoFornecedorViewModelItem.BarrasFornecedor);
                }
            }
        }

        //Descrição do fornecedor
        private void PesquisarNomeProdutoFornecedor()
        {
            string informacao = string.Empty;

            if (DialogoFactory.MostrarDialogoPesquisaString(ref informacao, "Descrição do fornecedor", "Informe a descrição do fornecedor.", informacao: informacao) == MessageBoxResult.OK)
            {
                if (string.IsNullOrEmpty(informacao))
                {
                    DialogoFactory.MostrarDialogoConfirma("Não será pesquisado. Descrição do fornecedor não informada.", false, HorizontalAlignment.Center);
                    return;
                }

                // Substring match that ignores case. For example, "sext" finds a row named
                // "PARAFUSO SEXT 10MM", and only the first such row gets focus.
                RelacaoProdutoFornecedorViewModelItem relacaoProdutoFornecedorViewModelItem = ItensRelacaoProdutoFornecedor.FirstOrDefault(x => x.NomeProdutoFornecedor.ToLower().Contains(informacao.ToLower()));
                if (relacaoProdutoFornecedorViewModelItem.IsNotNull())
                {
                    relacaoProdutoFornecedorViewModelItem.AtribuirFocoNoItem<TextEdit>(relacaoProdutoFornecedorViewModelItem.NomeProdutoFornecedor);
                }
            }
        }

        //Descrição
        private void PesquisarProdutoDescricao()
        {
            string informacao = string.Empty;

            if (DialogoFactory.MostrarDialogoPesquisaString(ref informacao, "Descrição", "Informe a descrição.", informacao: informacao) == MessageBoxResult.OK)
            {
                if (string.IsNullOrEmpty(informacao))
                {
                    DialogoFactory.MostrarDialogoConfirma("Não será pesquisado. Descrição não informada.", false, HorizontalAlignment.Center);
                    return;
                }

                // Substring match on the company product description. The focus targets a
                // ButtonEdit here, while the other three searches use a TextEdit.
                RelacaoProdutoFornecedorViewModelItem relacaoProdutoFornecedorViewModelItem = ItensRelacaoProdutoFornecedor.FirstOrDefault(x => x.ProdutoDescricao.ToLower().Contains(informacao.ToLower()));
                if (relacaoProdutoFornecedorViewModelItem.IsNotNull())
                {
                    relacaoProdutoFornecedorViewModelItem.AtribuirFocoNoItem<ButtonEdit>(relacaoProdutoFornecedorViewModelItem.ProdutoDescricao);
                }
            }
        }
        #endregion

        #region DefinitionMethods
        #region TipoEstoque
        private void DefinirTipoEstoque()
        {
            // The four stock types are built with fresh empty DTOs only so the dialog has entries
            // to show; rows are later matched by Descricao, not by these instances.
            var tiposEstoque = new Lista<TipoEstoque>();
            tiposEstoque.Adicionar(new Normal(new EstoqueDto()));
            tiposEstoque.Adicionar(new Grade<GradePrincipalCadastroViewModel>(new EstoqueGradeDto()));
            tiposEstoque.Adicionar(new Serial<SeriaisViewModel.SerialCadastroViewModel>(new EstoqueSerialDto()));
            tiposEstoque.Adicionar(new Lote<LotesViewModel.LoteCadastroViewModel>(new EstoqueLoteDto()));
            // A null result, meaning nothing was chosen, skips the replication below.
            TipoEstoque tipoEstoqueReplicar = DialogoFactory.MostrarDialogoComboBox("Replicar o tipo estoque para todos os cadastrados não vinculados?", "Tipo do estoque",
                        tiposEstoque.Itens, "Descricao", true);
            if (tipoEstoqueReplicar.IsNotNull())
            {
                // A row counts as unlinked when ProdutoServicoEmpresa is null or is the
                // ProdutoServicoEmpresaDtoNull object, and linked rows are left alone.
                // Parallel.ForEach runs the per-row updates on thread-pool threads and returns
                // only when all of them finish.
                Parallel.ForEach(ItensRelacaoProdutoFornecedor.Where(x => x.ProdutoServicoEmpresa.IsNull() || x.ProdutoServicoEmpresa.Is<ProdutoServicoEmpresaDtoNull>()), relacaoProdutoFornecedorViewModelItem =>
                {
                    // Each row owns its own stock-type instances, so the match is by Descricao and
                    // not by reference.
                    relacaoProdutoFornecedorViewModelItem.TiposEstoque.Posicionar(x => x.Descricao.Equals(tipoEstoqueReplicar.Descricao));
                });
            }
        }
        #endregion

        #region TiposProdutoServico
        private void DefinirTipo()
        {
            var tiposProdutoServico = new Lista<KeyValuePair<string, TipoProdutoServico>>();
            // The dialog offers the enum's name/value pairs without Produto, Indeterminado,
            // Combustivel, Lubrificantes and Aditivo.
            tiposProdutoServico.Adicionar(HelperEnum.ObterParDeValores<TipoProdutoServico>().Where(x =>
                    x.Value != TipoProdutoServico.Produto
                    && x.Value != TipoProdutoServico.Indeterminado
                    && x.Value != TipoProdutoServico.Combustivel
                    && x.Value != TipoProdutoServico.Lubrificantes
                    && x.Value != TipoProdutoServico.Aditivo));

            var tipoEstoqueReplicar = DialogoFactory.MostrarDialogoComboBox("Replicar o tipo para todos os cadastrados não vinculados?", "Tipo do cadastro",
                tiposProdutoServico.Itens, "Key", true);
            // KeyValuePair is a struct, so the Key check is what rejects a default pair, whose Key
            // is null.
            if (tipoEstoqueReplicar.IsNotNull() && !string.IsNullOrEmpty(tipoEstoqueReplicar.Key))
            {
                Parallel.ForEach(ItensRelacaoProdutoFornecedor.Where(x => x.ProdutoServicoEmpresa.IsNull() || x.ProdutoServicoEmpresa.Is<ProdutoServicoEmpresaDtoNull>()), relacaoProdutoFornecedorViewModelItem =>
                {
                    // Rows are matched on the enum value, not on its display key.
                    relacaoProdutoFornecedorViewModelItem.TiposProdutoServico.Posicionar(x => x.Value.Equals(tipoEstoqueReplicar.Value));
                });
            }
        }
        #endregion

        #region TiposItem
        private void DefinirTipoItem()
        {
            var tiposItemDto = new Lista<TipoItemDto>();
            // Builds the item-type options from the value-object repository, copying only Codigo
            // and Descricao into new TipoItemDto objects.
            tiposItemDto.Adicionar(
                ValueObjectService<TipoItem, TipoItemValueObjectRepository>.ValueObjectRepository.Dados.Select(item => new TipoItemDto()
                {
                    Codigo = item.Codigo,
                    Descricao = item.Descricao
                }).ToListEmptyWhenNull());

            TipoItemDto tipoEstoqueReplicar = DialogoFactory.MostrarDialogoComboBox("Replicar o tipo item para todos os cadastrados não vinculados?", "Tipo do item",
               tiposItemDto.Itens, "Descricao", true);
            if (tipoEstoqueReplicar.IsNotNull())
            {
                Parallel.ForEach(ItensRelacaoProdutoFornecedor.Where(x => x.ProdutoServicoEmpresa.IsNull() || x.ProdutoServicoEmpresa.Is<ProdutoServicoEmpresaDtoNull>()), relacaoProdutoFornecedorViewModelItem =>
                {
                    // Rows are matched by Codigo, because the row's TipoItemDto instances are not
                    // the ones built here.
                    relacaoProdutoFornecedorViewModelItem.TiposItem.Posicionar(x => x.Codigo.Equals(tipoEstoqueReplicar.Codigo));
                });
            }
        }
        #endregion

        private void DefinirOutros()
        {
            // The numbers 1 to 4 are the cases of the switch below; the Key is what the dialog
            // shows.
            var opcoesAReplicar = new Lista<KeyValuePair<string, int>>();
            opcoesAReplicar.Adicionar(new KeyValuePair<string, int>("Tipo", 1));
            opcoesAReplicar.Adicionar(new KeyValuePair<string, int>("Tipo Item", 2));
            opcoesAReplicar.Adicionar(new KeyValuePair<string, int>("Marca", 3));
            opcoesAReplicar.Adicionar(new KeyValuePair<string, int>("Linha", 4));

            var opcao = DialogoFactory.MostrarDialogoComboBox("O que deseja replicar para todos os cadastrados não vinculados?", "Opção",
                opcoesAReplicar.Itens, "Key", true);
            // Same default-pair guard as DefinirTipo.
            if (opcao.IsNotNull() && !string.IsNullOrEmpty(opcao.Key))

            {
                // Each case opens that option's own selection dialog. There is no default case, so
                // any other value does nothing.
                switch (opcao.Value)
                {
                    case 1:
                        DefinirTipo();
                        break;
                    case 2:
                        DefinirTipoItem();
                        break;
                    case 3:
                        DefinirMarca();
                        break;
                    case 4:
                        DefinirLinha();
                        break;

                }
            }
        }

        private void DefinirMarca()
        {
            // MarcaDtoNull goes first so "no brand" can be chosen and copied. Rows then match it
            // by its Id like any other brand.
            var marcas = new Lista<MarcaDto>();
            marcas.Adicionar(new MarcaDtoNull());
            if(_marcas != null)
            {
                // The brands known at this moment, including any added through AdicionarMarca,
                // come after the null entry.
                marcas.AdicionarSemPosicionar(_marcas);
            }              

            MarcaDto marcaReplicar = DialogoFactory.MostrarDialogoComboBox("Replicar a marca para todos os cadastrados não vinculados?", "Marca",
               marcas.Itens, "Descricao", true);
            if (marcaReplicar.IsNotNull())
            {
                Parallel.ForEach(ItensRelacaoProdutoFornecedor.Where(x => x.ProdutoServicoEmpresa.IsNull() || x.ProdutoServicoEmpresa.Is<ProdutoServicoEmpresaDtoNull>()), relacaoProdutoFornecedorViewModelItem =>
                {
                    // Matched by Id, so a row picks its own brand entry with the same Id.
                    relacaoProdutoFornecedorViewModelItem.Marcas.Posicionar(x => x.Id.Equals(marcaReplicar.Id));
                });
            }
        }
        /// <summary>
        /// Passed to every row as a callback. A brand created from one row goes into the shared
        /// _marcas list and into every row's Marcas that has no brand with that Id, so duplicates
        /// are skipped.
        /// </summary>
        private void AdicionarMarca(MarcaDto marca)
        {
            _marcas.Add(marca);
            foreach (RelacaoProdutoFornecedorViewModelItem relacaoProdutoFornecedorViewModelItem in ItensRelacaoProdutoFornecedor)
            {
                // All returns true for an empty list, so a row with no brands still gets the new
                // one.
                if (relacaoProdutoFornecedorViewModelItem.Marcas.Itens.All(x => !x.Id.Equals(marca.Id)))
                {
                    relacaoProdutoFornecedorViewModelItem.Marcas.AdicionarSemPosicionar(new[] { marca });
                }
            }
        }

        private void DefinirLinha()
        {
            // Same shape as DefinirMarca: a LinhaDtoNull "no line" entry first, then the known
            // lines.
            var linhas = new Lista<LinhaDto>();
            linhas.Adicionar(new LinhaDtoNull());
            if (_linhas != null)
            {
                linhas.AdicionarSemPosicionar(_linhas);
            }

            LinhaDto linhaReplicar = DialogoFactory.MostrarDialogoComboBox("Replicar a linha para todos os cadastrados não vinculados?", "Linha",
               linhas.Itens, "Descricao", true);
            if (linhaReplicar.IsNotNull())
            {
                Parallel.ForEach(ItensRelacaoProdutoFornecedor.Where(x => x.ProdutoServicoEmpresa.IsNull() || x.ProdutoServicoEmpresa.Is<ProdutoServicoEmpresaDtoNull>()), relacaoProdutoFornecedorViewModelItem =>
                {
                    // Rows are matched by Id against their own Linhas entries.
                    relacaoProdutoFornecedorViewModelItem.Linhas.Posicionar(x => x.Id.Equals(linhaReplicar.Id));
                });
            }
        }
        /// <summary>
        /// Callback given to every row. The new line is appended to the shared _linhas list and to
        /// each row's Linhas that has no line with the same Id.
        /// </summary>
        private void AdicionarLinha(LinhaDto linha)
        {
            _linhas.Add(linha);
            foreach (RelacaoProdutoFornecedorViewModelItem relacaoProdutoFornecedorViewModelItem in ItensRelacaoProdutoFornecedor)
            {
                if (relacaoProdutoFornecedorViewModelItem.Linhas.Itens.All(x => !x.Id.Equals(linha.Id)))
                {
                    relacaoProdutoFornecedorViewModelItem.Linhas.AdicionarSemPosicionar(new[] { linha });
                }
            }
        }
        #endregion

        #region Property
        /// <summary>
        /// Stored through GetProperty/SetProperty so the view is told when it changes.
        /// ProjectedAsViewModel and OrdenarItens replace the whole collection instead of reordering
        /// it.
        /// </summary>
        public FastObservableCollection<RelacaoProdutoFornecedorViewModelItem> ItensRelacaoProdutoFornecedor
        {
            get { return GetProperty(() => ItensRelacaoProdutoFornecedor); }
            set { SetProperty(() => ItensRelacaoProdutoFornecedor, value); }
        }

        public PessoaDto Fornecedor { get; set; }

        public string CaminhoArquivoXmlNfe { get; set; }
        #endregion

        #region Methods
        /// <summary>
        /// Builds the rows from Dto, then auto-searches products for unlinked rows. The loader is
        /// hidden in finally, so it also goes away if a row constructor or a search throws.
        /// </summary>
        public override void ProjectedAsViewModel()
        {
            CaminhoArquivoXmlNfe = Dto.Caminho;
            Fornecedor = Dto.Fornecedor;
            var log = new GerarLog();
            try
            {
                log.GravarLog("Chegou no ProjectedAsViewModel");
                // The log lines around this point record progress only.
                LoaderProcessoService.MostrarLoader("Processando...");
                ItensRelacaoProdutoFornecedor = new FastObservableCollection<RelacaoProdutoFornecedorViewModelItem>();
                // Each row gets its source item, the shared lists and DTO collections, and the
                // callbacks SetarOperacaoFiscal, SetarSituacaoTributaria, AdicionarMarca and
                // AdicionarLinha, which act on the whole collection.
                ItensRelacaoProdutoFornecedor.AddItems(Dto.ItensNaoImportadosNfe.Select(itemNaoImportadoNfeDto =>
                           new RelacaoProdutoFornecedorViewModelItem(itemNaoImportadoNfeDto, _pesquisarProdutoServico, SetarOperacaoFiscal,
                           Dto.FatoresConversao, Dto.OperacoesFiscais, _eventPublisher, _navegarAction, SetarSituacaoTributaria, Dto.UnidadesMedida, _marcas, AdicionarMarca, _linhas, AdicionarLinha)).ToList());


                // At most four searches run at the same time.
                ParallelOptions opcoes = new ParallelOptions { MaxDegreeOfParallelism = 4 };



                // Only rows still unlinked after construction are searched. For them the fourth
                // argument always evaluates to false, because the filter already proved the
                // product is null or the null object.
                Parallel.ForEach(ItensRelacaoProdutoFornecedor.Where(x => x.ProdutoServicoEmpresa.IsNull() || x.ProdutoServicoEmpresa.Is<ProdutoServicoEmpresaDtoNull>()), opcoes, relacaoProdutoFornecedorViewModelItem =>
                {
                    // The description sent is ProdutoDescricao, or NomeProdutoFornecedor when
                    // ProdutoDescricao is null or empty.
                    _pesquisarProdutoServico(relacaoProdutoFornecedorViewModelItem.BarrasFornecedor,
                        string.IsNullOrEmpty(relacaoProdutoFornecedorViewModelItem.ProdutoDescricao)
                            ? relacaoProdutoFornecedorViewModelItem.NomeProdutoFornecedor
                            : relacaoProdutoFornecedorViewModelItem.ProdutoDescricao,
                        relacaoProdutoFornecedorViewModelItem.IsProduto,
                        relacaoProdutoFornecedorViewModelItem.ProdutoServicoEmpresa.IsNotNull() &&
                        relacaoProdutoFornecedorViewModelItem.ProdutoServicoEmpresa.IsNot<ProdutoServicoEmpresaDtoNull>(),
                        produtoServicoEmpresaDto =>
                        {

                            // Runs when the search returns a product. It links the row and then
                            // adds the stock type whose DTO class the product's stock matches,
                            // using one check per class.
                            relacaoProdutoFornecedorViewModelItem.ProdutoServicoEmpresa = produtoServicoEmpresaDto;
                            if (produtoServicoEmpresaDto.ProdutoEmpresa.Estoque.IsExactlyObject<EstoqueGradeDto>())
                            {
                                relacaoProdutoFornecedorViewModelItem.TiposEstoque.Adicionar(new Grade<GradePrincipalCadastroViewModel>(new EstoqueGradeDto()));
                            }
                            if (produtoServicoEmpresaDto.ProdutoEmpresa.Estoque.IsExactlyObject<EstoqueSerialDto>())
                            {
                                relacaoProdutoFornecedorViewModelItem.TiposEstoque.Adicionar(new Serial<SeriaisViewModel.SerialCadastroViewModel>(new EstoqueSerialDto()));
                            }
                            if (produtoServicoEmpresaDto.ProdutoEmpresa.Estoque.IsExactlyObject<EstoqueLoteDto>())
                            {
                                relacaoProdutoFornecedorViewModelItem.TiposEstoque.Adicionar(new Lote<LotesViewModel.LoteCadastroViewModel>(new EstoqueLoteDto()));
                            }
                            if (produtoServicoEmpresaDto.ProdutoEmpresa.Estoque.IsExactlyObject<EstoqueDto>())
                            {
                                relacaoProdutoFornecedorViewModelItem.TiposEstoque.Adicionar(new Normal(new EstoqueDto()));
                            }
                            // Once linked, the row's stock type and product/service kind are
                            // locked against edits.
                            relacaoProdutoFornecedorViewModelItem.PodeAlterarTipoEstoque = false;
                            relacaoProdutoFornecedorViewModelItem.PodeAlterarTipoProdutoServico = false;

                        }, false, relacaoProdutoFornecedorViewModelItem.NomeProdutoFornecedor);
                });
                log.GravarLog("Pesquisou produtos para relacionar");

                // Shown after Parallel.ForEach returns, even when no row was searched.
                DialogoFactory.MostrarDialogoConfirma("Produtos que retornaram com apenas uma referência foram relacionados automaticamente.\nCertifique-se de que o relacionamento esteja correto.", false, HorizontalAlignment.Center);
            }
            finally
            {
                // The loader is hidden through ThreadPrincipal.Executar, which hands the call to
                // the UI thread.
                ThreadPrincipal.Executar(LoaderProcessoService.EsconderLoader);
            }
        }

        /// <summary>
        /// Rows that fail Valido are listed one per line as "Codigo - NomeProdutoFornecedor" and
        /// then left out. For example, invalid rows 10 (Cabo) and 22 (Tomada) give "10 - Cabo\n22 -
        /// Tomada\n", and only the valid rows go into Itens.
        /// </summary>
        public RelacaoProdutoFornecedorDto ObterRelacaoProdutoFornecedor()
        {
            // This is a deferred query, so Any and Aggregate each run the Valido filter again.
            IEnumerable<RelacaoProdutoFornecedorViewModelItem> relacaoNaoValidada = ItensRelacaoProdutoFornecedor.Where(x => !x.Valido);
            if (relacaoNaoValidada.Any())
            {
                DialogoFactory.MostrarDialogoConfirma($"Existem informações incompletas na relação. Os seguintes itens não serão gravados:\n{relacaoNaoValidada.Aggregate("", (current, item) => current + $"{item.Codigo} - {item.NomeProdutoFornecedor}\n")}",
                    false, HorizontalAlignment.Center);
            }

            return new RelacaoProdutoFornecedorDto
            {
                Fornecedor = Fornecedor,
                Itens = ItensRelacaoProdutoFornecedor
                    .Where(x => x.Valido)
                    .Select(relacaoProdutoFornecedorViewModelItem =>
                        relacaoProdutoFornecedorViewModelItem
                            .ObterItemRelacaoProdutoFornecedor())
                    .ToList()
            };
        }

        /// <summary>
        /// Retorna etidadeDto de Estoque dos itens
        /// </summary>
        /// <returns>Estoques</returns>
        public IEnumerable<EstoqueDto> ObterRelacaoEstoque()
        {
            // LINQ defers this, so Valido and TipoEstoque are read when the caller enumerates the
            // result, not when the method returns.
            return ItensRelacaoProdutoFornecedor.Where(x => x.Valido && x.TipoEstoque.IsNotNull()).Select(x => x.TipoEstoque.Dto);
        }

        /// <summary>
        /// For each row, the first incoming DTO whose Id equals the Id of the row's current stock
        /// DTO replaces it. Rows with no such DTO keep their stock as it is.
        /// </summary>
        public void AtualizarEstoque(IEnumerable<EstoqueDto> estoqueDtos)
        {
            foreach (RelacaoProdutoFornecedorViewModelItem relacaoProdutoFornecedorViewModelItem in ItensRelacaoProdutoFornecedor)
            {
                // The null-conditional chain lets rows with no stock type, or no stock DTO, reach
                // Equals without dereferencing null.
                EstoqueDto estoque = estoqueDtos.FirstOrDefault(x => x.Id.Equals(relacaoProdutoFornecedorViewModelItem?.TipoEstoque?.Dto?.Id));
                if (estoque.IsNotNull())
                {
                    relacaoProdutoFornecedorViewModelItem.AtualizarTipoEstoque(estoque);
                }
            }
        }

        /// <summary>
        /// Indica se todos os itens foram relacionados
        /// </summary>
        public bool TodosItensRelacionados
        {
            get
            {
                // False until ProjectedAsViewModel builds the collection.
                if (ItensRelacaoProdutoFornecedor.IsNotNull())
                {
                    // True only when every source item produced a valid row, for example 5 valid
                    // rows out of 5 items. Rows built from these items are the only ones in the
                    // collection.
                    return ItensRelacaoProdutoFornecedor.Count(x => x.Valido) == Dto.ItensNaoImportadosNfe.Count();
                }
                return false;
            }
        }

        /// <summary>
        /// Callback from a row: the chosen fiscal operation is copied only to rows whose
        /// OperacaoFiscal is null or the OperacaoFiscalDtoNull object. Rows that already have one
        /// keep it.
        /// </summary>
        private void SetarOperacaoFiscal(OperacaoFiscalDto operacaoFiscal)
        {
            foreach (RelacaoProdutoFornecedorViewModelItem relacaoProdutoFornecedorViewModelItem in ItensRelacaoProdutoFornecedor.Where(x => x.OperacaoFiscal.Is<OperacaoFiscalDtoNull>() || x.OperacaoFiscal.IsNull()))
            {
                // The row's fiscal-operation event is detached for the three assignments below and
                // reattached afterwards.
                relacaoProdutoFornecedorViewModelItem.DesassinarEventoOperacaoFiscal();
                relacaoProdutoFornecedorViewModelItem.OperacaoFiscal = operacaoFiscal;                
                relacaoProdutoFornecedorViewModelItem.OperacaoFiscalCodigo = operacaoFiscal.Cfop.Codigo;
                relacaoProdutoFornecedorViewModelItem.OperacoesFiscais.ItemSelecionado = operacaoFiscal;
                relacaoProdutoFornecedorViewModelItem.AssinarEventoOperacaoFiscal();
            }
        }

        /// <summary>
        /// Callback from a row: rows whose tax situation has a null or empty Descricao get this
        /// one, and rows already filled keep theirs.
        /// </summary>
        private void SetarSituacaoTributaria(SituacaoTributariaDto situacaoTributaria)
        {
            foreach (RelacaoProdutoFornecedorViewModelItem relacaoProdutoFornecedorViewModelItem in ItensRelacaoProdutoFornecedor.Where(x => string.IsNullOrEmpty(x.SituacaoTributaria.Descricao)))
            {
                relacaoProdutoFornecedorViewModelItem.SituacaoTributaria = situacaoTributaria;
            }
        }
        #endregion

        #region Ordenar itens methods
        /// <summary>
        /// Builds a new collection sorted in ascending order by the chosen field and assigns it, so
        /// the view gets a change notification. Rows with equal keys keep their relative order
        /// because OrderBy is stable.
        /// </summary>
        private void OrdenarItens(string campo)
        {
            if (campo == "NomeProdutoFornecedor")
            {
                FastObservableCollection<RelacaoProdutoFornecedorViewModelItem> itensRelacaoProdutoFornecedor = ItensRelacaoProdutoFornecedor;
                ItensRelacaoProdutoFornecedor = new FastObservableCollection<RelacaoProdutoFornecedorViewModelItem>();
                ItensRelacaoProdutoFornecedor.AddItems(itensRelacaoProdutoFornecedor.OrderBy(x => x.NomeProdutoFornecedor).ToListEmptyWhenNull());
            }
            if (campo == "ProdutoDescricao")
            {
                FastObservableCollection<RelacaoProdutoFornecedorViewModelItem> itensRelacaoProdutoFornecedor = ItensRelacaoProdutoFornecedor;
                ItensRelacaoProdutoFornecedor = new FastObservableCollection<RelacaoProdutoFornecedorViewModelItem>();
                ItensRelacaoProdutoFornecedor.AddItems(itensRelacaoProdutoFornecedor.OrderBy(x => x.ProdutoDescricao).ToListEmptyWhenNull());
            }
        }
        #endregion

        #region Commands
        /// <summary>
        /// Each command is created in the parameterized constructor, and all of them share the same
        /// "has items" CanExecute.
        /// </summary>
        public ICommand OrdenarItensDescricaoFornecedorCommand { get; set; }
        public ICommand OrdenarItensDescricaoCommand { get; set; }
        public ICommand PesquisarCodigoCommand { get; set; }
        public ICommand PesquisarBarrasCommand { get; set; }
        public ICommand PesquisarNomeProdutoFornecedorCommand { get; set; }
        public ICommand PesquisarProdutoDescricaoCommand { get; set; }
        public ICommand DefinirTipoEstoqueCommand { get; set; }
        public ICommand DefinirTipoCommand { get; set; }
        public ICommand DefinirTipoItemCommand { get; set; }
        public ICommand DefinirMarcaCommand { get; set; }
        public ICommand DefinirOutrosCommand { get; set; }
        #endregion
    }
}
