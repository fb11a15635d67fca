/*
 * Bindable view model for a fuel tank's status. Values are kept through the DevExpress
 * BindableBase GetProperty and SetProperty calls, which raise change notifications. The
 * constructor sets the values directly. Atualizar refreshes them from a TanqueDto, where the stock
 * is summed over the distinct products served by the tank's pumps and nozzles.
 */
using System.Linq;
using DevExpress.Mvvm;
using MelriRa.Application.Main.Dto.Cadastros.PostosCombustiveis;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace Otus.Modulo.PontoDeVendas.ViewModels.Paineis
{
    public class TanqueStatusViewModel : BindableBase
    {
        public TanqueStatusViewModel(int numeroTanque, string combustivel, decimal capacidade,
            decimal quantidade, decimal quantidadeEstoque)
        {
            NumeroTanque = numeroTanque;
            Combustivel = combustivel;
            Capacidade = capacidade;
            Quantidade = quantidade;
            QuantidadeEstoque = quantidadeEstoque;
        }

        public int NumeroTanque
        {
            get { return GetProperty(() => NumeroTanque); }
            set { SetProperty(() => NumeroTanque, value);}
        }

        public string Combustivel
        {
            get { return GetProperty(() => Combustivel); }
            set { SetProperty(() => Combustivel, value);}
        }

        public decimal Capacidade
        {
            get { return GetProperty(() => Capacidade); }
            set { SetProperty(() => Capacidade, value);}
        }

        public decimal Quantidade
        {
            get { return GetProperty(() => Quantidade); }
            set { SetProperty(() => Quantidade, value);}
        }

        public decimal QuantidadeEstoque
        {
            get { return GetProperty(() => QuantidadeEstoque); }
            set { SetProperty(() => QuantidadeEstoque, value);}
        }

        /// <summary>
        /// A capacity of zero divides by one instead. Stock 7500 with capacity 15000 gives 50,
        /// while stock 7500 with capacity 0 gives 750000.
        /// </summary>
        public decimal PercentualNivelEstoque => QuantidadeEstoque*100/(Capacidade == decimal.Zero ? decimal.One : Capacidade);

        public void Atualizar(TanqueDto tanque)
        {
            NumeroTanque = tanque.Numero;
            Capacidade = tanque.CapacidadeNominal;
            Combustivel = tanque.Descricao;
            Quantidade = tanque.Quantidade;
            // Several nozzles can serve the same product, and DistinctBy on Id keeps each product
            // once. Two nozzles selling a product with 3000 in stock therefore add 3000, not 6000.
            var produtosServicosEmpresa = tanque.Bombas.SelectMany(x => x.Bicos.Select(y => y.ProdutoServicoEmpresa))
                .DistinctBy(x => x.Id);
            // Unlike Quantidade, which comes from the tank DTO, this sums the stock of the
            // products linked to the tank.
            QuantidadeEstoque = produtosServicosEmpresa.Sum(y => y.ProdutoEmpresa.Estoque.Quantidade);
        }
    }
}
