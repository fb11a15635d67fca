/*
 * Fluent setters that turn loosely typed configuration values (Tipo) into typed value objects on
 * the factory's properties. Each setter uses an "as" cast to the kind it expects (ComboBox,
 * Boleano, Selecao, Decimal or Texto), wraps the extracted value in the matching value object,
 * stores it on a property and returns the same factory so calls can be chained. The setters share
 * no state with one another and need no particular call order. A later call on the same property
 * replaces the earlier value.
 */
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Entradas;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Gerais;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Saidas;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Tipos;
using Tipo = MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Tipos.Tipo;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes
{
    public partial class GrupoConfiguracaoFactory
    {

public virtual GrupoConfiguracaoFactory SetarTerceiroCriterioDesempateCotacao(Tipo terceiroCriterioDesempateCotacao)
{

// The "as" cast yields null both when the argument is null and when it is a different Tipo
// subtype, such as a Boleano passed where a ComboBox is expected.
var tValor  = terceiroCriterioDesempateCotacao as ComboBox;
// On a null or mismatched argument nothing is thrown and the property keeps whatever it held
// before, so a bad value is silently ignored and the chain goes on.
if (tValor == null)
return this;

// The combo's selection is read as an integer and wrapped, so the stored criterion is the option's
// numeric value rather than its display text.
TerceiroCriterioDesempateCotacao = new TerceiroCriterioDesempateCotacao(tValor.GetValueAsInt);
return this;}

public virtual GrupoConfiguracaoFactory SetarSolicitarEmissaoNfePessoaJuridica(Tipo solicitarEmissaoNfePessoaJuridica)
{

var tValor  = solicitarEmissaoNfePessoaJuridica as Boleano;
if (tValor == null)
return this;

SolicitarEmissaoNfePessoaJuridica = new SolicitarEmissaoNfePessoaJuridica(tValor.GetValueAsBool);
return this;}

public virtual GrupoConfiguracaoFactory SetarProdutoServicoConsumacaoMinima(Tipo produtoServicoConsumacaoMinima)
{

var tValor  = produtoServicoConsumacaoMinima as Selecao;
if (tValor == null)
return this;

// A Selecao holds two parts, a value and a display text, and both are passed on. This keeps the
// stored value object's identifier and caption together for later display.
ProdutoServicoConsumacaoMinima = new ProdutoServicoConsumacaoMinima(tValor.GetValueAsString, tValor.GetTextAsString);
return this;}

public virtual GrupoConfiguracaoFactory SetarDeliveryEntregaGratis(Tipo deliveryEntregaGratis)
{

var tValor  = deliveryEntregaGratis as Boleano;
if (tValor == null)
return this;

DeliveryEntregaGratis = new DeliveryEntregaGratis(tValor.GetValueAsBool);
return this;}

public virtual GrupoConfiguracaoFactory SetarValorMinimoDeliveryEntregaGratis(Tipo valorMinimoDeliveryEntregaGratis)
{

// Decimal here is the Tipo subtype matched by the cast; a value of any other kind leaves
// ValorMinimoDeliveryEntregaGratis as it was.
var tValor  = valorMinimoDeliveryEntregaGratis as Decimal;
if (tValor == null)
return this;

ValorMinimoDeliveryEntregaGratis = new ValorMinimoDeliveryEntregaGratis(tValor.GetValueAsDecimal);
return this;}

public virtual GrupoConfiguracaoFactory SetarImprimirPreVendaEmFolhaA4(Tipo imprimirPreVendaEmFolhaA4)
{

var tValor  = imprimirPreVendaEmFolhaA4 as Boleano;
if (tValor == null)
return this;

ImprimirPreVendaEmFolhaA4 = new ImprimirPreVendaEmFolhaA4(tValor.GetValueAsBool);
return this;}

public virtual GrupoConfiguracaoFactory SetarOrientacaoDanfeNfePdv(Tipo orientacaoDanfeNfePdv)
{

var tValor  = orientacaoDanfeNfePdv as ComboBox;
if (tValor == null)
return this;

OrientacaoDanfeNfePdv = new OrientacaoDanfeNfePdv(tValor.GetValueAsInt);
return this;}

public virtual GrupoConfiguracaoFactory SetarCouvertArtistico(Tipo couvertArtistico)
{

var tValor  = couvertArtistico as Decimal;
if (tValor == null)
return this;

CouvertArtistico = new CouvertArtistico(tValor.GetValueAsDecimal);
return this;}

public virtual GrupoConfiguracaoFactory SetarImprimirParcelamentoDavDavOs(Tipo imprimirParcelamentoDavDavOs)
{

var tValor  = imprimirParcelamentoDavDavOs as Boleano;
if (tValor == null)
return this;

ImprimirParcelamentoDavDavOs = new ImprimirParcelamentoDavDavOs(tValor.GetValueAsBool);
return this;}

public virtual GrupoConfiguracaoFactory SetarImprimirMarca(Tipo imprimirMarca)
{

var tValor  = imprimirMarca as Boleano;
if (tValor == null)
return this;

ImprimirMarca = new ImprimirMarca(tValor.GetValueAsBool);
return this;}

/// <summary>
/// The method name ends in Mobile, but the property written is ModalidadeFretePadrao. Any other
/// assignment to that property in the same chain overwrites this one, or is overwritten by it.
/// </summary>
public virtual GrupoConfiguracaoFactory SetarModalidadeFretePadraoMobile(Tipo modalidadeFretePadraoMobile)
{

var tValor  = modalidadeFretePadraoMobile as ComboBox;
if (tValor == null)
return this;

ModalidadeFretePadrao = new ModalidadeFretePadrao(tValor.GetValueAsInt);
return this;}

public virtual GrupoConfiguracaoFactory SetarTransportadoraPadraoMobile(Tipo transportadoraPadraoMobile)
{

var tValor  = transportadoraPadraoMobile as Selecao;
if (tValor == null)
return this;

// Like the freight setter above, this writes TransportadoraPadrao, keeping both the carrier's
// value and its text from the Selecao.
TransportadoraPadrao = new TransportadoraPadrao(tValor.GetValueAsString, tValor.GetTextAsString);
return this;}

public virtual GrupoConfiguracaoFactory SetarMostrarSomenteItensComQuantidadeSaldoPositiva(Tipo mostrarSomenteItensComQuantidadeSaldoPositiva)
{

var tValor  = mostrarSomenteItensComQuantidadeSaldoPositiva as Boleano;
if (tValor == null)
return this;

MostrarSomenteItensComQuantidadeSaldoPositiva = new MostrarSomenteItensComQuantidadeSaldoPositiva(tValor.GetValueAsBool);
return this;}

public virtual GrupoConfiguracaoFactory SetarSanearIMendesAutomaticamente(Tipo sanearIMendesAutomaticamente)
{

var tValor  = sanearIMendesAutomaticamente as Boleano;
if (tValor == null)
return this;

SanearIMendesAutomaticamente = new SanearIMendesAutomaticamente(tValor.GetValueAsBool);
return this;}

public virtual GrupoConfiguracaoFactory SetarImprimirPreferencialmenteNomeFantasia(Tipo imprimirPreferencialmenteNomeFantasia)
{

var tValor  = imprimirPreferencialmenteNomeFantasia as Boleano;
if (tValor == null)
return this;

ImprimirPreferencialmenteNomeFantasia = new ImprimirPreferencialmenteNomeFantasia(tValor.GetValueAsBool);
return this;}

public virtual GrupoConfiguracaoFactory SetarModeloEmailNotaFiscalEletronicaTransportadora(Tipo modeloEmailNotaFiscalEletronicaTransportadora)
{

var tValor  = modeloEmailNotaFiscalEletronicaTransportadora as Selecao;
if (tValor == null)
return this;

ModeloEmailNotaFiscalEletronicaTransportadora = new ModeloEmailNotaFiscalEletronicaTransportadora(tValor.GetValueAsString, tValor.GetTextAsString);
return this;}

public virtual GrupoConfiguracaoFactory SetarExibirTotalBrutoNosImpressos(Tipo exibirTotalBrutoNosImpressos)
{

var tValor  = exibirTotalBrutoNosImpressos as Boleano;
if (tValor == null)
return this;

ExibirTotalBrutoNosImpressos = new ExibirTotalBrutoNosImpressos(tValor.GetValueAsBool);
return this;}

public virtual GrupoConfiguracaoFactory SetarTokenPlacaFipe(Tipo tokenPlacaFipe)
{

// Only a Texto is accepted; the token is kept as a plain string, and an empty string is stored as
// given.
var tValor  = tokenPlacaFipe as Texto;
if (tValor == null)
return this;

TokenPlacaFipe = new TokenPlacaFipe(tValor.GetValueAsString);
return this;}
    }
}
