/*
 * Represents a health-plan card payment (espécie 28) in the point-of-sale payment list; the sale
 * is confirmed through the pharmacy service instead of the value being added directly. The builder
 * methods chain the dependencies by copying them into new instances. SomarValor first switches the
 * right-hand selector to the convênio card panel. Only when the pre-document already carries card
 * data does it confirm the sale with the PBM query return data and credit the amount. The selector
 * and pharmacy service must be set through the builders before SomarValor runs.
 */
using Otus.Infraestrutura.Interfaces;
using Otus.Modulo.PontoDeVendas.Aggregates;
using Otus.Modulo.PontoDeVendas.Interfaces;
using Otus.Modulo.PontoDeVendas.ViewModels.Paineis;
using MelriRa.Application.Main.Dto;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Right;
using MelriRa.Infrastructure.Crosscutting.ValueObject.FinanceirosVO.Especies.Pagamentos;
using System;
using MelriRa.Application.Main.Services.Services;

namespace Otus.Modulo.PontoDeVendas.ViewModels.ItensPagamentos
{
    public class CartaoConvenioViewModel : ItemPagamentoViewModel, ICartaoConvenio
    {
        #region Services

        protected ISessaoService SessaoService;
        protected IFarmaciaService FarmaciaService;

        #endregion Services

        #region Builder

        public static CartaoConvenioViewModel Criar() => new CartaoConvenioViewModel();

        /// <summary>
        /// Each builder writes its value onto the current instance and also returns a new instance
        /// carrying Seletor, Valor, SessaoService and FarmaciaService, so callers must keep the
        /// returned object; Criar().ComSeletor(s).ComFarmaciaService(f) ends with both set.
        /// </summary>
        public CartaoConvenioViewModel ComSeletor(Seletor<IPainel> seletor)
        {
            Seletor = seletor;
            return new CartaoConvenioViewModel
            {
                Seletor = Seletor,
                Valor = Valor,
                SessaoService = SessaoService,
                FarmaciaService = FarmaciaService
            };
        }

        public CartaoConvenioViewModel ComSessaoService(ISessaoService sessaoService)
        {
            SessaoService = sessaoService;
            return new CartaoConvenioViewModel
            {
                Seletor = Seletor,
                Valor = Valor,
                SessaoService = SessaoService,
                FarmaciaService = FarmaciaService
            };
        }

        /// <summary>
        /// Usado principalmente para confirmar a venda como pago
        /// </summary>
        /// <param name="farmaciaService"></param>
        /// <returns></returns>
        public CartaoConvenioViewModel ComFarmaciaService(IFarmaciaService farmaciaService)
        {
            FarmaciaService = farmaciaService;
            return new CartaoConvenioViewModel
            {
                Seletor = Seletor,
                Valor = Valor,
                SessaoService = SessaoService,
                FarmaciaService = FarmaciaService
            };
        }

        #endregion Builder

        #region Regras

        public override void SomarValor(decimal valor)
        {
            // The panel is selected on every call, so even when no card data exists yet the
            // operator is taken to the convênio panel, where the transaction itself runs.
            Seletor.Selecionar<PainelCartaoConvenio, PainelTotalizacaoEmissorBase>();

            // Necessário pois como a transação é feita atraves do painel, o código é enviado para lá
            // Desta forma, sem essa alteração, o pagamento não seria comutado na venda quando uma venda for finalizada
            if (Seletor.Get<PainelDocumentoFiscal>().PreDocumentoFiscal.DadosCartaoConvenio.IsNotNull())
            {
                try
                {
                    var preDocumentoFiscal = Seletor.Get<PainelDocumentoFiscal>().PreDocumentoFiscal;
                    // Every confirmation argument comes from RetornoConsultaPbm on the
                    // pre-document, so that query result must already be present when card data
                    // exists.
                    FarmaciaService.ConfirmarVenda(preDocumentoFiscal, preDocumentoFiscal.Numero,
                        preDocumentoFiscal.RetornoConsultaPbm.NumeroAutorizacao,
                        operadora: preDocumentoFiscal.RetornoConsultaPbm.Operadora,
                        cnpjEstabelecimento: preDocumentoFiscal.RetornoConsultaPbm.CnpjEstabelecimento,
                        dados: preDocumentoFiscal.RetornoConsultaPbm.DadosComplementares);

                    // The amount is credited only after ConfirmarVenda returns without throwing;
                    // on an exception the error is shown and the payment value stays unchanged.
                    base.SomarValor(valor);
                }
                catch (Exception e)
                {
                    HelperException.ShowLastException(e, "", false, false);
                }
            }
        }

        #endregion Regras

        #region Ambiente

        protected Seletor<IPainel> Seletor { get; set; }

        public override string Especie => $"[ X ] {Descricao}";

        #endregion Ambiente

        #region SAT

        /// <summary>
        /// Both the payment kind lookup and the list position use code 28.
        /// </summary>
        public override EspeciePagamento EspeciePagamento => EspeciePagamentoValueObjectService.ObterEspeciePagamentoPorCodigo(28);

        public override int EspeciePagamentoPosicionar => 28;

        #endregion SAT
    }
}
