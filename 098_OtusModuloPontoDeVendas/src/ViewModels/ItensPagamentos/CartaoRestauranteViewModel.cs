/*
 * Wraps a CartaoViewModel in T for the restaurant flow and forwards the TEF, emissor and
 * totalization-panel dependencies by replacing T with the instance each inner builder returns.
 * When a TEF response arrives, it is recorded in the inner model, the received amount is confirmed
 * on the left totalization panel, and the wrapper's Valor is copied from T.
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
    public class CartaoRestauranteViewModel : ItemPagamentoRestaurante<CartaoRestauranteViewModel, CartaoViewModel>, ICartao
    {
        #region Builder

        public CartaoRestauranteViewModel ComTefService(ITefService tefService)
        {
            T = T.ComTefService(tefService);
            return this;
        }

        public CartaoRestauranteViewModel ComEmissorService(IEmissorService emissorService)
        {
            T = T.ComEmissorService(emissorService);
            return this;
        }

        public CartaoRestauranteViewModel ComPainelTotalizacao(PainelTotalizacaoEmissorBase painelTotalizacao)
        {
            T = T.ComPainelTotalizacao(painelTotalizacao);
            return this;
        }

        /// <summary>
        /// Order matters: T records the response first, so T.Valor, copied last, already includes
        /// it; the confirmation uses the response's ValorTotal, not T.Valor.
        /// </summary>
        public void AdicionarCartaoResposta(InformacaoTransacaoTef informacaoTransacaoTef)
        {
            T.AdicionarCartaoResposta(informacaoTransacaoTef);

            SeletorEsquerdo.Get<PainelEsquerdoTotalizacao>()
                        .ConfirmarValorRecebido(informacaoTransacaoTef.ValorTotal, this);
            Valor = T.Valor;
        }

        public IList<InformacaoTransacaoTef> Cartoes => T.Cartoes;

        #endregion Builder
    }
}
