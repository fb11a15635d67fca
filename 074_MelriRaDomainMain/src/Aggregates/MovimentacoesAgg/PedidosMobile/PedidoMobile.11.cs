/*
 * Static accessors that take untyped object arguments, cast each one to a concrete domain or DTO
 * type, and then read one property, write one property, or forward one call. They cover filling a
 * CFeDto with emitter, customer, delivery-address and additional-information data, and copying CFe
 * results into a MovimentacaoFactory. They also cover building a price table through
 * TabelaPrecoFactory, and reading vehicle data, movement sequences, configuration and emitter
 * flags. None of them keeps state: every value travels in through the parameters and out through
 * the return value or the setter. Each is marked NoInlining, so the JIT keeps it as its own call
 * and its own stack frame.
 */
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.SequenciaisMovimentacoes;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Juridicas;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Juridicas.Emitentes;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TabelasPreco;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.ModelosDocumentoFiscal;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.PessoasHistorico;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Saidas;
using MelriRa.Infrastructure.Crosscutting.DFe.CupomFiscalEletronico.Classes.CupomFiscalEletronico;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Model.Prioridades;
using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.Municipios;
using MongoDB.Bson;
using System;
using System.Runtime.CompilerServices;

namespace MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.PedidosMobile
{
    public partial class PedidoMobile
    {
        /// <summary>
        /// The (string)b cast lets null through and stores it; a b that is not a string throws
        /// InvalidCastException before the DTO is touched.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetIeEmitente(object a, object b) { ((CFeDto)a).IeEmitente = (string)b; }
        /// <summary>
        /// The value is returned typed as object, so it can go straight into a string setter such
        /// as SetImEmitente, which casts it back.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetRegistroMunicipal(object a) { return ((Juridica)a).RegistroMunicipal; }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetImEmitente(object a, object b) { ((CFeDto)a).ImEmitente = (string)b; }
        /// <summary>
        /// Requires a PessoaHistorico; the customer setters that follow cast their value back to
        /// string, so a Documento or Nome of another type would fail there.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetDocumentoPessoa(object a) { return ((PessoaHistorico)a).Documento; }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetDocumentoCliente(object a, object b) { ((CFeDto)a).DocumentoCliente = (string)b; }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetNomePessoa(object a) { return ((PessoaHistorico)a).Nome; }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetNomeCliente(object a, object b) { ((CFeDto)a).NomeCliente = (string)b; }
        /// <summary>
        /// Casts to PessoaHistoricoBase rather than PessoaHistorico, so any object deriving from
        /// that base is accepted. The EnderecoHistorico getters below need the returned object to
        /// be of that type.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetEnderecoEntrega(object a) { return ((PessoaHistoricoBase)a).EnderecoEntrega; }
        /// <summary>
        /// A null address throws NullReferenceException here rather than yielding an empty street.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetLogradouro(object a) { return ((EnderecoHistorico)a).Logradouro; }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetLogradouroEntrega(object a, object b) { ((CFeDto)a).LogradouroEntrega = (string)b; }
        /// <summary>
        /// Numero is returned as object and SetNumeroEntrega casts it with (string), so this
        /// pairing only works while Numero holds a string.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetNumeroEndereco(object a) { return ((EnderecoHistorico)a).Numero; }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetNumeroEntrega(object a, object b) { ((CFeDto)a).NumeroEntrega = (string)b; }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetBairro(object a) { return ((EnderecoHistorico)a).Bairro; }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetBairroEntrega(object a, object b) { ((CFeDto)a).BairroEntrega = (string)b; }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetComplemento(object a) { return ((EnderecoHistorico)a).Complemento; }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetComplementoEntrega(object a, object b) { ((CFeDto)a).ComplementoEntrega = (string)b; }
        /// <summary>
        /// Reads the name from the Municipio value object; the state is written separately through
        /// SetUfEntrega.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetNomeMunicipio(object a) { return ((Municipio)a).Nome; }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetMunicipioEntrega(object a, object b) { ((CFeDto)a).MunicipioEntrega = (string)b; }
        /// <summary>
        /// Takes the state abbreviation as an object that must be a string, for example the result
        /// of GetSiglaUf at the end of this class.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetUfEntrega(object a, object b) { ((CFeDto)a).UfEntrega = (string)b; }
        /// <summary>
        /// Unlike the plain setters, this passes the value through HelperString before returning
        /// it; a non-string argument throws at the cast.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object ToStringEmptyWhenNull(object a) { return HelperString.ToStringEmptyWhenNull((string)a); }
        /// <summary>
        /// Writes the text on the InfAdicDto itself; SetInformacaoAdicional below is what attaches
        /// such a DTO to the CFeDto.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetTextoInformacaoAdicional(object a, object b) { ((InfAdicDto)a).Texto = (string)b; }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetInformacaoAdicional(object a, object b) { ((CFeDto)a).InformacaoAdicional = (InfAdicDto)b; }
        /// <summary>
        /// The amount arrives as a typed decimal, so no unboxing happens and a wrong numeric type
        /// fails at compile time instead of at the cast.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetAcrescimoSubtotal(object a, decimal b) { ((CFeDto)a).AcrescimoSubtotal = b; }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetDescontoSubtotal(object a, decimal b) { ((CFeDto)a).DescontoSubtotal = b; }
        /// <summary>
        /// Date and time of issue are stored in two separate DateTime properties;
        /// GetDataHoraEmissao further down reads a third, combined one.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetDataEmissao(object a, DateTime b) { ((CFeDto)a).DataEmissao = b; }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetHoraEmissao(object a, DateTime b) { ((CFeDto)a).HoraEmissao = b; }
        /// <summary>
        /// The serial number is returned as object and SetarNumeroFabricacaoSatFactory casts it
        /// back to string before handing it to the factory.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetNumeroSerie(object a) { return ((CFeDto)a).NumeroSerie; }
        /// <summary>
        /// Forwards to the factory's SetarNumeroFabricaoSat and returns that call's result typed as
        /// object.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object SetarNumeroFabricacaoSatFactory(object a, object b) { return ((MovimentacaoFactory)a).SetarNumeroFabricaoSat((string)b); }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetChaveAcesso(object a) { return ((CFeDto)a).ChaveAcesso; }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object SetarChaveAcessoFactory(object a, object b) { return ((MovimentacaoFactory)a).SetarChaveAcesso((string)b); }
        /// <summary>
        /// NumeroExtrato is an int while SetarNumeroFactory takes a long, so an extract number such
        /// as 123 widens implicitly to 123L when passed on.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int GetNumeroExtrato(object a) { return ((CFeDto)a).NumeroExtrato; }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object SetarNumeroFactory(object a, long numero) { return ((MovimentacaoFactory)a).SetarNumero(numero); }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static DateTime GetDataHoraEmissao(object a) { return ((CFeDto)a).DataHoraEmissao; }
        /// <summary>
        /// The model must be a ModeloDocumentoFiscal; null passes the cast and reaches the factory
        /// unchanged.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object SetarModeloFactory(object a, object b) { return ((MovimentacaoFactory)a).SetarModelo((ModeloDocumentoFiscal)b); }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetXmlTexto(object a) { return ((CFeDto)a).XmlTexto; }
        /// <summary>
        /// Carries the XML text read by GetXmlTexto into the factory as a string.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object SetarXmlTextoFactory(object a, object b) { return ((MovimentacaoFactory)a).SetarXmlTexto((string)b); }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static decimal GetAcrescimoSubtotal(object a) { return ((CFeDto)a).AcrescimoSubtotal; }
        /// <summary>
        /// The InfAdicDto read here is what GetTextoInformacaoAdicional expects; a null
        /// InformacaoAdicional makes that getter throw NullReferenceException.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetInformacaoAdicional(object a) { return ((CFeDto)a).InformacaoAdicional; }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetTextoInformacaoAdicional(object a) { return ((InfAdicDto)a).Texto; }
        /// <summary>
        /// Example: format "{0}/{1}/{2}" with 1, 2, 3 gives "1/2/3". A null format throws
        /// ArgumentNullException, and a placeholder {3} or higher throws FormatException.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object FormatTresArgumentos(object a, object b, object c, object d) { return string.Format((string)a, b, c, d); }
        /// <summary>
        /// Reads through the read-side repository interface, keyed by sequence type and the
        /// company's ObjectId.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object ObterSequenciaPorEmpresa(object a, TipoSequenciaMovimentacao tipoSequenciaMovimentacao, ObjectId empresaReferencia) { return ((ISequenciaMovimentacaoRepositoryRead)a).ObterPorEmpresa(tipoSequenciaMovimentacao, empresaReferencia); }
        /// <summary>
        /// Reads the write-side repository from a PedidoMobile instance passed as object, so this
        /// static helper can reach instance state.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetSequenciaMovimentacaoRepositoryWrite(object a) { return ((PedidoMobile)a).SequenciaMovimentacaoRepositoryWrite; }
        /// <summary>
        /// Calls Proximo on the write repository, which returns the sequence value as a long.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static long ProximaSequencia(object a, ObjectId id) { return ((ISequenciaMovimentacaoRepositoryWrite)a).Proximo(id); }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetRazaoSocialVeiculo(object a) { return ((DadosVeiculoMaquinaEquipamento)a).RazaoSocial; }
        /// <summary>
        /// Returns true for null, "" and whitespace-only strings such as "  ", so one check covers
        /// all three cases.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool IsNullOrWhiteSpace(object a) { return string.IsNullOrWhiteSpace((string)a); }
        /// <summary>
        /// Example: format "Placa: {0}" with argument "ABC" gives "Placa: ABC"; a null argument is
        /// written as an empty string.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object FormatUmArgumento(object a, object b) { return string.Format((string)a, b); }
        /// <summary>
        /// string.Concat treats a null operand as empty, so Concatenar("a", null) gives "a" and two
        /// nulls give "".
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object Concatenar(object a, object b) { return string.Concat((string)a, (string)b); }
        /// <summary>
        /// The vehicle getters below each return one field of DadosVeiculoMaquinaEquipamento; they
        /// throw NullReferenceException when the data object is null.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetInscricaoEstadualVeiculo(object a) { return ((DadosVeiculoMaquinaEquipamento)a).InscricaoEstadual; }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetCnpjVeiculo(object a) { return ((DadosVeiculoMaquinaEquipamento)a).Cnpj; }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetCpfVeiculo(object a) { return ((DadosVeiculoMaquinaEquipamento)a).Cpf; }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetPlacaVeiculo(object a) { return ((DadosVeiculoMaquinaEquipamento)a).Placa; }
        /// <summary>
        /// Mileage is returned as a typed decimal rather than as object, as is Horimetro below.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static decimal GetQuilometragemVeiculo(object a) { return ((DadosVeiculoMaquinaEquipamento)a).Quilometragem; }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetUnidadeConsumidoraVeiculo(object a) { return ((DadosVeiculoMaquinaEquipamento)a).UnidadeConsumidora; }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static decimal GetHorimetroVeiculo(object a) { return ((DadosVeiculoMaquinaEquipamento)a).Horimetro; }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetObservacaoVeiculo(object a) { return ((DadosVeiculoMaquinaEquipamento)a).Observacao; }
        /// <summary>
        /// The fully qualified name pins the cast to AuxiliaresAgg.Configuracoes.Saidas.Saida.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetTransportadoraPadrao(object a) { return ((AuxiliaresAgg.Configuracoes.Saidas.Saida)a).TransportadoraPadrao; }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object SetarDataHoraPrevisaoFactory(object a, DateTime dataHoraPrevisao) { return ((MovimentacaoFactory)a).SetarDataHoraPrevisao(dataHoraPrevisao); }
        /// <summary>
        /// Builds a Prioridade from an int through PrioridadeFactory; SetarPrioridadeFactory then
        /// casts the result back to Prioridade.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object CriarPrioridade(object a, int b) { return ((PrioridadeFactory)a).Criar(b); }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object SetarPrioridadeFactory(object a, object b) { return ((MovimentacaoFactory)a).SetarPrioridade((Prioridade)b); }
        /// <summary>
        /// The seller is passed as a PessoaHistorico snapshot, the same type the customer getters
        /// above read.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object SetarVendedorFactory(object a, object b) { return ((MovimentacaoFactory)a).SetarVendedor((PessoaHistorico)b); }
        /// <summary>
        /// The getters from here on read an existing TabelaPreco and its operation, and the setters
        /// write the same fields into a TabelaPrecoFactory.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetDescricaoTabelaPreco(object a) { return ((CadastrosAgg.TabelasPreco.TabelaPreco)a).Descricao; }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object SetarDescricaoTabelaPreco(object a, object b) { return ((TabelaPrecoFactory)a).SetarDescricao((string)b); }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static TipoItensTabelaPreco GetTipoItensTabelaPreco(object a) { return ((CadastrosAgg.TabelasPreco.TabelaPreco)a).TipoItensTabelaPreco; }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object SetarTipoItensTabelaPreco(object a, TipoItensTabelaPreco tipoItensTabelaPreco) { return ((TabelaPrecoFactory)a).SetarTipoItensTabelaPreco(tipoItensTabelaPreco); }
        /// <summary>
        /// Operacao is returned as object; the two getters after it cast it to ITipoOperacao, so it
        /// must implement that interface.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetOperacaoTabelaPreco(object a) { return ((CadastrosAgg.TabelasPreco.TabelaPreco)a).Operacao; }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static BaseCalculoTabelaPreco GetBaseCalculoTabelaPreco(object a) { return ((ITipoOperacao)a).BaseCalculoTabelaPreco; }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object SetarBaseCalculoTabelaPreco(object a, BaseCalculoTabelaPreco baseCalculo) { return ((TabelaPrecoFactory)a).SetarBaseCalculo(baseCalculo); }
        /// <summary>
        /// Percentual comes from the operation, not the table; SetarPercentualTabelaPreco stores it
        /// as the factory's percentage.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static decimal GetPercentualOperacao(object a) { return ((ITipoOperacao)a).Percentual; }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object SetarPercentualTabelaPreco(object a, decimal percentual) { return ((TabelaPrecoFactory)a).SetarPercentual(percentual); }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static decimal GetPercentualComissaoTabelaPreco(object a) { return ((CadastrosAgg.TabelasPreco.TabelaPreco)a).PercentualComissao; }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object SetarPercentualComissaoTabelaPreco(object a, decimal percentualComissao) { return ((TabelaPrecoFactory)a).SetarPercentualComissao(percentualComissao); }
        /// <summary>
        /// Takes the flag as a typed bool; there is no matching getter in this class.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object SetarTabelaPrecoDescontoFactory(object a, bool tabelaPrecoDesconto) { return ((TabelaPrecoFactory)a).SetarTabelaPrecoDesconto(tabelaPrecoDesconto); }
        /// <summary>
        /// Ativo is read through the Entity base type and Versao through EntityVersao, so any
        /// entity deriving from them is accepted.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool GetAtivo(object a) { return ((Entity)a).Ativo; }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static TimeSpan GetVersao(object a) { return ((EntityVersao)a).Versao; }
        /// <summary>
        /// Criar is called on the factory and its result returned as object;
        /// SetarTabelaPrecoFactory casts it back to TabelaPreco.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object CriarTabelaPreco(object a) { return ((TabelaPrecoFactory)a).Criar(); }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object SetarTabelaPrecoFactory(object a, object b) { return ((MovimentacaoFactory)a).SetarTabelaPreco((CadastrosAgg.TabelasPreco.TabelaPreco)b); }
        /// <summary>
        /// Decimal in and out with no cast; the rounding itself is done by HelperDecimal.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static decimal ArredondarParaDuasCasasDecimais(decimal a) { return HelperDecimal.ArredondarParaDuasCasasDecimais(a); }
        /// <summary>
        /// The two origin flags are typed bools passed straight to the factory.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object SetarOrigemMobileFactory(object a, bool origemMobile) { return ((MovimentacaoFactory)a).SetarOrigemMobile(origemMobile); }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object SetarOrigemPedirMenuFactory(object a, bool origemPedirMenu) { return ((MovimentacaoFactory)a).SetarOrigemPedirMenu(origemPedirMenu); }
        /// <summary>
        /// The fully qualified name fixes the cast to
        /// FinanceirosAgg.FormasPagamento.FormaPagamento.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object SetarFormaPagamentoFactory(object a, object b) { return ((MovimentacaoFactory)a).SetarFormaPagamento((FinanceirosAgg.FormasPagamento.FormaPagamento)b); }
        /// <summary>
        /// Calls a void method, so nothing is returned; it works on any object deriving from
        /// DocumentoAuxiliarVendaBase.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void AjustarValorPagamentoRecebimentoDocumento(object a) { ((DocumentoAuxiliarVendaBase)a).AjustarValorPagamentoRecebimento(); }
        /// <summary>
        /// Both emitter flags are read as typed bools from an Emitente.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool GetIsEcommerce(object a) { return ((Emitente)a).IsEcommerce; }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool GetNaoPresencialOutros(object a) { return ((Emitente)a).NaoPresencialOutros; }
        /// <summary>
        /// Reads Sigla from the crosscutting UF value object, whose full name is spelled out
        /// because its namespace is not imported.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetSiglaUf(object a) { return ((MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.UFs.UF)a).Sigla; }
    }
}
