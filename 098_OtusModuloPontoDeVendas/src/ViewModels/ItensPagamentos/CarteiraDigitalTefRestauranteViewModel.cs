using System.Collections.Generic;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Saidas;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using Otus.Infraestrutura.Interfaces;
using Otus.Modulo.PontoDeVendas.Helpers;
using Otus.Modulo.PontoDeVendas.Interfaces;
using Otus.Modulo.PontoDeVendas.Services;
using Otus.Modulo.PontoDeVendas.ViewModels.Paineis;
using MelriRa.Infrastructure.Crosscutting.Helper.Exceptions;
using MelriRa.Infrastructure.Crosscutting.Mvvm;

namespace Otus.Modulo.PontoDeVendas.ViewModels.ItensPagamentos
{
    public class CarteiraDigitalTefRestauranteViewModel : ItemPagamentoRestaurante<CarteiraDigitalTefRestauranteViewModel, CarteiraDigitalTefViewModel>, ICarteiraDigital
    {
        #region Builder

        /// <summary>
        /// Each call swaps the wrapped model for the new instance its builder returns.
        /// </summary>
        public CarteiraDigitalTefRestauranteViewModel ComTefService(ITefService tefService)
        {
            T = T.ComTefService(tefService);
            return this;
        }

        public CarteiraDigitalTefRestauranteViewModel ComEmissorService(IEmissorService emissorService)
        {
            T = T.ComEmissorService(emissorService);
            return this;
        }

        public CarteiraDigitalTefRestauranteViewModel ComPainelTotalizacao(PainelTotalizacaoEmissorBase painelTotalizacao)
        {
            T = T.ComPainelTotalizacao(painelTotalizacao);
            return this;
        }

        #endregion Builder

        #region Regras

        public void AdicionarCartaoResposta(InformacaoTransacaoCarteiraDigital informacaoTransacaoTef)
        {
            // The transaction is recorded on the wrapped model first, so the value copied after
            // the left panel confirmation includes it.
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
