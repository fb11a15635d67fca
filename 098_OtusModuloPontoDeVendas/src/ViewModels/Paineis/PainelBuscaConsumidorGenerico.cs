/*
 * Consumer search panel shared by the panels that need a consumer, with the receiving panel given
 * as TPainelOrigem. Enter takes the selected consumer and refreshes its data while the PDV is
 * online, or shows a warning when it is offline. It then hands the consumer to TPainelOrigem's
 * IndicarConsumidor and steps back through the search panels. The offline flag comes from an
 * NfceService observable subscribed in the constructor.
 */
namespace Otus.Modulo.PontoDeVendas.ViewModels.Paineis
{
    using System;
    using System.Collections.Generic;
    using System.Reactive.Linq;
    using Aggregates;
    using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas;
    using MelriRa.Infrastructure.Crosscutting.Helper;
    using MelriRa.Infrastructure.Crosscutting.Interfaces;
    using MelriRa.Infrastructure.Crosscutting.Mvvm;
    using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
    using Interfaces;
    using Services;

    public class PainelBuscaConsumidorGenerico<TPainelOrigem> : PainelBuscaBase<PainelBuscaConsumidorGenerico<TPainelOrigem>, ConsumidorLocal, InformacaoBuscaConsumidor>,
        IAtalhos,
        IPainelBuscaConsumidorService<ConsumidorLocal>
        where TPainelOrigem : class, IPainelIndicaConsumidor
    {
        /// <summary>
        /// Kept up to date by the NfceService subscription; it stays false when the issuer service
        /// is not an NfceService.
        /// </summary>
        public bool PdvEstadoOffline;
        
        public IWService Service { get; protected set; }
        public IPessoaRepositoryRead PessoaRepositoryRead { get; protected set; }

        public PainelBuscaConsumidorGenerico()
        {
        }

        public PainelBuscaConsumidorGenerico(IEmissorService emissorService,
            IWService service,
            IPessoaRepositoryRead pessoaRepositoryRead,
            Seletor<IPainel> seletor) : base(seletor)
        {
            var nfceService = HelperObject.To<NfceService>(emissorService);
            // When the conversion gives null, the null-conditional skips the subscription.
            nfceService?.WhenPdvOfflineEventEvent.Subscribe(x => PdvEstadoOffline = x);
            Service = service;
            PessoaRepositoryRead = pessoaRepositoryRead;
        }

        public override string Titulo
        {
            get
            {
                return "Consulta de consumidor";
            }
        }

        public override void EnterMethod()
        {
            // With nothing selected, Enter does nothing and the search stays open.
            if (!Lista.PossuiItemSelecionado)
            {
                return;
            }

            if (!PdvEstadoOffline)
            {
                // The consumer's data is refreshed online; offline the stored data is kept and the
                // user is warned that the balance was not updated.
                Lista.ItemSelecionado.AtualizarClienteDto();
            }
            else
            {
                DialogoFactory.MostrarDialogoConfirma("Atenção! Não foi possível atualizar saldo do cliente.", true);
            }

            // The origin panel receives the consumer before VoltarEnquanto<IPainelBusca> navigates
            // away from the search.
            Seletor.Get<TPainelOrigem>().IndicarConsumidor(Lista.ItemSelecionado);
            Seletor.VoltarEnquanto<IPainelBusca>();
        }

        public IReadOnlyCollection<string> Atalhos
        {
            get
            {
                return new List<string>
                {
                    "[ Enter ] Selecionar o consumidor"
                };
            }
        }
    }
}
