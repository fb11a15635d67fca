/*
 * Edits the quantity of one disassembly-order item that goes back to stock, and checks that it is
 * not more than the quantity used. The constructor builds a stock-type view model from the
 * returned stock and a deep copy of the used stock. That view model's callback writes its DTO back
 * into Dto.EstoqueRetornado and then sets Quantidade. Each change to Quantidade notifies the owner
 * through the injected callback and copies the value into Dto.EstoqueRetornado.Quantidade.
 * Validation through IDataErrorInfo covers only Quantidade.
 */
using DevExpress.Mvvm;
using Otus.Infraestrutura.ViewModels.Estoques.Grades;
using Otus.Infraestrutura.ViewModels.Estoques.Lotes;
using Otus.Infraestrutura.ViewModels.Estoques.Seriais;
using Otus.Infraestrutura.ViewModels.Estoques.TiposEstoque;
using MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos;
using MelriRa.Application.Main.Dto.Industrias.OrdensProducao;
using MelriRa.Infrastructure.Crosscutting.Helper;
using NClone;
using System;
using System.ComponentModel;

namespace Otus.Modulo.OrdensProducao.ViewModels
{
    public class ItemDesmontagemViewModel : BindableBase, IValidoAttribute, IDataErrorInfo
    {
        private readonly Action _alterouQuantidade;
        /// <summary>
        /// When true, a returned quantity of zero is also rejected; otherwise zero is allowed.
        /// </summary>
        private readonly bool _produtoProduzido;

        public ItemDesmontagemViewModel(ItemOrdemDesmontagemDto dto, Action alterouQuantidade, bool produtoProduzido = false)
        {
            _alterouQuantidade = alterouQuantidade;
            _produtoProduzido = produtoProduzido;
            Dto = dto;
            // The deep copy gives the stock-type view model its own used-stock graph, so its edits
            // do not touch dto.EstoqueUtilizado, which the validation below uses as the upper
            // bound.
            var estoqueUtilizado = Clone.ObjectGraph(dto.EstoqueUtilizado);
            TipoEstoque = new TipoEstoqueSaidaViewModel(dto.EstoqueRetornado, estoqueUtilizado)
                         .ObterTipoEstoque()
                         .ViewModelBase;
            TipoEstoque.ProjectedAsViewModel();
            // Runs when the stock-type view model sets a quantity; assigning Quantidade goes
            // through its setter, so the owner callback also fires.
            TipoEstoque.ActionSetarQuantidade(() =>
            {
                Dto.EstoqueRetornado = TipoEstoque.Dto;
                Quantidade = TipoEstoque.Dto.Quantidade;
            });

            //Este if foi inserido por causa dos Itens que vem de uma venda.
            //Duranto a venda, quando os itens são alterados, sempre tem o EstoqueUtilizado, o EstoqueRetornado e o TipoEstoque = null
            //Mudar este comportamento utilizado no modulo Vendas poderia inpactar em muitos pontos.
            //Entao eu resolvi fazer esse tratamento aqui, quando nenhum estoque cair na edição.
            if (Dto.EstoqueRetornado.Is<EstoqueDtoNull>() && TipoEstoque.EstoqueCommandParameter.IsNull())
            {
                // The returned stock takes the used stock's Id and the full used quantity, so by
                // default everything used is treated as returned.
                Dto.EstoqueRetornado = new EstoqueDto { Id = Dto.EstoqueUtilizado.Id };
                Quantidade = Dto.EstoqueUtilizado.Quantidade;
            }
        }

        public ItemOrdemDesmontagemDto Dto { get; }

        public decimal Quantidade
        {
            get { return GetProperty(() => Quantidade); }
            set
            {
                // The callback runs only when the value actually changes; the owner callback runs
                // before the new value is copied into Dto.EstoqueRetornado.
                SetProperty(() => Quantidade, value, () =>
                {
                    RaisePropertyChanged(() => Quantidade);
                    _alterouQuantidade();
                    Dto.EstoqueRetornado.Quantidade = Quantidade;
                });
            }
        }

        public TipoEstoqueBaseViewModel TipoEstoque { get; set; }

        public string this[string columnName]
        {
            get
            {
                if (!columnName.Equals(nameof(Quantidade))) return string.Empty;
                // The used quantity is rounded to 8 decimals and an equal value passes; for
                // example, with 2.5 used, 2.5 is accepted and 2.6 is rejected.
                if (Quantidade > Dto.EstoqueUtilizado.Quantidade.Arredondar(8))
                    return "A quantidade retornada deve ser menor que a quantidade utilizada.";
                if (Quantidade < 0)
                    return "A quantidade retornada deve ser maior ou igual a zero.";
                if (_produtoProduzido && Quantidade == 0)
                    return "A quantidade retornada deve ser maior que zero.";

                return string.Empty;
            }
        }

        /// <summary>
        /// The column name is ignored past the first check, so Error is simply the Quantidade
        /// message, and Valido is true only when that message is empty.
        /// </summary>
        public string Error => this[nameof(Quantidade)];

        public bool Valido => string.IsNullOrEmpty(Error);
    }
}
