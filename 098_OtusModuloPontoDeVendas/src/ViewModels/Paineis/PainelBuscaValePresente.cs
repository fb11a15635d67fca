/*
 * Searches gift vouchers and hands the chosen one to a caller-supplied callback. When Enter is
 * pressed with no list or no selection, a search with empty text runs instead. When an item is
 * selected, SelecionarValePresente checks its state and, if it is usable, calls the callback and
 * goes back. Any failure raised during this is shown through HelperException, and the panel stays
 * open.
 */
using System;
using System.Collections.Generic;
using Otus.Modulo.PontoDeVendas.Interfaces;
using MelriRa.Application.Main.Dto.Movimentacoes.ValesPresente;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;

namespace Otus.Modulo.PontoDeVendas.ViewModels.Paineis
{
    public class PainelBuscaValePresente: PainelBuscaBase<PainelBuscaValePresente, ValePresenteLocal, InformacaoBuscaValePresente>, IAtalhos, IPainelBusca, IPainelBuscaService<ValePresenteLocal>
    {
        /// <summary>
        /// Set through SetarCallback. It must be set before a vale is selected, since
        /// SelecionarValePresente invokes it directly.
        /// </summary>
        private Action<ValePresenteDto> _callback;

        #region Construtores
        public PainelBuscaValePresente()
        {
        }

        public PainelBuscaValePresente(IWService service, Seletor<IPainel> seletor): base(seletor)
        {
            Service = service;
        }
        #endregion 

        #region Public Methods
        public override string Titulo => "Vales presente";
        public IReadOnlyCollection<string> Atalhos => new List<string> { $"[ Enter ] Selecionar" };

        public IWService Service { get; }

        public void SetarCallback(Action<ValePresenteDto> callback)
        {
            _callback = callback;
        }

        public override void EnterMethod()
        {
            try
            {
                if (Lista.IsNull() || !Lista.PossuiItemSelecionado)
                {
                    Informacao.ExcecutarPesquisa(String.Empty);
                    return;
                }

                SelecionarValePresente();
            }
            catch (Exception ex)
            {
                HelperException.ShowLastException(ex);
            }
        }
        #endregion
        
        #region Private Methods
        private void SelecionarValePresente()
        {
            var valePresente = Lista.ItemSelecionado.ValePresente;

            // Each "Null" DTO type marks an absent record. A vale is accepted only if it has no
            // movement, no settlement and no cancellation, and does have an activation. The order
            // of the checks decides which message is shown when several apply.
            if (HelperObject.IsNot<ValePresenteMovimentacaoDtoNull>(valePresente.Movimentacao))
            {
                throw new Exception($"Este vale presente já foi utilizado:\n{valePresente.Movimentacao.MovimentacaoToText}");
            }
            if (HelperObject.IsNot<ValePresenteQuitacaoDtoNull>(valePresente.Quitacao))
            {
                throw new Exception($"Este vale presente já foi utilizado:\n{valePresente.Quitacao.DocumentoToText}");
            }
            if (HelperObject.IsNot<ValePresenteCancelamentoDtoNull>(valePresente.Cancelamento))
            {
                throw new Exception($"Este vale presente foi cancelado.");
            }
            if (HelperObject.Is<ValePresenteEfetivacaoDtoNull>(valePresente.Efetivacao))
            {
                throw new Exception($"Este vale presente não foi efetivado.");
            }

            // The callback runs before Voltar, so the caller receives the vale while this panel is
            // still current.
            _callback(valePresente);
            Seletor.Voltar();
        }
        #endregion
    }
}
