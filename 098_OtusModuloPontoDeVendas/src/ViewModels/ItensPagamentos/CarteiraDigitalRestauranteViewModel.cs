/*
 * Wraps a CarteiraDigitalViewModel in T so that digital-wallet payments fit the restaurant flow;
 * the emissor, totalization panel and right-hand selector are forwarded by swapping T for the
 * instance each inner builder returns. A wallet response is stored by T, its ValorTotal is
 * confirmed on the left totalization panel, and T.Valor is copied onto this wrapper.
 */
using System.Collections.Generic;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Saidas;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using Otus.Infraestrutura.Interfaces;
using Otus.Modulo.PontoDeVendas.Helpers;
using Otus.Modulo.PontoDeVendas.Interfaces;
using Otus.Modulo.PontoDeVendas.Services;
using Otus.Modulo.PontoDeVendas.ViewModels.Paineis;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Helper.Exceptions;

namespace Otus.Modulo.PontoDeVendas.ViewModels.ItensPagamentos
{
    public class CarteiraDigitalRestauranteViewModel : ItemPagamentoRestaurante<CarteiraDigitalRestauranteViewModel, CarteiraDigitalViewModel>, ICarteiraDigital
    {
        #region Builder

        public CarteiraDigitalRestauranteViewModel ComEmissorService(IEmissorService emissorService)
        {
            T = T.ComEmissorService(emissorService);
            return this;
        }

        public CarteiraDigitalRestauranteViewModel ComPainelTotalizacao(PainelTotalizacaoEmissorBase painelTotalizacao)
        {
            T = T.ComPainelTotalizacao(painelTotalizacao);
            return this;
        }

        public override CarteiraDigitalRestauranteViewModel ComSeletorDireito(Seletor<IPainel> seletor)
        {
            base.ComSeletorDireito(seletor);
            // Hands T the SeletorDireito property as left by the base call, not the raw argument.
            T = T.ComSeletorDireito(SeletorDireito);
            return this;
        }

        #endregion Builder

        #region Regras

        public void AdicionarCartaoResposta(InformacaoTransacaoCarteiraDigital informacaoTransacaoTef)
        {
            // T must take the response before Valor is copied, otherwise this wrapper would show
            // the inner total without the new transaction.
            T.AdicionarCartaoResposta(informacaoTransacaoTef);

            SeletorEsquerdo.Get<PainelEsquerdoTotalizacao>()
                        .ConfirmarValorRecebido(informacaoTransacaoTef.ValorTotal, this);
            Valor = T.Valor;
        }

        #endregion Regras

        #region Ambiente

        /// <summary>
        /// Reads straight from T, so it reflects whichever inner instance the last builder call
        /// left in place.
        /// </summary>
        public IList<InformacaoTransacaoCarteiraDigital> InformacoesTransacoes => T.InformacoesTransacoes;

        #endregion Ambiente
    }
}
