/*
 * Builds the text of the PIS/COFINS fiscal notes for an order's items, turns mobile payments and
 * restaurant add-ons into payment items and item DTOs, and exposes a large set of internal static
 * helpers. Each helper takes the order, a person, a wallet or a consumer typed as object, casts
 * it, and reads or writes one member, or does one step of decimal arithmetic or text and reference
 * checking. The helpers share no state of their own: every read or write goes straight to the cast
 * instance, so a setter's effect is seen by the next getter on the same order. Every method here
 * is marked NoInlining, so the JIT keeps each one as its own call.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Enderecos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Juridicas.Emitentes;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesFederal.PISCOFINS;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.Contas;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Itens;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Saidas;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.DFe.Builders.CupomFiscalEletronico;
using MelriRa.Infrastructure.Crosscutting.DFe.CupomFiscalEletronico.Classes.CupomFiscalEletronico;
using MelriRa.Infrastructure.Crosscutting.Helper.Projections;
using MongoDB.Bson;


namespace MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.PedidosMobile
{
    public partial class PedidoMobile
    {
        /// <summary>
        /// Joins the distinct fiscal-interest notes of the items into one space-separated string,
        /// reading each item's sale or purchase PIS/COFINS according to its calculation origin.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual string ObterInformacaoInteresseFiscoPisCofins(IEnumerable<IItem> itens)
        {
            // A null list gives an empty string instead of an exception. An empty list also ends
            // with an empty string, because string.Join over no values returns "".
            if (HelperObject.IsNull(itens)) return string.Empty;
            // Only items that implement IItemDocumentoFiscalProduto and have origin Venda count
            // here, and their PISCOFINS is read. Each matching item must carry a non-null
            // PISCOFINS, or the note call throws. The query is lazy, so itens is first enumerated
            // when the Join below runs.
            IEnumerable<string> pisCofinsVenda = itens.Where(item => item is IItemDocumentoFiscalProduto itemVenda && itemVenda.OrigemCalculoPisCofins == enumOrigemCalculoPisCofins.Venda)
                .Select(item => (item as IItemDocumentoFiscalProduto).PISCOFINS)
                .Select(piscofins => piscofins.ObterInformacaoInteresseFisco()).Distinct();
            // Items with origin Compra read PISCOFINSCompra instead. An item with any other
            // origin, or one that does not implement the interface, adds nothing to either
            // sequence.
            IEnumerable<string> pisCofinsCompra =
                itens.Where(item => item is IItemDocumentoFiscalProduto compra && compra.OrigemCalculoPisCofins == enumOrigemCalculoPisCofins.Compra)
                    .Select(item => (item as IItemDocumentoFiscalProduto).PISCOFINSCompra)
                    .Select(pIsCofins => pIsCofins.ObterInformacaoInteresseFisco()).Distinct();
            // Sale notes come first, then purchase notes. The second Distinct removes a note that
            // appears in both, and the filter drops values that HelperObject.IsNotNull rejects.
            // Example: sale notes "A","B" and purchase notes "B" give "A B".
            return string.Join(" ", pisCofinsVenda.Concat(pisCofinsCompra).Distinct().Where(informacao => HelperObject.IsNotNull(informacao).IsTrue()));
        }


        /// <summary>
        /// The payment item is built with the order's current Total, so Total must already hold its
        /// final value when this is called. The order's PessoaRepositoryRead is passed along as
        /// well.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private ItemPagamento ConverterPagamentoMobileParaItem(IPedidoPagamentoMobile pedidoPagamento)
        {
            return new ItemPagamento(pedidoPagamento, Total, PessoaRepositoryRead);
        }

        /// <summary>
        /// Delegates to the add-on itself, passing this order and the fixed value 1.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private DetDto ConverterMobileParaAdicionalDto(PedidoItemRestauranteAdicionalMobile item)
        {
            return item.ConverterParaDetDto(this, 1);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void InicializarModulo() => EApERRCn7lwxH96xm2.UWCLusRusu9XBptpnw.LpkLpmZuu0l2H();

        /// <summary>
        /// Constant results, wrapped in methods so that callers can get true or false through a
        /// call.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool RetornarVerdadeiro() => true;

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool RetornarFalso() => false;

        /// <summary>
        /// pedido must be a PedidoMobile. Any other type throws InvalidCastException, and null
        /// makes the member access throw NullReferenceException. The same rule holds for every
        /// helper below that casts pedido.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static decimal ObterAcrescimo(object pedido) => ((PedidoMobile)pedido).Acrescimo;

        /// <summary>
        /// Decimal addition is always checked, so a sum beyond the decimal range throws
        /// OverflowException instead of wrapping.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static decimal Somar(decimal primeiro, decimal segundo) => primeiro + segundo;

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static decimal ObterAcrescimoDigitado(object pedido) => ((PedidoMobile)pedido).AcrescimoDigitado;

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static decimal ObterFrete(object pedido) => ((PedidoMobile)pedido).Frete;

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static decimal ObterTotalPago(object pedido) => ((PedidoMobile)pedido).TotalPago;

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static decimal ObterTotal(object pedido) => ((PedidoMobile)pedido).Total;

        /// <summary>
        /// Compares values, not scale: MaiorQue(10.5m, 10.50m) is false because the two are equal.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool MaiorQue(decimal primeiro, decimal segundo) => primeiro > segundo;

        /// <summary>
        /// Example: Subtrair(100m, 30m) gives 70m. A result below the decimal range throws
        /// OverflowException.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static decimal Subtrair(decimal primeiro, decimal segundo) => primeiro - segundo;

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool ObterConsumidorFinal(object pedido) => ((PedidoMobile)pedido).ConsumidorFinal;

        /// <summary>
        /// Returns the string property typed as object. Callers cast it back, and a null IdPedido
        /// comes back as null.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object ObterIdPedido(object pedido) => ((PedidoMobile)pedido).IdPedido;

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object ObterClienteNome(object pedido) => ((PedidoMobile)pedido).ClienteNome;

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object ObterClienteDocumento(object pedido) => ((PedidoMobile)pedido).ClienteDocumento;

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object ObterObservacao(object pedido) => ((PedidoMobile)pedido).Observacao;

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static decimal ObterDesconto(object pedido) => ((PedidoMobile)pedido).Desconto;

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static DateTime ObterDataHora(object pedido) => ((PedidoMobile)pedido).DataHora;

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static DateTime ObterDataPrevisaoEntrega(object pedido) => ((PedidoMobile)pedido).DataPrevisaoEntrega;

        /// <summary>
        /// Reference getters return the stored ObjectId unchanged. Use ReferenciaVazia to tell
        /// whether one is default or empty.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static ObjectId ObterClienteReferencia(object pedido) => ((PedidoMobile)pedido).ClienteReferencia;

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static ObjectId ObterTabelaPrecoReferencia(object pedido) => ((PedidoMobile)pedido).TabelaPrecoReferencia;

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static ObjectId ObterFormaPagamentoReferencia(object pedido) => ((PedidoMobile)pedido).FormaPagamentoReferencia;

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object ObterDadosVeiculo(object pedido) => ((PedidoMobile)pedido).DadosVeiculo;

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static ObjectId ObterVendedorReferencia(object pedido) => ((PedidoMobile)pedido).VendedorReferencia;

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static DateTime ObterDataValidade(object pedido) => ((PedidoMobile)pedido).DataValidade;

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int ObterModalidadeFreteCodigo(object pedido) => ((PedidoMobile)pedido).ModalidadeFreteCodigo;

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static ObjectId ObterTransportadoraReferencia(object pedido) => ((PedidoMobile)pedido).TransportadoraReferencia;

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object ObterObjetoMovimentacao(object pedido) => ((PedidoMobile)pedido).ObjetoMovimentacao;

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object ObterAnimalMovimentacao(object pedido) => ((PedidoMobile)pedido).AnimalMovimentacao;

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static ObjectId ObterTecnicoReferencia(object pedido) => ((PedidoMobile)pedido).TecnicoReferencia;

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool ObterComissaoSubsidiada(object pedido) => ((PedidoMobile)pedido).ComissaoSubsidiada;

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool ObterOrigemPedirMenu(object pedido) => ((PedidoMobile)pedido).OrigemPedirMenu;

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object ObterIdServidor(object pedido) => ((PedidoMobile)pedido).IdServidor;

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int ObterCodigoIndicadorDanfe(object pedido) => ((PedidoMobile)pedido).CodigoIndicadorDanfe;

        /// <summary>
        /// referencia must be a string or null, since a value of any other type throws
        /// InvalidCastException before parsing. The parsed result is whatever
        /// HelperObjectId.TryParseReferencia returns.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static ObjectId TentarConverterReferencia(object referencia) => HelperObjectId.TryParseReferencia((string)referencia);

        /// <summary>
        /// Setters write straight to the order's property, so later getters and Build see the new
        /// value.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void DefinirTransportadoraReferencia(object pedido, ObjectId value) => ((PedidoMobile)pedido).TransportadoraReferencia = value;

        /// <summary>
        /// Returns the result of the order's Build typed as object, using whatever state the
        /// setters left on the order.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object Construir(object pedido) => ((PedidoMobile)pedido).Build();

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void DefinirFrete(object pedido, decimal value) => ((PedidoMobile)pedido).Frete = value;

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void DefinirModalidadeFreteCodigo(object pedido, int value) => ((PedidoMobile)pedido).ModalidadeFreteCodigo = value;

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void DefinirConsumidorFinal(object pedido, bool value) => ((PedidoMobile)pedido).ConsumidorFinal= value;

        /// <summary>
        /// The cast to string lets null through as null. A non-string value throws
        /// InvalidCastException before anything is assigned.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void DefinirIdPedido(object pedido, object valor) => ((PedidoMobile)pedido).IdPedido = (string)valor;

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void DefinirClienteNome(object pedido, object valor) => ((PedidoMobile)pedido).ClienteNome = (string)valor;

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void DefinirClienteDocumento(object pedido, object valor) => ((PedidoMobile)pedido).ClienteDocumento = (string)valor;

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void DefinirObservacao(object pedido, object valor) => ((PedidoMobile)pedido).Observacao = (string)valor;

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void DefinirAcrescimo(object pedido, decimal value) => ((PedidoMobile)pedido).Acrescimo = value;

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void DefinirAcrescimoDigitado(object pedido, decimal value) => ((PedidoMobile)pedido).AcrescimoDigitado = value;

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void DefinirDesconto(object pedido, decimal value) => ((PedidoMobile)pedido).Desconto = value;

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void DefinirEspeciePagamentoCodigo(object pedido, int value) => ((PedidoMobile)pedido).EspeciePagamentoCodigo = value;

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void DefinirDataHora(object pedido, DateTime value) => ((PedidoMobile)pedido).DataHora = value;

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void DefinirDataPrevisaoEntrega(object pedido, DateTime value) => ((PedidoMobile)pedido).DataPrevisaoEntrega = value;

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void DefinirDataValidade(object pedido, DateTime value) => ((PedidoMobile)pedido).DataValidade = value;

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void DefinirClienteReferencia(object pedido, ObjectId value) => ((PedidoMobile)pedido).ClienteReferencia = value;

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void DefinirTabelaPrecoReferencia(object pedido, ObjectId value) => ((PedidoMobile)pedido).TabelaPrecoReferencia = value;

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void DefinirFormaPagamentoReferencia(object pedido, ObjectId value) => ((PedidoMobile)pedido).FormaPagamentoReferencia = value;

        /// <summary>
        /// Goes through HelperString.IsNullOrEmpty, while StringNulaOuVazia further down uses
        /// string.IsNullOrEmpty. Both require a string or null.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool TextoNuloOuVazio(object texto) => HelperString.IsNullOrEmpty((string)texto);

        /// <summary>
        /// Reads the static LivroCaixa.Id, so unlike the other getters it needs no order instance.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static ObjectId ObterIdLivroCaixa() => LivroCaixa.Id;

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void DefinirContaReferencia(object pedido, ObjectId value) => ((PedidoMobile)pedido).ContaReferencia = value;

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void DefinirVendedorReferencia(object pedido, ObjectId value) => ((PedidoMobile)pedido).VendedorReferencia = value;

        /// <summary>
        /// valor must be a DadosVeiculoMaquinaEquipamento or null. The two setters that follow use
        /// the same cast rule, each with its own type.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void DefinirDadosVeiculo(object pedido, object valor) => ((PedidoMobile)pedido).DadosVeiculo = (DadosVeiculoMaquinaEquipamento)valor;

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void DefinirObjetoMovimentacao(object pedido, object valor) => ((PedidoMobile)pedido).ObjetoMovimentacao = (ObjetoMovimentacaoMobile)valor;

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void DefinirAnimalMovimentacao(object pedido, object valor) => ((PedidoMobile)pedido).AnimalMovimentacao = (AnimalMovimentacaoMobile)valor;

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void DefinirTecnicoReferencia(object pedido, ObjectId value) => ((PedidoMobile)pedido).TecnicoReferencia = value;

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void DefinirComissaoSubsidiada(object pedido, bool value) => ((PedidoMobile)pedido).ComissaoSubsidiada = value;

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void DefinirOrigemPedirMenu(object pedido, bool value) => ((PedidoMobile)pedido).OrigemPedirMenu = value;

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void DefinirIdServidor(object pedido, object valor) => ((PedidoMobile)pedido).IdServidor = (string)valor;

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void DefinirCodigoIndicadorDanfe(object pedido, int value) => ((PedidoMobile)pedido).CodigoIndicadorDanfe = value;

        /// <summary>
        /// Returns the order's Cliente as object. The helpers that take pessoa expect it to be a
        /// Pessoa.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object ObterCliente(object pedido) => ((PedidoMobile)pedido).Cliente;

        /// <summary>
        /// pessoa must be a Pessoa. Any other type throws InvalidCastException.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool PessoaIsEstrangeiro(object pessoa) => ((Pessoa)pessoa).IsEstrangeiro;

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object ObterCarteiraPessoa(object pessoa) => ((Pessoa)pessoa).Carteira;

        /// <summary>
        /// carteira must be the Carteira type of the Pessoas.Carteiras namespace, named in full in
        /// the cast.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object ObterEnderecoPrincipal(object carteira) => ((MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Carteiras.Carteira)carteira).EnderecoPrincipal;

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object ObterIndicadorPresencaCompradorPedido(object pedido) => ((PedidoMobile)pedido).IndicadorPresencaComprador;

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object ObterIndicadorOperacaoConsumidorFinalPedido(object pedido) => ((PedidoMobile)pedido).IndicadorOperacaoConsumidorFinal;

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object ObterClassificacaoPessoa(object pessoa) => ((Pessoa)pessoa).Classificacao;

        /// <summary>
        /// Delegates to HelperObjectId.IsDefaultOrEmpty, so a default ObjectId and an empty one are
        /// both treated as no reference.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool ReferenciaVazia(ObjectId referencia) => HelperObjectId.IsDefaultOrEmpty(referencia);

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object ObterPessoaRepositoryRead(object pedido) => ((PedidoMobile)pedido).PessoaRepositoryRead;

        /// <summary>
        /// Starts a new consumer. The ComNome, ComDocumento and ComEndereco helpers then take it as
        /// their first argument.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object CriarConsumidor() => Consumidor.Criar();

        /// <summary>
        /// entidade can be any type derived from EntityBase, not only an order.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static ObjectId ObterIdEntidade(object entidade) => ((EntityBase)entidade).Id;

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool StringNulaOuVazia(object texto) => string.IsNullOrEmpty((string)texto);

        /// <summary>
        /// Returns whatever ComNome returns, so a chain of consumer helpers should pass that result
        /// on to the next call.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object ConsumidorComNome(object consumidor, object nome) => ((Consumidor)consumidor).ComNome((string)nome);

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object ConsumidorComDocumento(object consumidor, object documento) => ((Consumidor)consumidor).ComDocumento((string)documento);

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object ObterEmpresa(object pedido) => ((PedidoMobile)pedido).Empresa;

        /// <summary>
        /// Its result fits ConsumidorComEndereco below, which casts the address to EnderecoNacional
        /// and throws InvalidCastException for any other type.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object ObterEnderecoPrincipalNacional(object carteira) => ((MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Carteiras.Carteira)carteira).EnderecoPrincipalNacional;

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object ConsumidorComEndereco(object consumidor, object endereco) => ((Consumidor)consumidor).ComEndereco((EnderecoNacional)endereco);

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object ObterIndicadorOperacaoConsumidorFinalPessoa(object pessoa) => ((Pessoa)pessoa).IndicadorOperacaoConsumidorFinal;

        /// <summary>
        /// Calls the order's instance method with emitente cast to Emitente. Any other type throws
        /// InvalidCastException before the call.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object ObterIndicadorPresencaCompradorEmitente(object pedido, object emitente) => ((PedidoMobile)pedido).ObterIndicadorPresencaComprador((Emitente)emitente);
    }
}
