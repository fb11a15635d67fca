/*
 * Adapts the POS card payment to the restaurant flow by wrapping an inner CartaoPosViewModel held
 * in T and forwarding builder calls and network additions to it. Each builder replaces T with
 * whatever the inner builder returns, because the inner builders return new instances, and then
 * returns this for chaining.
 */
using System.Collections.Generic;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Saidas;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using Otus.Infraestrutura.Interfaces;
using Otus.Modulo.PontoDeVendas.Aggregates;
using Otus.Modulo.PontoDeVendas.Interfaces;
using Otus.Modulo.PontoDeVendas.Services;
using MelriRa.Application.Main.Services.Services.Autorizacoes;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using Otus.Modulo.PontoDeVendas.Helpers;
using Otus.Modulo.PontoDeVendas.ViewModels.Paineis;
using MelriRa.Application.Main.Dto.Auxiliares.Movimentacoes.Pagamentos;
using Otus.Modulo.PontoDeVendas.ViewModels.Paineis.TransacoesTef;

namespace Otus.Modulo.PontoDeVendas.ViewModels.ItensPagamentos
{
    public class CartaoPosRestauranteViewModel : ItemPagamentoRestaurante<CartaoPosRestauranteViewModel, CartaoPosViewModel>, ICartaoPos
    {
        #region Ambiente

        public IList<RedePosLocal> Redes => T.Redes;

        #endregion Ambiente

        #region Builder

        public override CartaoPosRestauranteViewModel ComSeletorDireito(Seletor<IPainel> seletor)
        {
            base.ComSeletorDireito(seletor);
            // Passes the SeletorDireito property as it stands after the base call, not the raw
            // argument.
            T = T.ComSeletor(SeletorDireito);
            return this;
        }

        public CartaoPosRestauranteViewModel ComEmissorService(IEmissorService emissorService)
        {
            T = T.ComEmissorService(emissorService);
            return this;
        }

        #endregion Builder

        #region regras

        public void Adicionar(RedePosLocal redePosLocal)
        {
            // The callback runs when the inner model reports the network: it confirms that
            // network's ValorTotal on the left totalization panel, then copies T.Valor so this
            // wrapper shows the inner total.
            T.AdicionarCartaoPosRestaurante(redePosLocal, (rede) =>
            {
                SeletorEsquerdo.Get<PainelEsquerdoTotalizacao>()
                            .ConfirmarValorRecebido(rede.ValorTotal, this);
                Valor = T.Valor;
            });
        }

        #endregion Regras
    }
}
