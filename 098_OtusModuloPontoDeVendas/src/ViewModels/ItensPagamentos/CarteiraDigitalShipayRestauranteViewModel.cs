/*
 * Gives the Shipay digital wallet a restaurant-flow wrapper around a
 * CarteiraDigitalShipayViewModel kept in T. Builders forward the emissor, totalization panel and
 * right-hand selector by replacing T with the new instance each inner builder produces, then
 * return this. When a Shipay response comes back, T records it and adds its value, the left
 * totalization panel confirms the received ValorTotal, and Valor is copied from T.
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
    public class CarteiraDigitalShipayRestauranteViewModel : ItemPagamentoRestaurante<CarteiraDigitalShipayRestauranteViewModel, CarteiraDigitalShipayViewModel>, ICarteiraDigital
    {
        #region Builder

        public CarteiraDigitalShipayRestauranteViewModel ComEmissorService(IEmissorService emissorService)
        {
            T = T.ComEmissorService(emissorService);
            return this;
        }

        public CarteiraDigitalShipayRestauranteViewModel ComPainelTotalizacao(PainelTotalizacaoEmissorBase painelTotalizacao)
        {
            T = T.ComPainelTotalizacao(painelTotalizacao);
            return this;
        }

        public override CarteiraDigitalShipayRestauranteViewModel ComSeletorDireito(Seletor<IPainel> seletor)
        {
            base.ComSeletorDireito(seletor);
            // The inner builder creates a new instance with an empty transaction list, so any
            // transactions T held before are not carried over; call this before responses arrive.
            T = T.ComSeletorDireito(SeletorDireito);
            return this;
        }

        #endregion Builder

        #region Regras

        public void AdicionarCartaoResposta(InformacaoTransacaoCarteiraDigital informacaoTransacaoTef)
        {
            // This call order makes T.Valor, copied two steps later, include this response.
            T.AdicionarCartaoResposta(informacaoTransacaoTef);

            SeletorEsquerdo.Get<PainelEsquerdoTotalizacao>()
                        .ConfirmarValorRecebido(informacaoTransacaoTef.ValorTotal, this);
            Valor = T.Valor;
        }

        #endregion Regras

        #region Ambiente

        public IList<InformacaoTransacaoCarteiraDigital> InformacoesTransacoes => T.InformacoesTransacoes;

        #endregion Ambiente
    }
}
