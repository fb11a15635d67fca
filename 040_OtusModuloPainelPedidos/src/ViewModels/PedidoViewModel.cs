/*
 * Wraps one restaurant order for the panel. It copies the order's data into bindable properties
 * and derives the number and label shown for it. It also exposes three commands that pass a set of
 * items and a target situation back to the caller's alterarSituacaoAction. The view model only
 * chooses which items to pass and when Iniciar and Terminar are enabled. Applying the change is
 * left to the caller.
 */
using Otus.Infraestrutura.Models;
using System.Collections.Generic;
using System.Windows.Input;
using DevExpress.Mvvm;
using MelriRa.Application.Main.Dto.Auxiliares.Restaurantes;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using System;
using System.Linq;

namespace Otus.Modulo.PainelPedidos.ViewModels
{
    public class PedidoViewModel : BindableBase
    {
        /// <summary>
        /// These two fields are read only by ExibirNumeroMesa and DescricaoMesaContaPedido.
        /// </summary>
        private readonly string _numeroPedido;
        private readonly bool _delivery;

        public PedidoViewModel(long numeroMesaConta, int numeroMesa, string situacao, string numeroPedido,
            IEnumerable<ItemPedidoRestauranteDto> itens,
            Action<IEnumerable<ItemPedidoRestauranteDto>, SituacaoItemPedidoRestaurante> alterarSituacaoAction,
            bool delivery, string pessoaNome, int senha, string tituloAutoAtendimento)
        {
            _numeroPedido = numeroPedido;
            _delivery = delivery;
            PessoaNome = pessoaNome;
            NumeroMesaConta = numeroMesaConta;
            // Without a self-service title, a positive senha wins, then the order number, then the
            // table/account number. For example, senha 0, an empty numeroPedido and
            // numeroMesaConta 15 give "15". With a title this is empty, and the label shows the
            // title instead.
            NumeroMesaContaPedido = tituloAutoAtendimento.IsNullOrEmpty()
                ? senha > 0 ? $"{senha}" : !string.IsNullOrEmpty(numeroPedido) ? numeroPedido : $"{numeroMesaConta}"
                : string.Empty;

            NumeroMesa = numeroMesa;
            Senha = senha;
            Situacao = situacao.RetornarValorPelaDescription<SituacaoItemPedidoRestaurante>();
            // DataHora is the earliest item time. Min throws on an empty sequence, so itens must
            // hold at least one item.
            DataHora = itens.Min(x => x.DataHora);
            TituloAutoAtendimento = tituloAutoAtendimento;

            Itens = new Lista<ItemPedidoRestauranteDto>();
            Itens.Adicionar(itens);

            // Start is allowed only from Recebido or Impresso and moves every item of the order to
            // EmPreparo.
            IniciarCommand = new DelegateCommand(
                () => { alterarSituacaoAction(Itens.Itens, SituacaoItemPedidoRestaurante.EmPreparo); },
                () => Situacao == SituacaoItemPedidoRestaurante.Recebido ||
                      Situacao == SituacaoItemPedidoRestaurante.Impresso);

            // Finish is allowed only while EmPreparo and marks every item Preparado.
            TerminarCommand = new DelegateCommand(
                () => { alterarSituacaoAction(Itens.Itens, SituacaoItemPedidoRestaurante.Preparado); },
                () => Situacao == SituacaoItemPedidoRestaurante.EmPreparo);

            // Delivery has no can-execute check. If any item is flagged SelecionadoParaEntrega,
            // only the flagged items are passed; otherwise all are. For example, three items with
            // one flagged hand over just that one.
            EntregarCommand = new DelegateCommand(() =>
            {
                alterarSituacaoAction(Itens.Itens.Any(x => x.SelecionadoParaEntrega)
                    ? Itens.Itens.Where(x => x.SelecionadoParaEntrega)
                    : Itens.Itens,
                    SituacaoItemPedidoRestaurante.Entregue);
            });
        }

        public string PessoaNome
        {
            get { return GetProperty(() => PessoaNome); }
            set { SetProperty(() => PessoaNome, value); }
        }

        public string NumeroMesaContaPedido
        {
            get { return GetProperty(() => NumeroMesaContaPedido); }
            set { SetProperty(() => NumeroMesaContaPedido, value); }
        }

        public long NumeroMesaConta
        {
            get { return GetProperty(() => NumeroMesaConta); }
            set { SetProperty(() => NumeroMesaConta, value); }
        }

        public int NumeroMesa
        {
            get { return GetProperty(() => NumeroMesa); }
            set { SetProperty(() => NumeroMesa, value); }
        }

        public DateTime DataHora
        {
            get { return GetProperty(() => DataHora); }
            set { SetProperty(() => DataHora, value); }
        }

        public SituacaoItemPedidoRestaurante Situacao
        {
            get { return GetProperty(() => Situacao); }
            set { SetProperty(() => Situacao, value); }
        }

        public int Senha
        {
            get { return GetProperty(() => Senha); }
            set { SetProperty(() => Senha, value); }
        }

        public string TituloAutoAtendimento
        {
            get { return GetProperty(() => TituloAutoAtendimento); }
            set { SetProperty(() => TituloAutoAtendimento, value); }
        }

        public Lista<ItemPedidoRestauranteDto> Itens { get; set; }

        /// <summary>
        /// The table number shows only for orders without an order number, when the system works by
        /// account and the table number is positive.
        /// </summary>
        public bool ExibirNumeroMesa => string.IsNullOrEmpty(_numeroPedido)
                                        && Infraestrutura.Models.DadosSistema.TipoMesaConta == TipoMesaContaCliente.Conta
                                        && NumeroMesa > 0;

        /// <summary>
        /// Label placed before NumeroMesaContaPedido. A self-service title wins. Non-delivery
        /// orders without a senha get "iFood:" if there is an order number, otherwise the
        /// restaurant type. A positive senha gives "Senha:", and delivery orders get "Delivery:".
        /// </summary>
        public string DescricaoMesaContaPedido
        {
            get
            {
                if (!string.IsNullOrEmpty(TituloAutoAtendimento))
                    return $@"{TituloAutoAtendimento}";

                if (!_delivery)
                {
                    if (Senha <= 0)
                        return !string.IsNullOrEmpty(_numeroPedido)
                            ? @"iFood:"
                            : $@"{DadosSistema.TipoRestaurante}:";

                    return @"Senha:";
                }

                return @"Delivery:";
            }
        }


        public ICommand IniciarCommand { get; set; }
        public ICommand TerminarCommand { get; set; }
        public ICommand EntregarCommand { get; set; }
    }
}
