/*
 * Tracks the chosen quantity and line total of one selected add-on, built from an unselected
 * add-on view model. Every change to Quantidade runs AtualizarQuantidades, which recomputes the
 * increase and decrease flags, reprices the line from the group's reference price table and then
 * invokes the owner's callback.
 */
using DevExpress.Mvvm;
using MongoDB.Bson;
using System;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using System.Windows.Input;

namespace Otus.Infraestrutura.ViewModels.MenuRapido
{
    public class ItemMenuRapidoAdicionalSelecionadoViewModel : ItemMenuRapidoAdicionalViewModel
    {
        private readonly Action _alterouQuantidade;

        private ObjectId _tabelaPrecoReferencia;

        public ItemMenuRapidoAdicionalSelecionadoViewModel(ItemMenuRapidoAdicionalViewModel itemMenuRapidoAdicionalViewModel, Action alterouQuantidade) : base(itemMenuRapidoAdicionalViewModel.ItemAdicionalMenuRapido, itemMenuRapidoAdicionalViewModel.Grupo)
        {
            _alterouQuantidade = alterouQuantidade;
            _tabelaPrecoReferencia = itemMenuRapidoAdicionalViewModel.Grupo.TabelaPrecoReferencia;

            #region commands

            AumentarQuantidadeCommand = new AsyncCommand(AumentarQuantidade);
            // Decrease is disabled at a quantity of 1 or below. The increase command has no
            // can-execute check, so the maximum shows only through PodeAumentarQuantidade.
            DiminuirQuantidadeCommand = new AsyncCommand(DiminuirQuantidade, () => Quantidade > 1);

            #endregion commands

            // Set last because it fires AtualizarQuantidades, which needs the callback and price
            // table assigned above. A minimum of 0 or 1 starts at 1, and a minimum of 3 starts at
            // 3.
            Quantidade = ItemAdicionalMenuRapido.QuantidadeMinima > 1 ? ItemAdicionalMenuRapido.QuantidadeMinima : 1;
        }

        public bool PodeAumentarQuantidade
        {
            get { return GetProperty(() => PodeAumentarQuantidade); }
            set { SetProperty(() => PodeAumentarQuantidade, value); }
        }

        public bool PodeDiminuirQuantidade
        {
            get { return GetProperty(() => PodeDiminuirQuantidade); }
            set { SetProperty(() => PodeDiminuirQuantidade, value); }
        }

        public decimal Quantidade
        {
            get { return GetProperty(() => Quantidade); }
            set { SetProperty(() => Quantidade, value, AtualizarQuantidades); }
        }

        public decimal Total
        {
            get { return GetProperty(() => Total); }
            set { SetProperty(() => Total, value); }
        }

        public async Task AumentarQuantidade()
        {
            // The increment runs inside a task from Task.Factory.StartNew, so the setter and its
            // callbacks execute within that task.
            await Task.Factory.StartNew(() => Quantidade += 1);
        }

        public async Task DiminuirQuantidade()
        {
            await Task.Factory.StartNew(() => Quantidade -= 1);
        }

        /// <summary>
        /// Total minus the group benefit per unit, floored at 0. With Total 10, benefit 3 and
        /// quantity 2 this gives 4; with benefit 6 it gives 0.
        /// </summary>
        public decimal TotalConsiderar => Total - (ValorDescontarBeneficio * Quantidade) < 0 ? 0 : Total - (ValorDescontarBeneficio * Quantidade);

        public void AtualizarQuantidades()
        {
            // A maximum of 0 means no limit. With a maximum of 3, quantity 2 can still go up but
            // quantity 3 cannot.
            PodeAumentarQuantidade = ItemAdicionalMenuRapido.QuantidadeMaxima == 0 || Quantidade + 1 <= ItemAdicionalMenuRapido.QuantidadeMaxima;
            // False only when a nonzero minimum has been reached. Minimum 2 with quantity 2 gives
            // false; a minimum of 0 always gives true.
            PodeDiminuirQuantidade = ItemAdicionalMenuRapido.QuantidadeMinima != 0 && Quantidade <= ItemAdicionalMenuRapido.QuantidadeMinima ? false : true;
            // The group's reference price table is set on the product before the product's current
            // sale price is read.
            ItemAdicionalMenuRapido.ProdutoServicoEmpresa.SetarTabelaPreco(_tabelaPrecoReferencia);
            AtualizarPreco(ItemAdicionalMenuRapido.ProdutoServicoEmpresa.Preco.PrecoVendaVigente);
            _alterouQuantidade();
        }

        public void AtualizarPreco(decimal valor)
        {
            Total = Quantidade * valor;
        }

        #region commands
        public ICommand AumentarQuantidadeCommand { get; protected set; }

        public ICommand DiminuirQuantidadeCommand { get; protected set; }
        #endregion commands
    }
}
