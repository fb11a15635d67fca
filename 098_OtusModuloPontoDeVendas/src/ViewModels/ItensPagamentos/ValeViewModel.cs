/*
 * Voucher payment item that only fixes its species code 5 and its "[ V ]" label. Unlike cash, it
 * does not override CodigoSat, so the base value applies.
 */
using MelriRa.Infrastructure.Crosscutting.ValueObject.FinanceirosVO.Especies.Pagamentos;

namespace Otus.Modulo.PontoDeVendas.ViewModels.ItensPagamentos
{
    public class ValeViewModel : ItemPagamentoViewModel, IVale
    {
        #region Static

        public static ValeViewModel Criar()
        {
            return new ValeViewModel();
        }

        #endregion

        #region Métodos para ViewModel

        /// <summary>
        /// Sets Valor here and returns a new instance carrying only that value.
        /// </summary>
        public ValeViewModel ComValor(decimal valor)
        {
            Valor = valor;
            return new ValeViewModel { Valor = Valor };
        }

        #endregion

        #region EstruturaMVVM

        public override string Especie => $"[ V ] {Descricao}";
        public override EspeciePagamento EspeciePagamento => EspeciePagamentoValueObjectService.ObterEspeciePagamentoPorCodigo(5);
        public override int EspeciePagamentoPosicionar => 5;

        #endregion
    }
}
