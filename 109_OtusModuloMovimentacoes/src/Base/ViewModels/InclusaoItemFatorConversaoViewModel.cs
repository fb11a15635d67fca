/*
 * Extends the item-inclusion screen for stock movements with a conversion factor, a fuel-tank
 * split and import declarations. Picking a product runs CallbackProdutoServico, which decides
 * whether the factor is shown and, on entries, loads the supplier-relation factor text. It also
 * asks for import declarations when a callback is set and, for fuel, opens a tank selection whose
 * result sets the quantity. CriarItemDto copies the chosen factor, tanks, declarations and stock
 * type onto the item built by the base class. InicializarPropriedades puts these back to
 * null-object or empty values before the base reset runs.
 */
namespace Otus.Modulo.Movimentacoes.Base.ViewModels
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Otus.Infraestrutura.Models;
    using Otus.Infraestrutura.ViewModels.Estoques.Grades;
    using Otus.Infraestrutura.ViewModels.Estoques.Lotes.LotesViewModel;
    using Otus.Infraestrutura.ViewModels.Estoques.Seriais.SeriaisViewModel;
    using Otus.Infraestrutura.ViewModels.Estoques.TiposEstoque;
    using MelriRa.Application.Main.Dto.Cadastros.FatoresConversao;
    using MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos;
    using MelriRa.Application.Main.Dto.Cadastros.ReformasTributarias;
    using MelriRa.Application.Main.Dto.Cadastros.RelacoesProdutoFornecedor;
    using MelriRa.Application.Main.Dto.Cadastros.TributacoesEstadual;
    using MelriRa.Application.Main.Dto.Cadastros.TributacoesFederal;
    using MelriRa.Application.Main.Dto.Movimentacoes;
    using MelriRa.Distributed.Wcf.Main.Contracts.EntradasModulo;
    using MelriRa.Infrastructure.Crosscutting.Enum;
    using MelriRa.Infrastructure.Crosscutting.Helper;
    using MelriRa.Infrastructure.Crosscutting.Model.NaturezasOperacao;
    using MelriRa.Infrastructure.Crosscutting.Mvvm;
    using MelriRa.Infrastructure.Crosscutting.Mvvm.Commands;
    using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;

    public class InclusaoItemFatorConversaoViewModel : InclusaoItemViewModel
    {
        /// <summary>
        /// Tanks picked on the fuel purchase screen. The field is empty until that screen's
        /// callback runs, and it is copied onto the item in CriarItemDto.
        /// </summary>
        private IEnumerable<TanqueCombustivelDto> _tanques;
        /// <summary>
        /// Set through SetarDeclararImportacao. It takes a starting list and a continuation that
        /// receives the chosen declarations. While it is null, no declarations are requested.
        /// </summary>
        private Action<IEnumerable<DeclaracaoImportacaoDto>, Action<IEnumerable<DeclaracaoImportacaoDto>>> _declararImportacao;
        private IEnumerable<DeclaracaoImportacaoDto> _declaracoesImportacao;

        public InclusaoItemFatorConversaoViewModel(
            MovimentacaoDto movimentacaoDto,
            Action<string, Action<ProdutoServicoEmpresaDto>> pesquisarProdutoServico,
            Action<ItemDto, TributacaoEstadualDto, TributacaoFederalDto, TributacaoIbsCbsDto> adicionarItem,
            Action<ISelecaoCommandParameter, Action> navegarEstoque,
            Action<OperacaoFiscalDto> alterouOperacaoFiscal,
            Action<TributacaoEstadualDto> alterouTributacaoEstadual,
            Action<TributacaoFederalDto> alterouTributacaoFederal,
            Action<TributacaoIbsCbsDto> alterouTributacaoIbsCbs) :
            base(
                 movimentacaoDto,
                 pesquisarProdutoServico,
                 adicionarItem,
                 navegarEstoque,
                 alterouOperacaoFiscal,
                 alterouTributacaoEstadual,
                 alterouTributacaoFederal,
                 alterouTributacaoIbsCbs)
        {
        }

        /// <summary>
        /// A new parameter is built on every read. The list view writes the selected factor
        /// straight into FatorConversao.
        /// </summary>
        public virtual SelecaoCommandParameter<FatorConversaoDto> FatorConversaoCommandParameter => new SelecaoCommandParameter<FatorConversaoDto>("FatorConversaoListaView", fator => { this.FatorConversao = fator; }, true);

        public SelecaoViewModelCommandParameter<IEnumerable<TanqueCombustivelDto>> CompraCombustivelCommandParameter
        {
            get { return GetProperty(() => this.CompraCombustivelCommandParameter); }
            set { SetProperty(() => this.CompraCombustivelCommandParameter, value); }
        }

        public FatorConversaoDto FatorConversao
        {
            get { return GetProperty(() => this.FatorConversao); }
            set { SetProperty(() => this.FatorConversao, value); }
        }

        public override bool MostrarFatorConversao
        {
            get { return GetProperty(() => this.MostrarFatorConversao); }
            set { SetProperty(() => this.MostrarFatorConversao, value); }
        }

        public override String FatorConversaoRelacaoProdutoFornecedorToText
        {
            get { return GetProperty(() => this.FatorConversaoRelacaoProdutoFornecedorToText); }
            set { SetProperty(() => this.FatorConversaoRelacaoProdutoFornecedorToText, value); }
        }

        /// <summary>
        /// The alert is shown only when the configuration flag is on and the product has real stock
        /// with a nonzero maximum. For example, stock 8 plus quantity 3 gives 11, which is at least
        /// a maximum of 10, so the dialog appears.
        /// </summary>
        protected override void ValidarQuantidade()
        {
            try
            {
                if (!DadosSistema.ConfiguracaoDto.Saida.AlertarQuantidadeMinimaMaximaAtingida.Valor)
                    return;

                if (HelperObject.Is<ProdutoEmpresaDtoNull>(ProdutoServicoEmpresa.ProdutoEmpresa) || ProdutoServicoEmpresa.ProdutoEmpresa.Estoque.QuantidadeMaxima == Decimal.Zero)
                    return;

                if (ProdutoServicoEmpresa.ProdutoEmpresa.Estoque.Quantidade + Quantidade >= ProdutoServicoEmpresa.ProdutoEmpresa.Estoque.QuantidadeMaxima)
                    DialogoFactory.MostrarDialogoConfirma($"Quantidade máxima em estoque atingida. Quantidade máxima: {ProdutoServicoEmpresa.ProdutoEmpresa.Estoque.QuantidadeMaxima}.", false, System.Windows.HorizontalAlignment.Center);
            }
            finally
            {
                this.ValidandoQuantidade = false;
            }
        }

        /// <summary>
        /// Builds on the base item. A missing stock type becomes EstoqueDtoNull, so
        /// EstoqueInformado is never null.
        /// </summary>
        protected override ItemDto CriarItemDto()
        {
            var item = base.CriarItemDto();

            item.EstoqueInformado = HelperObject.IsNotNull(TipoEstoque) ?
                TipoEstoque.Dto :
                new EstoqueDtoNull();

            item.FatorConversao = FatorConversao;
            item.Tanques = _tanques;
            item.DeclaracoesImportacao = _declaracoesImportacao;

            return item;
        }

        /// <summary>
        /// Clears the state this class adds and the supplier-relation text, so nothing carries over
        /// from the previously selected product. The base reset runs afterwards.
        /// </summary>
        protected override void InicializarPropriedades()
        {
            FatorConversao = new FatorConversaoDtoNull();
            MostrarFatorConversao = false;
            FatorConversaoRelacaoProdutoFornecedorToText = String.Empty;
            _tanques = Enumerable.Empty<TanqueCombustivelDto>();
            _declaracoesImportacao = Enumerable.Empty<DeclaracaoImportacaoDto>();

            base.InicializarPropriedades();
        }

        protected override void CallbackProdutoServico(ProdutoServicoEmpresaDto produtoServicoEmpresaDto)
        {
            // Whether the price can be changed follows the system's discount permission.
            this.PodeAlterarPreco = DadosSistema.PermitirDesconto;

            this.Combustivel = produtoServicoEmpresaDto.ProdutoServico.Tipo == TipoProdutoServico.Combustivel;

            // The factor is offered only for products with normal stock that are not fuel.
            this.MostrarFatorConversao = produtoServicoEmpresaDto.ProdutoEmpresa.Estoque.IsNormal && !this.Combustivel;

            // Only entry movements look up the supplier's product relation, by the movement's
            // person id and the product id.
            if (MovimentacaoDto.Tipo == TipoMovimentacao.Entrada)
            {
                var relacao = DadosSistema.GetService()
                    .Canal<IImportacaoXmlModuleService, RelacaoProdutoFornecedorDto>(service => service.ObterRelacaoProdutoFornecedorPorProdutoServicoEmpresaReferencia(MovimentacaoDto.Pessoa.Id, produtoServicoEmpresaDto.Id));

                if (HelperObject.IsNotNull(relacao))
                {
                    var itemRelacao = relacao.Itens.FirstOrDefault(x => x.ProdutoServicoEmpresa.Id.Equals(produtoServicoEmpresaDto.Id));

                    // The text is set only when the matching item's factor is non-null and passes
                    // the IsExactlyObject check. Otherwise the text keeps the value given by
                    // InicializarPropriedades.
                    if (itemRelacao?.FatorConversao != null && HelperObject.IsExactlyObject<FatorConversaoDto>(itemRelacao.FatorConversao))
                        FatorConversaoRelacaoProdutoFornecedorToText = $"Fator da relação produto/fornecedor: {relacao.Itens.FirstOrDefault(x => x.ProdutoServicoEmpresa.Id.Equals(produtoServicoEmpresaDto.Id)).FatorConversao.ToText}";
                }
            }

            // For EntradaPorConta natures with a callback set, the request starts from an empty
            // list. The returned declarations are stored, with null turned into an empty list.
            if (MovimentacaoDto.NaturezaOperacao.TipoBaseNaturezaOperacao == TipoBaseNaturezaOperacao.EntradaPorConta &&
                HelperObject.IsNotNull(_declararImportacao))
                _declararImportacao(new List<DeclaracaoImportacaoDto>(), declaracoes => _declaracoesImportacao = HelperIEnumerable.ToListEmptyWhenNull(declaracoes));

            // Non-fuel products skip the tank selection and finish in the base callback.
            if (HelperObject.IsFalse(this.Combustivel))
            {
                base.CallbackProdutoServico(produtoServicoEmpresaDto);
                return;
            }

            // For fuel, the selection callback stores the chosen tanks and sets Quantidade to
            // their sum. For example, tanks of 300 and 200 give 500. The selection is seeded with
            // the product's own tanks.
            this.CompraCombustivelCommandParameter = new SelecaoViewModelCommandParameter<IEnumerable<TanqueCombustivelDto>>(
                "CompraCombustivelFichaView",
                tanquesCompra =>
                {
                    _tanques = tanquesCompra;
                    Quantidade = _tanques.Sum(x => x.Quantidade);
                },
                "CompraCombustivelViewModel",
                new CompraCombustivelViewModel(produtoServicoEmpresaDto.Tanques),
                true);

            // Opens the tank selection through the injected navigation delegate with no completion
            // action. The base callback then runs.
            NavegarEstoque(this.CompraCombustivelCommandParameter, null);

            base.CallbackProdutoServico(produtoServicoEmpresaDto);
        }

        /// <summary>
        /// Services get a one-hour display value, raised by hand so the view refreshes. Every other
        /// product starts at quantity 1. The method returns true in both cases.
        /// </summary>
        protected override Boolean ValidarQuantidadeCallbackProdutoServico(ProdutoServicoEmpresaDto produtoServicoEmpresaDto)
        {
            if (produtoServicoEmpresaDto.ProdutoServico.Tipo == TipoProdutoServico.Servico)
            {
                QuantidadeEmHorasDisplay = "001:00";
                RaisePropertyChanged(() => QuantidadeEmHorasDisplay);
            }
            else
            {
                Quantidade = 1;
            }

            return true;
        }

        /// <summary>
        /// Derives the stock type from the selected product's stock through the entry stock-type
        /// view model. No first argument is passed.
        /// </summary>
        protected override void CriarTipoEstoque()
            => this.TipoEstoque = new TipoEstoqueEntradaViewModel(null, ProdutoServicoEmpresa.ProdutoEmpresa.Estoque).ObterTipoEstoque().ViewModelBase;

        /// <summary>
        /// Returns the same instance so it can be chained right after construction.
        /// </summary>
        public InclusaoItemFatorConversaoViewModel SetarDeclararImportacao(Action<IEnumerable<DeclaracaoImportacaoDto>, Action<IEnumerable<DeclaracaoImportacaoDto>>> declararImportacao)
        {
            _declararImportacao = declararImportacao;
            return this;
        }
    }
}
