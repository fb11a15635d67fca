/*
 * Shows the rates of one digital wallet (CarteiraDigitalLocal) and returns the chosen rate through
 * a callback. The wallet is set with ComRedePosLocal and the callback with ComCallback, and both
 * must be set before Load. Load lists one TaxaViewModel per rate, each labelled with the wallet's
 * Descricao. When there is at most one entry, Load selects at once. Otherwise Enter closes the
 * panel on the main thread, stores the selection on the wallet and runs the callback.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using MelriRa.Infrastructure.Crosscutting.ViewModel;
using Otus.Modulo.PontoDeVendas.Aggregates;
using Otus.Modulo.PontoDeVendas.Interfaces;

namespace Otus.Modulo.PontoDeVendas.ViewModels.Paineis
{
    public class PainelBuscaTaxasCarteiraDigital : PainelListaBase<PainelBuscaTaxasCarteiraDigital, TaxaViewModel>, IAtalhos, IPainelBusca
    {
        public PainelBuscaTaxasCarteiraDigital()
        {
        }

        public PainelBuscaTaxasCarteiraDigital(Seletor<IPainel> seletor)
            : base(seletor)
        {
        }

        #region Propertys

        public string Titulo
        {
            get
            {
                return "Consulta de taxas";
            }
        }


        public CarteiraDigitalLocal CarteiraDigitalLocal { get; protected set; }

        #endregion

        #region Load

        public override void Load()
        {
            Lista.Limpar();
            Lista.Adicionar(CarteiraDigitalLocal.Taxas.Select(taxa => new TaxaViewModel(taxa, CarteiraDigitalLocal.Descricao)));
            Lista.PosicionarNoPrimeiro();

            // With zero or one rate there is nothing to choose, so EnterMethod runs immediately.
            if (Lista.Numero <= 1)
            {
                EnterMethod();
            }
        }

        #endregion

        /// <summary>
        /// Sets the wallet whose Taxas Load lists and whose selected rate EnterMethod updates.
        /// </summary>
        public void ComRedePosLocal(CarteiraDigitalLocal carteiraDigitalLocal)
        {
            CarteiraDigitalLocal = carteiraDigitalLocal;
        }

        public void ComCallback(Action callback)
        {
            Callback = callback;
        }

        public Action Callback { get; protected set; }

        #region EnterMethod

        /// <summary>
        /// Closing, storing the rate and running the callback happen in that order inside one
        /// main-thread call; Callback is invoked without a null check, so ComCallback must have
        /// been called first.
        /// </summary>
        public override void EnterMethod()
        {
            ThreadPrincipal.Executar(() =>
            {
                Seletor.Fechar();

                CarteiraDigitalLocal.SetarTaxaSelecionada(Lista.ItemSelecionado);
                Callback.Invoke();
            });
        }
        #endregion

        #region override
        public override bool PodeVoltar()
        {
            return true;
        }
        #endregion

        public IReadOnlyCollection<string> Atalhos => new List<string> { "[ Enter ] Selecionar a taxa" };
    }
}
