/*
 * Cash payment item that only fixes its species code 1, its CodigoSat 1 and its "[ D ]" label,
 * leaving amount handling to the base class.
 */
using MelriRa.Infrastructure.Crosscutting.ValueObject.FinanceirosVO.Especies.Pagamentos;

namespace Otus.Modulo.PontoDeVendas.ViewModels.ItensPagamentos
{
    public class DinheiroViewModel : ItemPagamentoViewModel, IDinheiro
    {
        #region Static

        public static DinheiroViewModel Criar()
        {
            return new DinheiroViewModel();
        }

        #endregion

        #region Métodos para ViewModel

        /// <summary>
        /// Sets Valor here and returns a new instance carrying only that value.
        /// </summary>
        public DinheiroViewModel ComValor(decimal valor)
        {
            Valor = valor;
            return new DinheiroViewModel { Valor = Valor };
        }

        #endregion

        public override int CodigoSat => 1;
        #region EstruturaMVVM
        public override string Especie => $"[ D ] {Descricao}";
        public override EspeciePagamento EspeciePagamento => EspeciePagamentoValueObjectService.ObterEspeciePagamentoPorCodigo(1);
        public override int EspeciePagamentoPosicionar => 1;
        #endregion
    }
}
