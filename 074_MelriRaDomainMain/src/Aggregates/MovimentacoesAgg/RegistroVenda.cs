/*
 * Models a sale record as a movement that also carries payments, change, freight, cashback and a
 * mobile order id. Building a new record checks the issuing company's enablement and spreads the
 * freight over the items that are not cancelled. Effectivating settles the payment installments,
 * applies stock for product items and then raises an event. Adding a cancelled history entry
 * cancels the installments, applies stock again and raises a cancellation event. The class also
 * builds a printable receipt through builders and can re-run stock effects for chosen stock
 * entries.
 */
using MelriRa.Domain.Core.Events;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Autorizacoes;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PagamentosRecebimentos;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Entradas;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Itens;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.MovimentacoesReferenciadas;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.PessoasHistorico;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.ProdutosServicosHistorico;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Saidas;
using MelriRa.Domain.Main.Events.MovimentacoesEv;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Attribute;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Habilitacao;
using MelriRa.Infrastructure.Crosscutting.Model.RegistroVenda;
using MelriRa.Infrastructure.Crosscutting.Model.SituacoesMovimentacao;
using MongoDB.Bson;
using MongoDB.Bson.Serialization.Attributes;
using System;
using System.Collections.Generic;
using System.Linq;

namespace MelriRa.Domain.Main.Aggregates.MovimentacoesAgg
{
    public class RegistroVenda : Movimentacao, IMovimentacaoPagamento, IMovimentacaoEfetivacao, IMovimentacaoPagamentoRecebimento, IMovimentacaoConvenio, IMovimentacaoSaida, ITipoMovimento, IMovimentacaoComissaoSubsidiada, IMovimentacaoObservacao, IMovimentacaoTicket
    {
        /// <summary>
        /// Payment lines as given to the constructor; the receipt prints only those with a positive
        /// Valor and sums their ValorDigitado as the amount received.
        /// </summary>
        public virtual IEnumerable<ItemPagamento> Pagamentos { get; protected set; }

        public virtual int NumeroPdvScanntech { get; protected set; }

        public virtual bool ComissaoSubsidiada { get; protected set; }

        public virtual IPagamentoRecebimento PagamentoRecebimento { get; protected set; }

        public override TipoMovimentacao Tipo
        {
            // Fixed for this class, so every instance reports itself as a sale record whatever
            // data it holds.
            get { return TipoMovimentacao.RegistroVenda; }
        }

        public virtual IEnumerable<MovimentacaoReferenciada> MovimentacoesReferenciadas { get; protected set; }

        public virtual PessoaHistorico Convenio { get; protected set; }

        /// <summary>
        /// Stored under the field name "Observacoes", so renaming the property does not change the
        /// stored document.
        /// </summary>
        [BsonElement("Observacoes")]
        public virtual string Observacao { get; protected set; }

        public virtual decimal Troco { get; protected set; }

        public virtual decimal Frete { get; protected set; }

        public virtual bool UtilizouCashback { get; protected set; }

        public virtual decimal ValorCashbackUtilizado { get; protected set; }

        [Index("IdPedidoMobile")]
        public virtual string IdPedidoMobile { get; protected set; }

        public virtual IEnumerable<string> Tickets { get; protected set; }

        /// <summary>
        /// True only when IdPedidoMobile holds text; null and empty both count as a non-mobile
        /// sale.
        /// </summary>
        public virtual bool IsVendaMobile => !string.IsNullOrEmpty(IdPedidoMobile);

        public RegistroVenda(long numero, DateTime dataHoraEmissao, PessoaHistorico pessoa, PessoaHistorico empresa, IEnumerable<IItemDocumentoFiscal> itens, decimal totalDescontoAplicado, decimal totalOutrasDespesas, string nomeUsuario, IEnumerable<ItemPagamento> pagamentos, IPagamentoRecebimento pagamentoRecebimento, IEnumerable<MovimentacaoReferenciada> movimentacoesReferenciadas, PessoaHistorico convenio, string observacao, decimal troco, decimal frete, bool utilizouCashback, decimal valorCashbackUtilizado, string idPedidoMobile, int numeroPdvScanntech, bool comissaoSubsidiada, IEnumerable<Autorizacao> autorizacoes, IEnumerable<string> tickets, bool ativo = true, TimeSpan versao = default, ObjectId id = default)
            : base(numero, dataHoraEmissao, pessoa, empresa, itens, totalDescontoAplicado, totalOutrasDespesas, nomeUsuario, autorizacoes, false, ativo, versao, id)
        {
            // The enablement check runs only when no id is passed; records built with an existing
            // id skip it.
            if (id == default(ObjectId))
            {
                DadosHabilitacao.ValidarRegistroVenda(empresa?.CpfCnpj);
            }

            Pagamentos = pagamentos;
            PagamentoRecebimento = pagamentoRecebimento;
            MovimentacoesReferenciadas = movimentacoesReferenciadas.ToListEmptyWhenNull();
            Convenio = convenio;
            Observacao = observacao;
            UtilizouCashback = utilizouCashback;
            ValorCashbackUtilizado = valorCashbackUtilizado;
            Troco = troco;
            Frete = frete;

            // Frete is assigned above, before this step, because its value is the total being
            // split. Only non-cancelled items of type IItemDocumentoAuxiliar take part, so
            // cancelled items get no share of the freight. Each share is written back through
            // SetarFrete.
            Itens.Where(i => !i.Cancelado)
                .OfType<IItemDocumentoAuxiliar>()
                .Ratear(i => i.Frete, (i, valor) => i.SetarFrete(valor), Frete);

            // An empty id is stored as null, which IsVendaMobile treats the same way.
            IdPedidoMobile = idPedidoMobile.IsEmptyUseNull();
            NumeroPdvScanntech = numeroPdvScanntech;
            ComissaoSubsidiada = comissaoSubsidiada;
            Tickets = tickets;
        }

        /// <summary>
        /// Runs no validation and no freight split, so all properties keep their default values
        /// until they are set some other way.
        /// </summary>
        public RegistroVenda()
        {
        }

        public override IEnumerable<SituacaoMovimentacao> SituacoesDisponiveis
        {
            get
            {
                // Cancelado is the only possible next situation, and only from Concluido; any
                // other situation returns an empty list.
                var listSituacoes = new List<SituacaoMovimentacao>();
                if (Situacao.Is<Concluido>()) listSituacoes.Add(new Cancelado());

                return listSituacoes;
            }
        }

        /// <summary>
        /// Because this override runs the situation actions after the base call, adding any history
        /// entry whose situation is Cancelado triggers the full cancellation side effects.
        /// </summary>
        public override void AdicionarHistorico(Historico historico)
        {
            base.AdicionarHistorico(historico);
            ExecutarAcoesPorSituacao(historico);
        }

        private void ExecutarAcoesPorSituacao(Historico historico)
        {
            // Order of steps: record the history, cancel the installments, apply stock again, and
            // raise the event last so that handlers see the final state. PagamentoRecebimento must
            // not be null here.
            if (historico.SituacaoMovimentacao is Cancelado)
            {
                AdicionarHistorico(historico.SituacaoMovimentacao, historico.NomeUsuario, historico.Observacao);
                PagamentoRecebimento.CancelarParcelas(historico.NomeUsuario);
                EfetivarEstoqueItens();
                DomainEvent.Raise(new CancelouDocumentoFiscalEvent(this));
            }
        }

        public override void Cancelar(Autorizacao autorizacao = null)
        {
            // The situation is taken from the lookup by code 4. The user is read from the current
            // Historico, not from the authorizer; the authorizer's name appears only in the
            // observation text.
            AdicionarHistorico(SituacoesMovimentacao.ObterPorCodigo(4),
                                  Historico.NomeUsuario,
                                  autorizacao is null ? "Cancelamento pelo ponto de venda" : $"Cancelamento pelo ponto de venda. Autorizado por {autorizacao.NomeUsuario}");
        }

        public override void Cancelar(Movimentacao movimentacao)
        {
            // The base call runs first. The actions then use the other movement's Historico, so
            // they fire only when that history's situation is Cancelado.
            base.Cancelar(movimentacao);
            ExecutarAcoesPorSituacao(movimentacao.Historico);
        }

        public override void Efetivar(string nomeUsuario)
        {
            // The base effectivation runs before the fiscal steps, and both take the user from the
            // current history entry.
            base.Efetivar(Historico.NomeUsuario);
            EfetivarDocumentoFiscal(Historico.NomeUsuario);
        }

        private void EfetivarDocumentoFiscal(string nomeUsuario)
        {
            // Payments are settled before stock is applied, and the effectivation event is raised
            // only after both steps are done.
            EfetivarPagamentoRecebimento(nomeUsuario);

            EfetivarEstoqueItens();

            DomainEvent.Raise(new EfetivouDocumentoFiscalEvent(this));
        }

        public virtual void EfetivarPagamentoRecebimento(string nomeUsuario)
        {
            // The record number, as text, is passed with the installments. Cash-on-the-spot
            // installments are then settled by the second call.
            PagamentoRecebimento.EfetivarParcelas(nomeUsuario, Numero.ToString(), false);
            PagamentoRecebimento.QuitarParcelasAVista(nomeUsuario);
        }

        protected virtual void EfetivarEstoqueItens()
        {
            // Only product items affect stock; any other item type is skipped.
            foreach (var item in Itens.OfType<IItemDocumentoFiscalProduto>())
            {
                item.Efetivar();
            }
        }

        public virtual RegistroVendaImpresso ObterImpresso()
        {
            var registroVendaCancelado = Situacao is Cancelado;

            // The barcode is an empty string when ProdutoServico does not convert to
            // ProdutoHistorico.
            var itens = Itens.Select(i => ItemRegistroVendaImpresso.Criar()
                .ComNumero(i.Numero)
                .ComCodigo(i.ProdutoServico.CodigoInterno)
                .ComBarras(i.ProdutoServico.To<ProdutoHistorico>()?.CodigoBarras ?? string.Empty)
                .ComDescricao(i.ProdutoServico.Descricao)
                .ComUnidadeMedida(i.ProdutoServico.UnidadeMedida.Sigla)
                .ComQuantidade(i.Quantidade)
                .ComPrecoUnitario(i.PrecoUnitario)
                .ComDesconto(i.TotalDesconto)
                .ComTotal(i.TotalLiquido)
                .ComCancelado(i.Cancelado)
                .ComAcrescimo(i.TotalOutrasDespesas)
                .ComTotalBruto(i.TotalBruto)
                .ComObservacao(i.ObservacaoDigitada)
                .Build());

            // Payments with Valor of zero or less are left off the receipt. For example, with cash
            // typed as 100, a Valor of 80 and Troco of 20, the receipt shows one line and a total
            // received of 100.
            var pagamentos = Pagamentos.Where(x => x.Valor > 0.0M).Select(i => ItemPagamentoRegistroVendaImpresso.Criar()
                .ComDescricao(i.Descricao)
                .ComValor(i.Valor)
                .ComValorDigitado(i.ValorDigitado)
                .Build());

            // The cast throws if Empresa is not an EmpresaHistorico.
            return ObterImpressoRegistroVenda((EmpresaHistorico)Empresa,
                                              DataHoraEmissao,
                                              Pessoa,
                                              Numero,
                                              TotalBruto,
                                              Total,
                                              pagamentos.Sum(x => x.ValorDigitado),
                                              TotalDescontos,
                                              TotalOutrasDespesas,
                                              Troco,
                                              itens,
                                              pagamentos,
                                              Observacao,
                                              registroVendaCancelado, Frete);
        }

        /// <summary>
        /// Static and fed only by its parameters, so it builds a receipt without reading any
        /// instance state. Both empresa and pessoa are dereferenced and must not be null.
        /// </summary>
        public static RegistroVendaImpresso ObterImpressoRegistroVenda(EmpresaHistorico empresa, 
                                                                       DateTime dataHoraEmissao, 
                                                                       PessoaHistorico pessoa, 
                                                                       long numero, 
                                                                       decimal subtotal, 
                                                                       decimal total,
                                                                       decimal totalRecebido, 
                                                                       decimal desconto, 
                                                                       decimal acrescimo,
                                                                       decimal troco, 
                                                                       IEnumerable<ItemRegistroVendaImpresso> itens, 
                                                                       IEnumerable<ItemPagamentoRegistroVendaImpresso> pagamentos,
                                                                       string observacao, 
                                                                       bool registroVendaCancelado, decimal frete)
        {
            // An address is empty when EnderecoPrincipal is null; a null municipality or state
            // leaves those parts blank. The customer address is left out for ConsumidorHistorico.
            // The customer document is blank when CpfCnpjFormatado is empty and otherwise comes
            // from DocumentoFormatado. The customer phone gets a "Telefone: " prefix only when
            // present.
            return RegistroVendaImpresso.Criar()
                            .ComNumero(numero)
                            .ComCancelado(registroVendaCancelado)
                            .ComNomeEmpresa(empresa.Nome)
                            .ComDocumentoEmpresa(empresa.CpfCnpjFormatado)
                            .ComDataEmissao(dataHoraEmissao)
                            .ComEnderecoEmpresa(empresa.EnderecoPrincipal.IsNotNull() ? $"{empresa.EnderecoPrincipal.Logradouro}, {empresa.EnderecoPrincipal.Numero} {empresa.EnderecoPrincipal.Complemento} {empresa.EnderecoPrincipal.Bairro} " +
                                                                                        $"{empresa.EnderecoPrincipal.Municipio?.Nome}-{empresa.EnderecoPrincipal.Municipio?.Uf?.Sigla}" : string.Empty)
                            .ComTelefoneEmpresa(empresa.TelefonePrincipal)
                            .ComNomeCliente(pessoa.Nome)
                            .ComDocumentoCliente(string.IsNullOrEmpty(pessoa.CpfCnpjFormatado) ? string.Empty : pessoa.DocumentoFormatado)
                            .ComEnderecoCliente(pessoa.EnderecoPrincipal.IsNotNull() && !(pessoa is ConsumidorHistorico) ? $"Endereço: {pessoa.EnderecoPrincipal.Logradouro}, {pessoa.EnderecoPrincipal.Numero} {pessoa.EnderecoPrincipal.Complemento} {pessoa.EnderecoPrincipal.Bairro} " +
                                                                                                                                                                                       $"{pessoa.EnderecoPrincipal.Municipio?.Nome}-{pessoa.EnderecoPrincipal.Municipio?.Uf?.Sigla}" : string.Empty)
                            .ComTelefoneCliente(string.IsNullOrEmpty(pessoa.TelefonePrincipal) ? string.Empty : $"Telefone: {pessoa.TelefonePrincipal}")
                            .ComItens(itens)
                            .ComPagamentos(pagamentos)
                            .ComDesconto(desconto)
                            .ComAcrescimo(acrescimo)
                            .ComTotal(total)
                            .ComTotalRecebido(totalRecebido)
                            .ComTroco(troco)
                            .ComSubTotal(subtotal)
                            .ComObservacao(observacao)
                            .ComFrete(frete)
                            .Build();
        }

        protected override MovimentacaoFactory IniciarFactory(string nomeUsuario)
        {
            // Adds the sale-specific values on top of the base factory setup: payment lines, the
            // receivable, the agreement, the observation and the change.
            return base.IniciarFactory(nomeUsuario).SetarItensPagamentos(Pagamentos)
                                                   .SetarPagamentoRecebimento(PagamentoRecebimento)
                                                   .SetarConvenio(Convenio)
                                                   .SetarObservacao(Observacao)
                                                   .SetarTroco(Troco);
        }

        public virtual void ReEfetivarEstoque(IEnumerable<ObjectId> estoques)
        {
            // Only cancelled or concluded records are processed; any other situation returns
            // without changes.
            if (!(Situacao is Cancelado) && !(Situacao is Concluido))
                return;

            var situacaoAtual = Situacao;

            // For a cancelled record the situation is set to Concluido for a moment, so the first
            // pass applies stock the way a concluded sale would. The original situation is then
            // restored and a second pass applies the cancellation effect. A concluded record gets
            // only the first pass.
            if (situacaoAtual is Cancelado)
                Situacao = new Concluido();
            
            AtualizarEstoqueItens(estoques);
            
            if (situacaoAtual is Cancelado)
            {
                Situacao = situacaoAtual;
                AtualizarEstoqueItens(estoques);
            }
        }

        private void AtualizarEstoqueItens(IEnumerable<ObjectId> estoques)
        {
            // Limited to product items whose EstoqueMovimentacao id is in the given set.
            // EstoqueMovimentacao must not be null on these items, and estoques is searched once
            // per item.
            foreach (var item in Itens.OfType<IItemDocumentoFiscalProduto>().Where(x => estoques.Contains(x.EstoqueMovimentacao.Id)))
            {
                item.Efetivar();
            }
        }

        public virtual decimal ObterValorTroco()
        {
            // Returns the stored change as set at construction.
            return this.Troco;
        }
    }
}
