/*
 * Builds sales documents from a mobile order, either a quote or an auxiliary sales document that
 * is also a service order, by reading linked records from read repositories and passing them,
 * along with the order's own fields, into a MovimentacaoFactory fluent builder. Both methods share
 * the same opening steps: they resolve the freight modality, fall back to the configured default
 * customer when no customer id is set, and load the customer, seller and price table. Customer,
 * seller and technician are cloned before attachment. The service-order path also adds a
 * technician, an optional object and animal, a pending status entry, installments and a balcony
 * attendance, then runs CalcularValores on the finished document.
 */
using System;
using System.Collections.Generic;
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Objetos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TabelasPreco;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.FormasPagamento;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Atendimentos;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Itens;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Saidas;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Extensions;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Model.ModalidadesFrete;
using MelriRa.Infrastructure.Crosscutting.Model.Prioridades;
using MelriRa.Infrastructure.Crosscutting.Model.StatusDavOs;
using MelriRa.Infrastructure.Data.Core.Interfaces;
using MongoDB.Bson;

namespace MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.PedidosMobile
{
    public partial class PedidoMobile
    {
        /// <summary>
        /// Returns the quote built by MovimentacaoFactory; the final "as Orcamento" gives null if
        /// the factory produces any other type. As a side effect it can reset this order's
        /// ValorFrete to zero during the freight check.
        /// </summary>
        public virtual Orcamento CriarOrcamento()
        {
            // The payment method is looked up by id and passed to SetarFormaPagamento as loaded,
            // with no null check, so a missing record leaves the quote without a payment method.
            FormaPagamento meioPagamento = FormaPagamentoRepositoryRead.GetById(FormaPagamentoId);

            // Both branches yield TipoFrete's value. For example, TipoFrete 9 with ValorFrete 0
            // gives 9, TipoFrete 9 with ValorFrete 15 gives 9, and TipoFrete 1 gives 1.
            int modalidadeFrete = TipoFrete != 9 || !ValorFrete.Equals(decimal.Zero) ? TipoFrete : 9;

            // The factory receives the freight value first and then builds the modality for the
            // chosen code; the result is cast to ModalidadeFrete and later passed to
            // SetarModalidadeFrete even when it is null.
            var modalidadeFreteNegocio = (ModalidadeFrete)FluentFactory<ModalidadeFreteFactory>.Init()
                                                                                               .SetarValorFrete(ValorFrete)
                                                                                               .Criar(modalidadeFrete);

            // This writes to the order's own ValorFrete property rather than to a local variable,
            // so later reads of ValorFrete on this instance see zero whenever the modality is
            // missing or is SemFrete.
            if (modalidadeFreteNegocio == null || HelperObject.Is<SemFrete>(modalidadeFreteNegocio))
                ValorFrete = decimal.Zero;

            // An empty ObjectId means no customer was chosen, so the id of the configured
            // ClientePadrao is used; this requires ObterConfiguracao to return a configuration
            // with a non-null ClientePadrao.
            var clienteId = ClienteId == ObjectId.Empty
                                ? ConfiguracaoRepositoryRead.ObterConfiguracao().ClientePadrao.Id
                                : ClienteId;

            // The cast selects the IRepositoryRead<Pessoa> GetById overload; a null result reaches
            // SetarCliente as null instead of a clone.
            Pessoa pessoa = ((IRepositoryRead<Pessoa>)PessoaRepositoryRead).GetById(clienteId);

            // When no price table is found, SetarTabelaPreco receives null; otherwise a fresh
            // price table is built from its fields below.
            TabelaPreco tabelaPreco = TabelaPrecoRepositoryRead.GetById(TabelaPrecoId);

            Pessoa vendedor = ((IRepositoryRead<Pessoa>)PessoaRepositoryRead).GetById(VendedorId);

            // The same item list feeds both AdicionarItens and the PIS/COFINS tax information, so
            // both reflect the items built for the OrcamentoVenda type.
            var itens = CriarItensFactory(TipoMovimentacao.OrcamentoVenda);

            // The chain is cast to MovimentacaoFactory after SetarPedido so that AdicionarItens
            // and the later setters are available. Empresa.Clonar and Operador.Clonar are called
            // without null checks, so both must be set. The price table copy carries over id,
            // version, active flag, rounding and percentage, and marks it as a discount when its
            // Ajuste is a Desconto. Retirada is always the opposite of Entrega.
            return ((MovimentacaoFactory)FluentFactory<MovimentacaoFactory>.Init()
                                            .SetarAtivo(true)
                                            .SetarTipo(TipoMovimentacao.OrcamentoVenda)
                                            .SetarUsuario(Usuario)
                                            .SetarDataHoraEmissao(DataHora)
                                            .SetarDataValidade(DataValidade)
                                            .SetarEmpresa(Empresa.Clonar())
                                            .SetarPrioridade(FluentFactory<PrioridadeFactory>.Init().Criar(TipoPrioridade.Normal))
                                            .SetarOperador(Operador.Clonar())
                                            .SetarPedido(Pedido.ToString()))
                                            .AdicionarItens(itens)
                                            .SetarVendedor(vendedor != null ? vendedor.Clonar() : null)
                                            .SetarTabelaPreco(tabelaPreco == null
                                                                  ? null
                                                                  : ((EntityBaseFactory<TabelaPrecoFactory>)FluentFactory<TabelaPrecoFactory>.Init()
                                                                                                                                          .SetarDescricao(tabelaPreco.Descricao)
                                                                                                                                          .SetarCodigo(tabelaPreco.Codigo)
                                                                                                                                          .SetarPercentual(tabelaPreco.Ajuste.Percentual)
                                                                                                                                          .SetarArredondamento(tabelaPreco.Ajuste.Arredondamento)
                                                                                                                                          .SetarPadrao(tabelaPreco.Padrao)
                                                                                                                                          .SetarDesconto(HelperObject.Is<Desconto>(tabelaPreco.Ajuste)))
                                                                        .SetarId(tabelaPreco.Id)
                                                                        .SetarAtivo(tabelaPreco.Ativo)
                                                                        .SetarVersao(tabelaPreco.Versao)
                                                                        .Criar())
                                            .SetarInformacoesComplementares(InformacoesComplementares?.Trim())
                                            .SetarObservacao(Observacao?.Trim())
                                            .SetarCondicoesPagamento(CondicoesPagamento)
                                            .SetarDataPagamento(DataPagamento)
                                            .SetarRetirada(!Entrega)
                                            .SetarEntrega(Entrega)
                                            .SetarModalidadeFrete(modalidadeFreteNegocio)
                                            .SetarCliente(pessoa != null ? pessoa.Clonar() : null)
                                            .SetarFormaPagamento(meioPagamento)
                                            .SetarInformacaoInteresseFisco(ObterInformacaoInteresseFiscoPisCofins(itens))
                                            .Criar() as Orcamento;
        }

        /// <summary>
        /// Builds the auxiliary sales document and service order with the same freight, customer,
        /// seller and price table steps as CriarOrcamento, plus a technician, an optional object
        /// and animal, installments and a status history. Values are computed before the document
        /// is returned.
        /// </summary>
        public virtual DocumentoAuxiliarVendaOrdemServico CriarDocumentoAuxiliarVendaOrdemServico()
        {
            FormaPagamento meioPagamento = FormaPagamentoRepositoryRead.GetById(FormaPagamentoId);

            // As in CriarOrcamento, this evaluates to TipoFrete in every case.
            int modalidadeFrete = TipoFrete != 9 || !ValorFrete.Equals(decimal.Zero) ? TipoFrete : 9;

            var modalidadeFreteNegocio = (ModalidadeFrete)FluentFactory<ModalidadeFreteFactory>.Init()
                                                                                               .SetarValorFrete(ValorFrete)
                                                                                               .Criar(modalidadeFrete);

            // This resets the order's own ValorFrete, exactly as CriarOrcamento does, before the
            // document is built.
            if (modalidadeFreteNegocio == null || HelperObject.Is<SemFrete>(modalidadeFreteNegocio))
                ValorFrete = decimal.Zero;

            var clienteId = ClienteId == ObjectId.Empty
                                ? ConfiguracaoRepositoryRead.ObterConfiguracao().ClientePadrao.Id
                                : ClienteId;

            Pessoa pessoa = ((IRepositoryRead<Pessoa>)PessoaRepositoryRead).GetById(clienteId);

            TabelaPreco tabelaPreco = TabelaPrecoRepositoryRead.GetById(TabelaPrecoId);

            Pessoa vendedor = ((IRepositoryRead<Pessoa>)PessoaRepositoryRead).GetById(VendedorId);

            // The technician is loaded with the same Pessoa repository; a missing record leads to
            // SetarTecnico(null) further down.
            Pessoa tecnico = ((IRepositoryRead<Pessoa>)PessoaRepositoryRead).GetById(TecnicoId);

            // The items are created for the DocAuxVendaOrdemServico type and reused later for the
            // tax information.
            var itens = CriarItensFactory(TipoMovimentacao.DocAuxVendaOrdemServico);

            ObjetoMovimentacao objetoMovimentacao = null;

            // An object entry is built only when the order carries an ObjetoPedido, which then
            // requires its Objeto to be non-null for the id lookup.
            if (ObjetoPedido != null)
            {
                // The Objeto is reloaded from the repository by id, while defect, usage, notes and
                // accessories come from the order's own ObjetoPedido.
                Objeto objeto = ((IRepositoryRead<Objeto>)ObjetoRepositoryRead).GetById(ObjetoPedido.Objeto.Id);

                objetoMovimentacao = (ObjetoMovimentacao)FluentFactory<ObjetoMovimentacaoFactory>.Init()
                                                                                                .SetarDefeito(ObjetoPedido.Defeito)
                                                                                                .SetarFormaUso(ObjetoPedido.FormaUso)
                                                                                                .SetarObservacao(ObjetoPedido.Observacao)
                                                                                                .SetarObjeto(objeto)
                                                                                                .SetarAcessorios(ObjetoPedido.Acessorios)
                                                                                                .Criar();
            }

            AnimalMovimentacao animal = null;
            // The animal's three ids are converted to strings for the factory; the animal entry
            // stays null when the order has no AnimalMovimentacao.
            if (AnimalMovimentacao != null)
                animal = (AnimalMovimentacao)FluentFactory<AnimalMovimentacaoFactory>.Init()
                                                                                    .SetarClassificacaoRacaAnimal(AnimalMovimentacao.ClassificacaoRacaAnimalId.ToString())
                                                                                    .SetarTipoAnimal(AnimalMovimentacao.TipoAnimalId.ToString())
                                                                                    .SetarOperacaoPescuado(AnimalMovimentacao.OperacaoPescuadoId.ToString())
                                                                                    .Criar();

            // The first chain sets the opening data. The status history starts as Pendente,
            // stamped with DateTime.Now and the order's user. The validity date comes from
            // DataPrevisaoEntrega, and the opening time equals the emission time. The freight
            // modality is set here, before the cast, unlike in CriarOrcamento.
            var pedido = ((MovimentacaoFactory)FluentFactory<MovimentacaoFactory>.Init()
                                         .SetarAtivo(true)
                                         .SetarStatus(FluentFactory<HistoricoStatusDavOsFactory>.Init()
                                                                                               .SetarObservacao(string.Empty)
                                                                                               .SetarStatus(new Pendente())
                                                                                               .SetarDataHora(DateTime.Now)
                                                                                               .SetarUsuario(Usuario)
                                                                                               .Criar())
                                         .SetarTipo(TipoMovimentacao.DocAuxVendaOrdemServico)
                                         .SetarUsuario(Usuario)
                                         .SetarDataHoraEmissao(DataHora)
                                         .SetarDataValidade(DataPrevisaoEntrega)
                                         .SetarDataHoraAbertura(DataHora)
                                         .SetarEmpresa(Empresa.Clonar())
                                         .SetarPrioridade(FluentFactory<PrioridadeFactory>.Init().Criar(TipoPrioridade.Normal))
                                         .SetarOperador(Operador.Clonar())
                                         .SetarPedido(Pedido.ToString())
                                         .SetarParcelas(CriarParcelas())
                                         .SetarModalidadeFrete(modalidadeFreteNegocio))
                                         .AdicionarItens(itens)
                                         .SetarVendedor(vendedor != null ? vendedor.Clonar() : null)
                                         .SetarTabelaPreco(tabelaPreco == null
                                                               ? null
                                                               : ((EntityBaseFactory<TabelaPrecoFactory>)FluentFactory<TabelaPrecoFactory>.Init()
                                                                                                                                       .SetarDescricao(tabelaPreco.Descricao)
                                                                                                                                       .SetarCodigo(tabelaPreco.Codigo)
                                                                                                                                       .SetarPercentual(tabelaPreco.Ajuste.Percentual)
                                                                                                                                       .SetarArredondamento(tabelaPreco.Ajuste.Arredondamento)
                                                                                                                                       .SetarPadrao(tabelaPreco.Padrao)
                                                                                                                                       .SetarDesconto(HelperObject.Is<Desconto>(tabelaPreco.Ajuste)))
                                                                     .SetarId(tabelaPreco.Id)
                                                                     .SetarAtivo(tabelaPreco.Ativo)
                                                                     .SetarVersao(tabelaPreco.Versao)
                                                                     .Criar())
                                         .SetarInformacoesComplementares(InformacoesComplementares?.Trim())
                                         .SetarObservacao(Observacao?.Trim())
                                         .SetarCondicoesPagamento(CondicoesPagamento)
                                         .SetarDataPagamento(DataPagamento)
                                         .SetarRetirada(!Entrega)
                                         .SetarEntrega(Entrega)
                                         .SetarCliente(pessoa != null ? pessoa.Clonar() : null);

            // The object and animal lists are always passed to the builder, even when empty, so
            // the document gets an empty collection rather than none.
            var listaObjetoMovimentacao = new List<ObjetoMovimentacao>();

            if (objetoMovimentacao != null)
                listaObjetoMovimentacao.Add(objetoMovimentacao);

            var listaAnimalMovimentacao = new List<AnimalMovimentacao>();

            if (animal != null)
                listaAnimalMovimentacao.Add(animal);

            // The second chain adds objects, animals, a balcony attendance, the technician, the
            // tax information and the payment method. Priority is set to Normal a second time, and
            // the result is cast with "as", which yields null if the factory returns another type.
            var documentoAuxiliarVenda = ((MovimentacaoFactory)pedido).SetarObjetos(listaObjetoMovimentacao)
                                                                      .SetarAnimais(listaAnimalMovimentacao)
                                                                      .SetarAtendimento(FluentFactory<AtendimentoFactory>.Init().Criar(TipoAtendimento.Balcao))
                                                                      .SetarPrioridade(FluentFactory<PrioridadeFactory>.Init().Criar(TipoPrioridade.Normal))
                                                                      .SetarTecnico(tecnico != null ? tecnico.Clonar() : null)
                                                                      .SetarInformacaoInteresseFisco(ObterInformacaoInteresseFiscoPisCofins(itens))
                                                                      .SetarFormaPagamento(meioPagamento)
                                                                      .Criar() as DocumentoAuxiliarVendaOrdemServico;

            // Values are calculated only after every item, installment and freight setting is in
            // place, through the DocumentoAuxiliarVendaBase view of the document; a null document
            // here would fail inside this call.
            HelperObject.To<DocumentoAuxiliarVendaBase>(documentoAuxiliarVenda).CalcularValores();

            // The caller receives the document with its values already calculated, so it needs no
            // further CalcularValores call.
            return documentoAuxiliarVenda;
        }
    }
}
