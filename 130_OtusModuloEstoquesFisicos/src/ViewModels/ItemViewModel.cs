/*
 * One line of an internal stock movement, editing how much of an origin stock goes to the
 * destination. Each change to Quantidade rebuilds the item's EstoqueDestino. For non-normal stock,
 * a type-specific view model supplies the quantity and the destination stock DTO instead of manual
 * entry.
 */
using System;
using System.ComponentModel;
using System.Linq.Expressions;
using MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos;
using MelriRa.Application.Main.Dto.Industrias.EstoquesFisico;
using MelriRa.Infrastructure.Crosscutting.Constant;
using MelriRa.Infrastructure.Crosscutting.Helper;
using Otus.Infraestrutura.ViewModels.Estoques.Grades;
using Otus.Infraestrutura.ViewModels.Estoques.Lotes;
using Otus.Infraestrutura.ViewModels.Estoques.Seriais;
using Otus.Infraestrutura.ViewModels.Estoques.TiposEstoque;
using Otus.Infraestrutura.ViewModels.ListasItemNaFicha;
using Otus.Infraestrutura.ViewModels.Estoques;

namespace Otus.Modulo.EstoquesFisicos.ViewModels
{
    public class ItemViewModel : ItemPesquisaComRemover<EstoqueFisicoMovimentacaoInternaItemDto>, IDataErrorInfo
    {
        public ItemViewModel(EstoqueFisicoMovimentacaoInternaItemDto item, Action<object> removerCommand) : base(item, removerCommand)
        {
            ItemMovimentacaoInternaDto = item;

            // For non-normal origin stock, a type-specific view model is built from the
            // destination and origin stocks, projected, and given an action that copies its
            // quantity into Quantidade.
            if (!item.EstoqueOrigem.Estoque.IsNormal)
            {
                TipoEstoque = new TipoEstoqueSaidaViewModel(item.EstoqueDestino.Estoque, item.EstoqueOrigem.Estoque).ObterTipoEstoque().ViewModelBase;
                TipoEstoque.ProjectedAsViewModel();

                TipoEstoque.ActionSetarQuantidade(() => { Quantidade = TipoEstoque.Quantidade; });
            }

            // Assigned after TipoEstoque so that SetarQuantidade, run by the setter, can use the
            // type-specific DTO.
            Quantidade = item.EstoqueDestino.Estoque.Quantidade;
        }



        public EstoqueFisicoMovimentacaoInternaItemDto ItemMovimentacaoInternaDto { get; set; }



        private void SetarQuantidade()
        {
            // A valid positive quantity yields a new destination with the origin's product
            // reference, using either the type-specific DTO or a plain stock holding the quantity
            // and the origin stock id; otherwise the null-object DTO is stored.
            Item.EstoqueDestino = QuantidadeValida && Quantidade > 0
                ? new EstoqueFisicoQuantidadeDto
                {
                    ProdutoReferencia = base.Item.EstoqueOrigem.ProdutoReferencia,
                    Estoque = TipoEstoque.IsNotNull() ? TipoEstoque.Dto : new EstoqueDto { Quantidade = Quantidade, Id = Item.EstoqueOrigem.Estoque.Id }
                }
                : (EstoqueFisicoQuantidadeDto)new EstoqueFisicoQuantidadeDtoNull();
        }

        public decimal Quantidade
        {
            get { return GetProperty(() => Quantidade); }
            set { SetProperty(() => Quantidade, value, SetarQuantidade); }
        }

        public bool QuantidadeValida
        {
            // With a balance of 10, a quantity of 12 is invalid and 10 is valid; with a balance of
            // 0 or below, every quantity counts as valid.
            get { return Quantidade <= Item.EstoqueOrigem.Estoque.QuantidadeSaldo || !_quantidadeSaldoValida; }
        }

        private bool _quantidadeSaldoValida
        {
            get { return Item.EstoqueOrigem.Estoque.QuantidadeSaldo > 0; }
        }


        public TipoEstoqueBaseViewModel TipoEstoque
        {
            get { return GetProperty(() => TipoEstoque); }
            set { SetProperty(() => TipoEstoque, value); }
        }

        public bool PodeInformarQuantidade
        {
            // Manual entry is allowed only when there is no type-specific view model and the
            // origin balance is positive.
            get { return TipoEstoque.IsNull() && _quantidadeSaldoValida; }
        }


        public string this[string propertyName]
        {
            get { return propertyName == nameof(Quantidade) && !QuantidadeValida ? "A quantidade informada deve ser menor ou igual a quantidade disponível." : string.Empty; }
        }

        public string Error
        {
            get { return !QuantidadeValida ? "A quantidade informada deve ser menor ou igual a quantidade disponível." : string.Empty; }
        }
    }
}
