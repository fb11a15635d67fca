/*
 * Shows the rates of one POS network (RedePosLocal) and hands the chosen rate back to the caller.
 * ComRedePosLocal and ComCallback must be called before Load, because Load and EnterMethod read
 * both. Load lists one TaxaViewModel per rate, each labelled with the network. When there is at
 * most one entry, Load selects immediately. Otherwise Enter closes the panel on the main thread,
 * stores the selection on the network and runs the callback.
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
    public class PainelBuscaTaxas : PainelListaBase<PainelBuscaTaxas, TaxaViewModel>, IAtalhos, IPainelBusca
    {
        public PainelBuscaTaxas()
        {
        }

        public PainelBuscaTaxas(Seletor<IPainel> seletor)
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


        public RedePosLocal RedePosLocal { get; protected set; }

        #endregion

        #region Load

        public override void Load()
        {
            Lista.Limpar();
            Lista.Adicionar(RedePosLocal.Taxas.Select(taxa => new TaxaViewModel(taxa, RedePosLocal.Rede)));
            Lista.PosicionarNoPrimeiro();

            // With zero or one rate there is nothing to choose, so EnterMethod runs straight away.
            if (Lista.Numero <= 1)
            {
                EnterMethod();
            }
        }

        #endregion

        public void ComRedePosLocal(RedePosLocal redePosLocal)
        {
            RedePosLocal = redePosLocal;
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
        /// been called.
        /// </summary>
        public override void EnterMethod()
        {
            ThreadPrincipal.Executar(() =>
            {
                Seletor.Fechar();

                RedePosLocal.SetarTaxaSelecionada(Lista.ItemSelecionado);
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
