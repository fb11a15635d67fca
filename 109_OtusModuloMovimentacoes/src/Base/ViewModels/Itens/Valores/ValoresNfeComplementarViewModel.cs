/*
 * Values view model for complementary NF-e items. ValoresFactory creates it for both Entrada and
 * NfeAjuste movements when FinalidadeEmissaoNfe.Codigo is 2. Because it derives from
 * ValoresViewModel directly, it decides entrada or saída behaviour itself from the movement. It
 * also drops quantity validation and always allows price changes.
 */
using Otus.Infraestrutura.ViewModels.Estoques.Grades;
using Otus.Infraestrutura.ViewModels.Estoques.Lotes.LotesViewModel;
using Otus.Infraestrutura.ViewModels.Estoques.Seriais.SeriaisViewModel;
using Otus.Infraestrutura.ViewModels.Estoques.TiposEstoque;
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Infrastructure.Crosscutting.Enum;
using System;
using MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos;

namespace Otus.Modulo.Movimentacoes.Base.ViewModels.Itens.Valores
{
    public class ValoresNfeComplementarViewModel
        : ValoresViewModel
    {
        public ValoresNfeComplementarViewModel(ItemDto itemDto, MovimentacaoDto movimentacaoDto, Action calcularItem, Action<string, Action<ProdutoServicoEmpresaDto>> obterProdutoServicoEmpresa, Func<ItemDto, CustosDto> obterCustosItem) :
            base(itemDto, movimentacaoDto, calcularItem, obterProdutoServicoEmpresa, obterCustosItem) {}

        /// <summary>
        /// System-calculated items load their computed totals; typed items are recalculated from
        /// the entered values.
        /// </summary>
        protected override void CalcularTotaisItem()
        {
            if (Dto.CalculadoPeloSistema)
                ObterItemCalculado();
            else
                CalcularItemDigitado();
        }

        /// <summary>
        /// Left empty, so no stock or minimum-quantity check runs for these items.
        /// </summary>
        public override void ValidarQuantidade() {}

        public override bool PodeAlterarPreco => true;

        public override bool PodeAlterarPrecoDav => true;

        public override void ProjectedAsViewModel()
        {
            // Quantity is editable only for non-fuel items that have no stock type. Fuel purchase
            // navigation is offered only for fuel items on Entrada or OrdemCompra movements. Both
            // flags are set before the base projection runs.
            PodeInformarQuantidade = !Combustivel && TipoEstoque == null;
            PodeNavegarCompraCombustivel = Combustivel && (MovimentacaoDto.Tipo == TipoMovimentacao.Entrada || MovimentacaoDto.Tipo == TipoMovimentacao.OrdemCompra);

            base.ProjectedAsViewModel();
        }

        protected override TipoEstoqueBaseViewModel CriarTipoEstoque()
        {
            // MovimentacaoDto.Saida chooses the stock-type view model, because this class serves
            // both directions.
            if (MovimentacaoDto.Saida == false)
                return new TipoEstoqueEntradaViewModel(Dto.Estoque, EstoqueProdutoEmpresaDto).ObterTipoEstoque().ViewModelBase;

            return new TipoEstoqueSaidaViewModel(Dto.Estoque, EstoqueProdutoEmpresaDto).ObterTipoEstoque().ViewModelBase;
        }
    }
}
