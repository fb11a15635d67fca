/*
 * Edit-form state for one supplier's product relation: it holds the supplier plus a draft item
 * (product, supplier code, fiscal operation, conversion factor, supplier unit) filled through
 * lookup views, and AdicionarCommand hands the finished draft to a delegate supplied by the
 * creator instead of keeping a list itself. ProjectedAsViewModel loads the supplier from the DTO
 * and passes any existing items to a second delegate. After each add, and on projection, the draft
 * fields are reset to null-object DTOs and empty strings, which PodeAdicionarItem reads as "not
 * filled".
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using DevExpress.Mvvm;
using Otus.Infraestrutura.ViewModels;
using MelriRa.Application.Main.Dto.Cadastros.FatoresConversao;
using MelriRa.Application.Main.Dto.Cadastros.Pessoas;
using MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos;
using MelriRa.Application.Main.Dto.Cadastros.RelacoesProdutoFornecedor;
using MelriRa.Application.Main.Dto.Cadastros.TributacoesEstadual;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Commands;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;

namespace Otus.Modulo.RelacoesProdutoFornecedor.ViewModels
{
    public class RelacaoProdutoFornecedorViewModel : ViewModelDtoBase<RelacaoProdutoFornecedorDto>, IViewModelPrincipal, IViewModelTitulo
    {
        private readonly Action<List<ItemRelacaoProdutoFornecedorDto>> _criarAbaItens;
        private readonly Action<ItemRelacaoProdutoFornecedorDto> _adicionarItem;

        public RelacaoProdutoFornecedorViewModel()
        { }

        public RelacaoProdutoFornecedorViewModel(RelacaoProdutoFornecedorDto dto) : base(dto)
        { }

        /// <summary>
        /// Only this constructor stores the two delegates and creates AdicionarCommand; with the
        /// other constructors the command stays null and the items callback is skipped by the
        /// null-conditional call in ProjectedAsViewModel.
        /// </summary>
        public RelacaoProdutoFornecedorViewModel(RelacaoProdutoFornecedorDto dto, Action<List<ItemRelacaoProdutoFornecedorDto>> criarAbaItens, Action<ItemRelacaoProdutoFornecedorDto> adicionarItem) : base(dto)
        {
            _criarAbaItens = criarAbaItens;
            _adicionarItem = adicionarItem;
            AdicionarCommand = new DelegateCommand(AdicionarItem, PodeAdicionarItem);
        }

        /// <summary>
        /// Each read builds a new parameter naming the lookup view; its callback assigns the chosen
        /// DTO to ProdutoServicoEmpresa, whose setter also refreshes ProdutoServicoDescricao.
        /// </summary>
        public SelecaoCommandParameter<ProdutoServicoEmpresaDto> ProdutoCommandParameter
        {
            get
            {
                return new SelecaoCommandParameter<ProdutoServicoEmpresaDto>("ProdutoServicoListaView", (produtoServicoEmpresa) =>
                {
                    ProdutoServicoEmpresa = produtoServicoEmpresa;
                }, true);
            }
        }

        public SelecaoCommandParameter<OperacaoFiscalDto> OperacaoFiscalCommandParameter
        {
            get
            {
                return new SelecaoCommandParameter<OperacaoFiscalDto>("OperacaoFiscalListaView", (operacaoFiscal) =>
                {
                    OperacaoFiscal = operacaoFiscal;
                }, true);
            }
        }

        public SelecaoCommandParameter<FatorConversaoDto> FatorConversaoCommandParameter
        {
            get
            {
                return new SelecaoCommandParameter<FatorConversaoDto>("FatorConversaoListaView", (fatorConversao) =>
                {
                    FatorConversao = fatorConversao;
                }, true);
            }
        }

        public virtual PessoaDto Fornecedor
        {
            get { return GetProperty(() => Fornecedor); }
            set { SetProperty(() => Fornecedor, value); }
        }

        public string CodigoFornecedor
        {
            get { return GetProperty(() => CodigoFornecedor); }
            set { SetProperty(() => CodigoFornecedor, value); }
        }

        public string UnidadeMedidaFornecedor
        {
            get { return GetProperty(() => UnidadeMedidaFornecedor); }
            set { SetProperty(() => UnidadeMedidaFornecedor , value); }
        }

        public string ProdutoServicoDescricao
        {
            get
            {
                // Yields null both for a real null and for the ProdutoServicoEmpresaDtoNull
                // placeholder that LimparPropriedades sets, so the bound text is empty after a
                // reset.
                return HelperObject.IsNull(ProdutoServicoEmpresa) || HelperObject.Is<ProdutoServicoEmpresaDtoNull>(ProdutoServicoEmpresa) ? null : ProdutoServicoEmpresa.ProdutoServico.Descricao;
            }
        }

        public virtual ProdutoServicoEmpresaDto ProdutoServicoEmpresa
        {
            get { return GetProperty(() => ProdutoServicoEmpresa); }
            // The callback raises a change for the derived description, so bound text follows the
            // selection; OperacaoFiscal and FatorConversao use the same pattern below.
            set { SetProperty(() => ProdutoServicoEmpresa, value, () => RaisePropertyChanged(() => ProdutoServicoDescricao)); }
        }

        public virtual string OperacaoFiscalCodigoDescricao
        {
            get
            {
                return HelperObject.IsNull(OperacaoFiscal) || HelperObject.Is<OperacaoFiscalDtoNull>(OperacaoFiscal) ? null : $"{OperacaoFiscal.ToText}";
            }
        }

        public virtual OperacaoFiscalDto OperacaoFiscal
        {
            get { return GetProperty(() => OperacaoFiscal); }
            set { SetProperty(() => OperacaoFiscal, value, () => RaisePropertyChanged(() => OperacaoFiscalCodigoDescricao)); }
        }

        public string FatorConversaoDescricao
        {
            get
            {
                return HelperObject.IsNull(FatorConversao) || HelperObject.Is<FatorConversaoDtoNull>(FatorConversao) ? null : FatorConversao.Descricao;
            }
        }

        public virtual FatorConversaoDto FatorConversao
        {
            get { return GetProperty(() => FatorConversao); }
            set { SetProperty(() => FatorConversao, value, () => RaisePropertyChanged(() => FatorConversaoDescricao)); }
        }

        public ICommand AdicionarCommand { get; set; }

        private void AdicionarItem()
        {
            // Null operation or factor is replaced by a null-object DTO so the item never carries
            // a plain null there; the product is copied as is.
            var item = new ItemRelacaoProdutoFornecedorDto
            {
                CodigoFornecedor = CodigoFornecedor,
                ProdutoServicoEmpresa = ProdutoServicoEmpresa,
                OperacaoFiscal = OperacaoFiscal ?? new OperacaoFiscalDtoNull(),
                FatorConversao = FatorConversao ?? new FatorConversaoDtoNull(),
                UnidadeMedidaFornecedor = UnidadeMedidaFornecedor
            };

            // Invoked with no null check, which holds because the command that reaches this method
            // exists only when the delegate-taking constructor ran.
            _adicionarItem(item);

            // Clearing afterwards leaves the product and operation as null objects and the strings
            // empty, so PodeAdicionarItem returns false until the user fills the draft again.
            LimparPropriedades();
        }

        private void LimparPropriedades()
        {
            ProdutoServicoEmpresa = new ProdutoServicoEmpresaDtoNull();
            CodigoFornecedor= string.Empty;
            OperacaoFiscal= new OperacaoFiscalDtoNull();
            FatorConversao= new FatorConversaoDtoNull();
            UnidadeMedidaFornecedor= string.Empty;
        }

        /// <summary>
        /// Supplier, product, supplier code, fiscal operation and unit are required; the conversion
        /// factor is not checked. Example: with everything selected but CodigoFornecedor "", the
        /// result is false.
        /// </summary>
        private bool PodeAdicionarItem()
        {
            return !HelperObject.Is<PessoaDtoNull>(Fornecedor) && !HelperObject.Is<ProdutoServicoEmpresaDtoNull>(ProdutoServicoEmpresa) && !string.IsNullOrEmpty(CodigoFornecedor) && !HelperObject.Is<OperacaoFiscalDtoNull>(OperacaoFiscal) && !string.IsNullOrEmpty(UnidadeMedidaFornecedor);
        }

        public IFormulario CriarFormulario()
        {
            return new RelacaoProdutoFornecedorFormulario(Dto);
        }

        public override void ProjectedAsViewModel()
        {
            // The supplier is set first, then the draft is cleared, then existing items are sent
            // to the items delegate in a new List, so the receiver does not hold the DTO's own
            // collection.
            Fornecedor = Dto.Fornecedor;
            LimparPropriedades();

            if(Dto.Itens.Any())
                _criarAbaItens?.Invoke(new List<ItemRelacaoProdutoFornecedorDto>(Dto.Itens));
        }

        /// <summary>
        /// Only Fornecedor is written back here; items are not copied into the DTO. A dto of
        /// another type returns early and skips the base update.
        /// </summary>
        public override void AtualizarDto<T>(ref T dto)
        {
            var d = dto as RelacaoProdutoFornecedorDto;
            if (HelperObject.IsNull(d))
                return;

            d.Fornecedor = Fornecedor;

            base.AtualizarDto(ref d);
        }

        public string ToTituloLista()
        {
            return "Relações produtos e fornecedor";
        }

        public string ToTituloFicha()
        {
            return "Relação produtos e fornecedor";
        }
    }
}
