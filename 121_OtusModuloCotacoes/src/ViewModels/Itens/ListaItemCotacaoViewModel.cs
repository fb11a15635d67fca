/*
 * Manages the item list of a quotation: it rebuilds a ListaItemCotacaoNaFichaViewModel from the
 * wrapped CotacaoDto, adds new items from the entry fields, and writes the items back through
 * AtualizarDto. Picking a product fills the entry fields and links the new item to it. If the
 * product's stock is an EstoqueGradeDto, a TipoEstoque view model is created and passed to
 * _abrirGrade so per-cell quantities can be entered. Linking an existing free item to a product
 * uses a separate stock view model, _tipoEstoqueVinculo, and completes asynchronously when its
 * quantity callback fires. The link state lives in the private product fields, and editing the
 * description away from the product's own description breaks the link.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Windows;
using static System.Windows.HorizontalAlignment;
using System.Windows.Input;
using DevExpress.Mvvm;
using MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos;
using MelriRa.Application.Main.Dto.Compras.Cotacoes;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Commands;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using Otus.Infraestrutura.ViewModels;
using Otus.Infraestrutura.ViewModels.Estoques.Grades;
using Otus.Infraestrutura.ViewModels.Estoques.Lotes;
using Otus.Infraestrutura.ViewModels.Estoques.Seriais;
using Otus.Infraestrutura.ViewModels.Estoques.TiposEstoque;

namespace Otus.Modulo.Cotacoes.ViewModels.Itens
{
    public class ListaItemCotacaoViewModel : ViewModelDtoBase<CotacaoDto>
    {
        #region Fields

        /// <summary>
        /// Called with the selected item's Id, the chosen product and its grade quantities (an
        /// empty list for non-grade stock); when null, PodeVincularProduto stays false.
        /// </summary>
        private readonly Action<string, ProdutoServicoEmpresaDto, IEnumerable<GradeItemCotacaoDto>> _vincularProduto;
        /// <summary>
        /// Holds the temporary stock view model used only while linking an existing item, kept
        /// apart from TipoEstoque, which serves the new-item entry; it is disposed once the link
        /// completes and in Dispose.
        /// </summary>
        private TipoEstoqueBaseViewModel _tipoEstoqueVinculo;
        /// <summary>
        /// Receives a stock command parameter so the grid editor can be shown; when null, the stock
        /// view models are still created but nothing is opened.
        /// </summary>
        private readonly Action<ISelecaoCommandParameter> _abrirGrade;

        /// <summary>
        /// Snapshot of the selected product's own grade stock, used by RestaurarCelulasZeradas to
        /// put back cells that the edited stock no longer contains.
        /// </summary>
        private EstoqueGradeDto _estoqueGradeProduto;
        /// <summary>
        /// A non-empty value means the entry fields are linked to a product (see
        /// ItemVinculadoAoCadastro); LimparVinculoProduto resets it to empty.
        /// </summary>
        private string _produtoReferencia;
        private string _codigoInternoProduto;
        private string _descricaoProduto;
        #endregion


        #region Ctor

        /// <summary>
        /// Leaves AdicionarItemCommand and Itens unset, because ProjectedAsViewModel is not called
        /// here.
        /// </summary>
        public ListaItemCotacaoViewModel()
        {

        }

        public ListaItemCotacaoViewModel(CotacaoDto dto) : this(dto, null)
        {

        }

        public ListaItemCotacaoViewModel(CotacaoDto dto, Action<string, ProdutoServicoEmpresaDto, IEnumerable<GradeItemCotacaoDto>> vincularProduto)
            : this(dto, vincularProduto, null)
        {

        }

        public ListaItemCotacaoViewModel(CotacaoDto dto, Action<string, ProdutoServicoEmpresaDto, IEnumerable<GradeItemCotacaoDto>> vincularProduto, Action<ISelecaoCommandParameter> abrirGrade) : base(dto)
        {
            _abrirGrade = abrirGrade;
            // CanExecute is PodeAlterar, so items can be added only while PodeAlterarItens holds.
            AdicionarItemCommand = new DelegateCommand(AdicionarItem, PodeAlterar);
            _vincularProduto = vincularProduto;

            // Builds Itens and resets the entry fields only after both callbacks and the command
            // are assigned.
            ProjectedAsViewModel();
        }
        #endregion

        #region Properties

        public ListaItemCotacaoNaFichaViewModel Itens
        {
            get { return GetProperty(() => Itens); }
            set { SetProperty(() => Itens, value); }
        }

        public ICommand AdicionarItemCommand { get; private set; }

        public TipoEstoqueBaseViewModel TipoEstoque
        {
            get { return GetProperty(() => TipoEstoque); }
            set { SetProperty(() => TipoEstoque, value); }
        }

        /// <summary>
        /// True only between CriarTipoEstoqueGrade finding grade stock and the next
        /// LimparTipoEstoque.
        /// </summary>
        public bool PossuiGrade => TipoEstoque != null;

        /// <summary>
        /// A new parameter is built on each read; the list view's selection goes to
        /// VincularProdutoSelecionado, and an entry whose ProdutoEmpresa is ProdutoEmpresaDtoNull
        /// is rejected with a centered message.
        /// </summary>
        public ISelecaoCommandParameter VincularProdutoCommandParameter => new SelecaoValidacaoCommandParameter<ProdutoServicoEmpresaDto>(
            "ProdutoServicoListaView", VincularProdutoSelecionado,
            new ValidateParameter<ProdutoServicoEmpresaDto>(x => x.ProdutoEmpresa.IsNot<ProdutoEmpresaDtoNull>(),
            "Selecione um cadastro do tipo 'Produto'.", Center));

        /// <summary>
        /// Re-evaluated whenever the list selection changes, through the handler attached in
        /// ProjectedAsViewModel; rows that are already linked (not IsItemLivre) cannot be linked
        /// again.
        /// </summary>
        public bool PodeVincularProduto => _vincularProduto != null && Dto.EmAndamento && ItemSelecionado != null && ItemSelecionado.Item.IsItemLivre;

        /// <summary>
        /// Same validation as VincularProdutoCommandParameter, but the selection feeds
        /// SelecionouProduto, which fills the entry fields for a new item.
        /// </summary>
        public ISelecaoCommandParameter ProdutoCommandParameter => new SelecaoValidacaoCommandParameter<ProdutoServicoEmpresaDto>(
            "ProdutoServicoListaView", SelecionouProduto,
            new ValidateParameter<ProdutoServicoEmpresaDto>(x => x.ProdutoEmpresa.IsNot<ProdutoEmpresaDtoNull>(),
            "Selecione um cadastro do tipo 'Produto'.", Center));

        public string NovaDescricao
        {
            get { return GetProperty(() => NovaDescricao); }
            set
            {
                SetProperty(() => NovaDescricao, value);
                // Runs after the value is stored. For example, linking to "Parafuso" and then
                // typing "Parafuso M8" drops the link, while typing "parafuso" keeps it.
                DesvincularQuandoDescricaoAlterada(value);
            }
        }

        public decimal NovaQuantidade
        {
            get { return GetProperty(() => NovaQuantidade); }
            set { SetProperty(() => NovaQuantidade, value); }
        }

        public string NovaMarca
        {
            get { return GetProperty(() => NovaMarca); }
            set { SetProperty(() => NovaMarca, value); }
        }

        public string NovaUnidadeMedida
        {
            get { return GetProperty(() => NovaUnidadeMedida); }
            set { SetProperty(() => NovaUnidadeMedida, value); }
        }

        public string NovoCodigoBarras
        {
            get { return GetProperty(() => NovoCodigoBarras); }
            set { SetProperty(() => NovoCodigoBarras, value); }
        }

        public bool FocoNaDescricao
        {
            get { return GetProperty(() => FocoNaDescricao); }
            set { SetProperty(() => FocoNaDescricao, value); }
        }

        public bool ItemVinculadoAoCadastro => !string.IsNullOrEmpty(_produtoReferencia);

        /// <summary>
        /// Linked with code "123" gives "Vinculado ao produto 123 do cadastro."; a blank code gives
        /// the generic sentence; unlinked gives an empty string.
        /// </summary>
        public string DescricaoVinculo => ItemVinculadoAoCadastro
            ? (!string.IsNullOrWhiteSpace(_codigoInternoProduto) ? "Vinculado ao produto " + _codigoInternoProduto + " do cadastro."
                : "Vinculado a um produto do cadastro.")
            : string.Empty;

        /// <summary>
        /// A null Situacao, or any code other than 1, disables editing even while EmAndamento is
        /// true.
        /// </summary>
        public bool PodeAlterarItens => Dto.EmAndamento && Dto.Situacao != null && Dto.Situacao.Codigo == 1;

        /// <summary>
        /// Null when Itens has not been built or no row is selected.
        /// </summary>
        private ItemCotacaoViewModel ItemSelecionado => Itens != null && Itens.ListaPesquisa.PossuiItemSelecionado ? Itens.ListaPesquisa.ItemSelecionado : null;

        /// <summary>
        /// Reports Itens.Numero, or 0 before Itens exists; it is raised manually after additions
        /// and removals.
        /// </summary>
        public int Quantidade => Itens != null ? Itens.Numero : 0;
        #endregion

        #region Methods

        /// <summary>
        /// Each call replaces Itens with a new list built from Dto.Itens, a null Dto.Itens giving
        /// an empty list, and attaches fresh handlers to that list.
        /// </summary>
        public override void ProjectedAsViewModel()
        {
            Itens = new ListaItemCotacaoNaFichaViewModel(Dto.Itens.ToListEmptyWhenNull());
            Itens.RemoveuEvent += (s, e) => RaisePropertyChanged(() => Quantidade);
            Itens.ListaPesquisa.AlterouItemSelecionadoEvent += (s, e) => RaisePropertyChanged(() => PodeVincularProduto);
            LimparCamposDeInclusao();
        }

        private void VincularProdutoSelecionado(ProdutoServicoEmpresaDto produtoDto)
        {
            // A cancelled selection or a missing selected row leaves everything unchanged.
            if (produtoDto.IsNull() || ItemSelecionado == null)
            {
                return;
            }

            // The Id is captured now, so the later grid callback links this item even if the
            // selection changes meanwhile.
            string itemReferencia = ItemSelecionado.Item.Id;
            ProdutoEmpresaDto produtoEmpresa = produtoDto.ProdutoEmpresa;

            // Without grade stock, the link happens at once with an empty grade list.
            if (produtoEmpresa == null || produtoEmpresa.Estoque.IsNot<EstoqueGradeDto>())
            {
                _vincularProduto?.Invoke(itemReferencia, produtoDto, new List<GradeItemCotacaoDto>());
                return;
            }

            // Discards any pending linking stock view model so that only one link waits for its
            // grid at a time.
            LimparTipoEstoqueVinculo();
            _tipoEstoqueVinculo = new TipoEstoqueEntradaViewModel(null, produtoEmpresa.Estoque).ObterTipoEstoque().ViewModelBase;
            _tipoEstoqueVinculo.ProjectedAsViewModel();

            // The grid editor's quantity callback completes the link with the captured item Id and
            // product.
            _tipoEstoqueVinculo.ActionSetarQuantidade(() => ConcluirVinculoComGrade(itemReferencia, produtoDto));
            _abrirGrade?.Invoke(_tipoEstoqueVinculo.EstoqueCommandParameter);
        }

        private void ConcluirVinculoComGrade(string itemReferencia, ProdutoServicoEmpresaDto produtoDto)
        {
            // The stock view model is disposed before the check, so an empty grid aborts the link
            // and the user must select the product again.
            List<GradeItemCotacaoDto> grades = ObterGrades(_tipoEstoqueVinculo?.Dto as EstoqueGradeDto);
            LimparTipoEstoqueVinculo();

            if (!grades.Any())
            {
                DialogoFactory.MostrarDialogoConfirma("Informe a quantidade de ao menos uma grade do produto para vincular.", false, Center);
                return;
            }

            _vincularProduto?.Invoke(itemReferencia, produtoDto, grades);
        }

        private void LimparTipoEstoqueVinculo()
        {
            _tipoEstoqueVinculo?.Dispose();
            _tipoEstoqueVinculo = null;
        }

        /// <summary>
        /// Missing parts of the product (service, marca, unidade) become empty strings rather than
        /// nulls.
        /// </summary>
        private void SelecionouProduto(ProdutoServicoEmpresaDto produtoDto)
        {
            if (produtoDto.IsNull())
            {
                return;
            }

            var produtoServico = produtoDto.ProdutoServico;
            ProdutoDto produto = produtoServico?.Produto;

            // The private link fields are set before NovaDescricao, so the description setter
            // finds a matching _descricaoProduto and keeps the link.
            _produtoReferencia = produtoDto.Id;
            _codigoInternoProduto = produtoServico == null ? string.Empty : produtoServico.CodigoInterno;
            _descricaoProduto = produtoServico == null ? string.Empty : produtoServico.Descricao;

            NovaDescricao = _descricaoProduto;
            NovaMarca = produto == null || produto.Marca == null ? string.Empty : produto.Marca.Descricao;
            NovaUnidadeMedida = produtoServico == null || produtoServico.UnidadeMedida == null ? string.Empty : produtoServico.UnidadeMedida.Sigla;
            NovoCodigoBarras = produto == null ? string.Empty : produto.CodigoBarras;

            // Replaces any previous grade and opens the grid when the product has grade stock.
            CriarTipoEstoqueGrade(produtoDto);

            // For non-grade products, a zero or negative quantity becomes 1; for grade products
            // the quantity comes from AtualizarQuantidadePelaGrade.
            if (!PossuiGrade && NovaQuantidade <= 0)
            {
                NovaQuantidade = 1;
            }

            NotificarVinculo();
        }

        private void DesvincularQuandoDescricaoAlterada(string descricao)
        {
            if (!ItemVinculadoAoCadastro)
            {
                return;
            }

            if (string.Equals(descricao, _descricaoProduto, StringComparison.CurrentCultureIgnoreCase))
            {
                return;
            }

            LimparVinculoProduto();
        }

        /// <summary>
        /// Breaking the link also disposes the grade stock, since its cells belong to the
        /// previously chosen product.
        /// </summary>
        private void LimparVinculoProduto()
        {
            _produtoReferencia = string.Empty;
            _codigoInternoProduto = string.Empty;
            _descricaoProduto = string.Empty;

            LimparTipoEstoque();
            NotificarVinculo();
        }

        private void NotificarVinculo()
        {
            RaisePropertyChanged(() => ItemVinculadoAoCadastro);
            RaisePropertyChanged(() => DescricaoVinculo);
        }

        private void AdicionarItem()
        {
            // A blank description is ignored silently, with no message.
            if (string.IsNullOrWhiteSpace(NovaDescricao))
            {
                return;
            }

            // A grade product needs at least one cell with quantity above zero.
            if (PossuiGrade && !ObterGradesNovoItem().Any())
            {
                DialogoFactory.MostrarDialogoConfirma("Informe a quantidade de ao menos uma grade do produto.", false, Center);
                return;
            }

            bool vinculadoAoCadastro = ItemVinculadoAoCadastro;

            // Duplicates are detected only for linked products by ProdutoServicoEmpresaReferencia;
            // free-text items may repeat.
            if (vinculadoAoCadastro && Itens.Itens.Any(x => x.ProdutoServicoEmpresaReferencia == _produtoReferencia))
            {
                DialogoFactory.MostrarDialogoConfirma("O produto " + NovaDescricao + " já está nesta cotação.", false, Center);
                return;
            }

            // Quantity is forced to at least 1 (0 or -2 becomes 1), and Grades is recomputed from
            // the current TipoEstoque.
            var item = new ItemCotacaoDto
            {
                ProdutoServicoEmpresaReferencia = vinculadoAoCadastro ? _produtoReferencia : string.Empty,
                CodigoInterno = vinculadoAoCadastro ? _codigoInternoProduto : string.Empty,
                Descricao = NovaDescricao,
                Quantidade = NovaQuantidade <= 0 ? 1 : NovaQuantidade,
                Marca = NovaMarca,
                UnidadeMedida = NovaUnidadeMedida,
                CodigoBarras = NovoCodigoBarras,
                IsItemLivre = !vinculadoAoCadastro,
                Grades = ObterGradesNovoItem()
            };

            Itens.Adicionar(item);

            // Also clears the link and disposes TipoEstoque, ready for the next item.
            LimparCamposDeInclusao();
            RaisePropertyChanged(() => Quantidade);
            // Toggles the value instead of setting true, so it changes on every addition and
            // bindings see a new value after the 100 passed to DormirAsync.
            DormirAsync(100, x => FocoNaDescricao = !FocoNaDescricao);
        }

        private void CriarTipoEstoqueGrade(ProdutoServicoEmpresaDto produtoDto)
        {
            LimparTipoEstoque();

            ProdutoEmpresaDto produtoEmpresa = produtoDto == null ? null : produtoDto.ProdutoEmpresa;

            if (produtoEmpresa == null || produtoEmpresa.Estoque.IsNot<EstoqueGradeDto>())
            {
                return;
            }

            // Keeps the original stock, since the grid edits the copy held by TipoEstoque.Dto.
            _estoqueGradeProduto = produtoEmpresa.Estoque as EstoqueGradeDto;

            TipoEstoque = new TipoEstoqueEntradaViewModel(null, produtoEmpresa.Estoque).ObterTipoEstoque().ViewModelBase;
            TipoEstoque.ProjectedAsViewModel();
            // AtualizarQuantidadePelaGrade runs whenever the grid reports a quantity.
            TipoEstoque.ActionSetarQuantidade(AtualizarQuantidadePelaGrade);
            RaisePropertyChanged(() => PossuiGrade);
            _abrirGrade?.Invoke(TipoEstoque.EstoqueCommandParameter);
        }
        /// <summary>
        /// Copies the grid total into NovaQuantidade, then re-adds cells the edit dropped.
        /// </summary>
        private void AtualizarQuantidadePelaGrade()
        {
            if (TipoEstoque == null)
            {
                return;
            }

            NovaQuantidade = TipoEstoque.Quantidade;
            RestaurarCelulasZeradas();
        }

        private void LimparTipoEstoque()
        {
            TipoEstoque?.Dispose();
            TipoEstoque = null;
            _estoqueGradeProduto = null;
            RaisePropertyChanged(() => PossuiGrade);
        }

        public override void Dispose()
        {
            LimparTipoEstoque();
            LimparTipoEstoqueVinculo();
            base.Dispose();
        }

        /// <summary>
        /// Example: if the original stock has cells with stock Ids A, B and C and the edited stock
        /// holds only A at 5, then B and C are appended with quantity 0, so the grid still shows
        /// every cell.
        /// </summary>
        private void RestaurarCelulasZeradas()
        {
            EstoqueGradeDto estoqueEditado = TipoEstoque == null ? null : TipoEstoque.Dto as EstoqueGradeDto;

            if (estoqueEditado == null || _estoqueGradeProduto == null)
            {
                return;
            }

            List<GradeDto> informadas = estoqueEditado.Grades.ToListEmptyWhenNull();

            // Cells are matched by Estoque.Id; original cells without Estoque are skipped, and
            // edited cells without Estoque never count as a match.
            var zeradas = _estoqueGradeProduto.Grades.ToListEmptyWhenNull()
                .Where(celula => celula.Estoque != null && informadas.All(x => x.Estoque == null || x.Estoque.Id != celula.Estoque.Id))
                .Select(celula => new GradeDto
                {
                    CodigoBarras = celula.CodigoBarras,
                    Linha = celula.Linha,
                    Coluna = celula.Coluna,
                    Estoque = new EstoqueDto { Id = celula.Estoque.Id, Quantidade = 0 }
                })
                .ToList();

            if (!zeradas.Any())
            {
                return;
            }

            // The list is replaced only when something was missing.
            estoqueEditado.Grades = informadas.Concat(zeradas).ToList();
        }

        private List<GradeItemCotacaoDto> ObterGradesNovoItem()
        {
            return ObterGrades(TipoEstoque == null ? null : TipoEstoque.Dto as EstoqueGradeDto);
        }

        /// <summary>
        /// Example: cells A=3, B=0 and one with null Estoque yield a single entry for A with
        /// Quantidade 3; a null Linha or Coluna becomes an empty string.
        /// </summary>
        private static List<GradeItemCotacaoDto> ObterGrades(EstoqueGradeDto estoque)
        {
            if (estoque == null)
            {
                return new List<GradeItemCotacaoDto>();
            }

            return estoque.Grades.ToListEmptyWhenNull()
                .Where(x => x.Estoque != null && x.Estoque.Quantidade > 0)
                .Select(x => new GradeItemCotacaoDto
                {
                    EstoqueReferencia = x.Estoque.Id,
                    Linha = x.Linha == null ? string.Empty : x.Linha.Descricao,
                    Coluna = x.Coluna == null ? string.Empty : x.Coluna.Descricao,
                    CodigoBarras = x.CodigoBarras,
                    Quantidade = x.Estoque.Quantidade
                })
                .ToList();
        }

        /// <summary>
        /// Only a CotacaoDto receives the items; any other DTO type is left untouched.
        /// </summary>
        public override void AtualizarDto<T>(ref T dto)
        {
            var cotacao = dto as CotacaoDto;

            if (cotacao == null)
            {
                return;
            }

            cotacao.Itens = ObterItens();
        }

        /// <summary>
        /// Returns a new list, so later changes to Itens do not alter an already returned result.
        /// </summary>
        public IEnumerable<ItemCotacaoDto> ObterItens()
        {
            return Itens.Itens.ToList();
        }

        /// <summary>
        /// Resets all entry fields, with a default quantity of 1; also clears the link and any
        /// grade stock.
        /// </summary>
        private void LimparCamposDeInclusao()
        {
            LimparVinculoProduto();
            NovaDescricao = string.Empty;
            NovaMarca = string.Empty;
            NovaUnidadeMedida = string.Empty;
            NovoCodigoBarras = string.Empty;
            NovaQuantidade = 1;
        }

        /// <summary>
        /// Method group used as the CanExecute of AdicionarItemCommand.
        /// </summary>
        private bool PodeAlterar()
        {
            return PodeAlterarItens;
        }

        #endregion
    }
}
