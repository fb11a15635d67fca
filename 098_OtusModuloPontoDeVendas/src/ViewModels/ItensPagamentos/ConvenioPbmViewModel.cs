/*
 * Payment item for a given TipoPbm, created by Criar or the public constructor. Its amount is set
 * through ComValor, while SomarValor ignores entered amounts.
 */
namespace Otus.Modulo.PontoDeVendas.ViewModels.ItensPagamentos
{
    using MelriRa.Infrastructure.Crosscutting.Farmacia.Pbms;
    using MelriRa.Infrastructure.Crosscutting.Helper;
    using MelriRa.Infrastructure.Crosscutting.ValueObject.FinanceirosVO.Especies.Pagamentos;
    using EspeciePagamentoValueObjectService = MelriRa.Infrastructure.Crosscutting.ValueObject.FinanceirosVO.Especies.Pagamentos.EspeciePagamentoValueObjectService;

    public class ConvenioPbmViewModel : ItemPagamentoViewModel
    {
        public TipoPbm Pbm { get; }

        #region Methods
        public static ConvenioPbmViewModel Criar(TipoPbm pbm)
        {
            return new ConvenioPbmViewModel(pbm);
        }

        /// <summary>
        /// Unlike ConvenioFarmaciaPopularViewModel.ComValor, this changes and returns the same
        /// instance.
        /// </summary>
        public ConvenioPbmViewModel ComValor(decimal valor)
        {
            Valor = valor;
            return this;
        }

        public override void SomarValor(decimal valor)
        {
            return;
        }
        #endregion

        #region IProperties
        public override int CodigoSat => 5;

        public ConvenioPbmViewModel(TipoPbm pbm)
        {
            Pbm = pbm;
            // Especie is computed once here from Descricao and the description of the enum value,
            // so later changes to Descricao do not reach it.
            Especie = $"{Descricao} {HelperEnum.RetornarDescricao(pbm)}";
        }

        public override string Especie { get; }
        /// <summary>
        /// Uses the same species code and position 9 as ConvenioFarmaciaPopularViewModel; the two
        /// differ only in Especie and Pbm.
        /// </summary>
        public override EspeciePagamento EspeciePagamento => EspeciePagamentoValueObjectService.ObterEspeciePagamentoPorCodigo(9);
        public override int EspeciePagamentoPosicionar => 9;
        #endregion Properties
    }
}
