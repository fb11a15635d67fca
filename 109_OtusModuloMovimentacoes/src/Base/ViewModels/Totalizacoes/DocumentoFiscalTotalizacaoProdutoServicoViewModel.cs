using System;
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Application.Main.Dto.Auxiliares.Autorizacoes;
using MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm.POCO;
using Otus.Modulo.Movimentacoes.Base.ViewModels.Abstracts;
using System.Linq;
using System.Windows;
namespace Otus.Modulo.Movimentacoes.Base.ViewModels.Totalizacoes
{
    ///<summary>
    /// Classe <see cref="DocumentoFiscalTotalizacaoProdutoServicoViewModel" />.
    ///</summary>
    public class DocumentoFiscalTotalizacaoProdutoServicoViewModel : DocumentoAuxiliarTotalizacaoProdutoServicoViewModel
    {
        ///<summary>
        /// Construtor classe <see cref="DocumentoFiscalTotalizacaoProdutoServicoViewModel" />.
        ///</summary>
        public DocumentoFiscalTotalizacaoProdutoServicoViewModel(MovimentacaoDto dto, Action obterMovimentacaoCalculada, System.Func<CustosDto> obterCustos, System.Func<AutorizacaoDto> permitirVenderAcimaDoLimiteDeDesconto) : base(dto, obterMovimentacaoCalculada, obterCustos, permitirVenderAcimaDoLimiteDeDesconto)
        {
        }

        ///<summary>
        /// Método responsável por retornar / definir o valor para propriedade <see cref="DocumentoFiscalTotalizacaoProdutoServicoViewModel.TotalPisProdutos"/>.
        ///</summary>
        public decimal TotalPisProdutos
        {
            get { return GetProperty(() => TotalPisProdutos); }
            set { SetProperty(() => TotalPisProdutos, value); }
        }
        ///<summary>
        /// Método responsável por retornar / definir o valor para propriedade <see cref="DocumentoFiscalTotalizacaoProdutoServicoViewModel.TotalCofinsProdutos"/>.
        ///</summary>
        public decimal TotalCofinsProdutos
        {
            get { return GetProperty(() => TotalCofinsProdutos); }
            set { SetProperty(() => TotalCofinsProdutos, value); }
        }
        ///<summary>
        /// Método responsável por retornar / definir o valor para propriedade <see cref="DocumentoFiscalTotalizacaoProdutoServicoViewModel.TotalPisServicos"/>.
        ///</summary>
        public decimal TotalPisServicos
        {
            get { return GetProperty(() => TotalPisServicos); }
            set { SetProperty(() => TotalPisServicos, value); }
        }
        ///<summary>
        /// Método responsável por retornar / definir o valor para propriedade <see cref="DocumentoFiscalTotalizacaoProdutoServicoViewModel.TotalCofinsServicos"/>.
        ///</summary>
        public decimal TotalCofinsServicos
        {
            get { return GetProperty(() => TotalCofinsServicos); }
            set { SetProperty(() => TotalCofinsServicos, value); }
        }
        ///<summary>
        /// Método responsável por retornar / definir o valor para propriedade <see cref="DocumentoFiscalTotalizacaoProdutoServicoViewModel.TotalIi"/>.
        ///</summary>
        public decimal TotalIi
        {
            get { return GetProperty(() => TotalIi); }
            set { SetProperty(() => TotalIi, value); }
        }
        ///<summary>
        /// Método responsável por retornar / definir o valor para propriedade <see cref="DocumentoFiscalTotalizacaoProdutoServicoViewModel.TotalCustoAdicional"/>.
        ///</summary>
        public decimal TotalCustoAdicional
        {
            get { return GetProperty(() => TotalCustoAdicional); }
            set { SetProperty(() => TotalCustoAdicional, value); }
        }
        ///<summary>
        /// Método responsável por totalizar.
        ///</summary>
        public override void Totalizar()
        {
            base.Totalizar();
            // Cancelled items and items whose fiscal operation does not count toward the total are
            // dropped once, before the split below into products and services.
            var itens = Dto.Itens.Where(x => !x.Cancelado && x.OperacaoFiscal.CompoeTotalNota).ToListEmptyWhenNull();
            // An item whose product and service are both set is counted in both the product and
            // the service PIS and COFINS totals.
            TotalPisProdutos = itens.Where(x => x.ProdutoServico.Produto.IsNot<ProdutoDtoNull>()).Sum(x => x.Pis.Valor);
            TotalCofinsProdutos = itens.Where(x => x.ProdutoServico.Produto.IsNot<ProdutoDtoNull>()).Sum(x => x.Cofins.Valor);
            // Import duty is summed for products only.
            TotalIi = itens.Where(x => x.ProdutoServico.Produto.IsNot<ProdutoDtoNull>()).Sum(x => x.ValorImportacao);
            TotalPisServicos = itens.Where(x => x.ProdutoServico.Servico.IsNot<ServicoDtoNull>()).Sum(x => x.Pis.Valor);
            TotalCofinsServicos = itens.Where(x => x.ProdutoServico.Servico.IsNot<ServicoDtoNull>()).Sum(x => x.Cofins.Valor);
        }

        ///<summary>
        /// Método responsável por projetar os dados vindo da <see cref="MovimentacaoDto" /> para ViewModel.
        ///</summary>
        public override void ProjectedAsViewModel()
        {
            // The base runs first and shows the exempted ICMS total, so the line that hides it has
            // to come after.
            base.ProjectedAsViewModel();
            TotalPisProdutos = Dto.TotalPisProdutos;
            TotalCofinsProdutos = Dto.TotalCofinsProdutos;
            TotalIi = Dto.TotalImpostoImportacao;
            TotalPisServicos = Dto.TotalPisServicos;
            TotalCofinsServicos = Dto.TotalCofinsServicos;
            // The additional cost is only loaded from the document and written back, because
            // Totalizar never recomputes it.
            TotalCustoAdicional = Dto.TotalCustoAdicional;
            MostrarTotalIcmsDesonerado = Visibility.Collapsed;
        }

        ///<summary>
        /// Método responsável por atualizar os dados dos totalizadores da movimentação.
        ///</summary>
        ///<typeparam name="T">Qualquer tipo de documento: <see cref="OrcamentoVendaDto" /> / <see cref="PedidoVendaDto" /> / <see cref="VendaDto"/> </typeparam>
        public override void AtualizarDto<T>(ref T dto)
        {
            var model = dto as MovimentacaoDto;
            // A document that is not a MovimentacaoDto is left untouched, and no totals are
            // written back.
            if (model.IsNull())
            {
                return;
            }

            model.TotalPisProdutos = TotalPisProdutos;
            model.TotalCofinsProdutos = TotalCofinsProdutos;
            model.TotalImpostoImportacao = TotalIi;
            model.TotalPisServicos = TotalPisServicos;
            model.TotalCofinsServicos = TotalCofinsServicos;
            model.TotalCustoAdicional = TotalCustoAdicional;
            // The fiscal totals are written first, then the base adds the service and product
            // totals to the same model.
            base.AtualizarDto(ref model);
        }
    }
}
