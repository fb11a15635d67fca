/*
 * Payment item whose amount comes only from ComValor, because SomarValor ignores any amount
 * entered.
 */
namespace Otus.Modulo.PontoDeVendas.ViewModels.ItensPagamentos
{
    using MelriRa.Infrastructure.Crosscutting.ValueObject.FinanceirosVO.Especies.Pagamentos;
    using MelriRa.Infrastructure.Crosscutting.Farmacia.Pbms;

    public class ConvenioFarmaciaPopularViewModel : ItemPagamentoViewModel
    {
        #region Methods

        public static ConvenioFarmaciaPopularViewModel Criar()
        {
            return new ConvenioFarmaciaPopularViewModel();
        }

        /// <summary>
        /// Sets Valor on this instance and also returns a new instance carrying only that amount;
        /// after ComValor(12.30), both hold 12.30.
        /// </summary>
        public ConvenioFarmaciaPopularViewModel ComValor(decimal valor)
        {
            Valor = valor;

            return new ConvenioFarmaciaPopularViewModel
            {
                Valor = this.Valor
            };
        }

        public override void SomarValor(decimal valor)
        {
            return;
        }
        #endregion

        #region IProperties
        /// <summary>
        /// Appends a fixed text to Descricao for species code 9.
        /// </summary>
        public override string Especie => $"{Descricao} Ministério da Saúde";
        public override EspeciePagamento EspeciePagamento => EspeciePagamentoValueObjectService.ObterEspeciePagamentoPorCodigo(9);
        public override int EspeciePagamentoPosicionar => 9;
        #endregion Properties
    }
}
