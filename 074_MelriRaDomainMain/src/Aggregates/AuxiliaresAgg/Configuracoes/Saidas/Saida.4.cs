/*
 * Holds a long run of Saida settings, a subclass of GrupoConfiguracao, as public virtual
 * properties, each backed by its own field and usually typed by a class of the same name. Every
 * getter returns its field as it is and every setter stores the incoming value, with no
 * validation, defaulting or null check along the way. Because the setters are protected, outside
 * code can only read these settings, and only Saida and types derived from it can assign them.
 * Each accessor carries MethodImplOptions.NoInlining, so the runtime makes a real call for every
 * read and write. Being virtual, any property can be overridden in a subclass, and that override
 * then decides what every caller reads.
 */
using System.Runtime.CompilerServices;
using MelriRa.Application.Main.Dto.Models.Auxiliares.Produto.Entrada;
using MongoDB.Bson.Serialization.Attributes;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Saidas
{
    public partial class Saida : GrupoConfiguracao
    {
        
        /// <summary>
        /// EspeciePagamentoPadrao is kept apart from EspeciePagamentoPadraoCte further down, which
        /// has a different type and its own field, so assigning one leaves the other as it was.
        /// </summary>
        public virtual EspeciePagamentoPadrao EspeciePagamentoPadrao { [MethodImpl(MethodImplOptions.NoInlining)] get { return BT0IdkrOH19; } [MethodImpl(MethodImplOptions.NoInlining)] protected set { BT0IdkrOH19 = value; } }
        
        /// <summary>
        /// The getter is only a field read, so any rule about which
        /// AdicionarTotaisPisCofinsObservacaoNFe values are allowed has to live in that type or in
        /// whatever assigns it, not in this accessor.
        /// </summary>
        public virtual AdicionarTotaisPisCofinsObservacaoNFe AdicionarTotaisPisCofinsObservacaoNFe { [MethodImpl(MethodImplOptions.NoInlining)] get { return YEpIdM3BNyR; } [MethodImpl(MethodImplOptions.NoInlining)] protected set { YEpIdM3BNyR = value; } }

        /// <summary>
        /// This setting and the two after it, for DAV OS and for orçamento, each have a separate
        /// type and field, so each one can be set without touching the others.
        /// </summary>
        public virtual IniciarDavComClienteConsumidor IniciarDavComClienteConsumidor { [MethodImpl(MethodImplOptions.NoInlining)] get { return aefIdbZorxQ; } [MethodImpl(MethodImplOptions.NoInlining)] protected set { aefIdbZorxQ = value; } }

        public virtual IniciarDavOsComClienteConsumidor IniciarDavOsComClienteConsumidor { [MethodImpl(MethodImplOptions.NoInlining)] get { return RlAIdGdKf53; } [MethodImpl(MethodImplOptions.NoInlining)] protected set { RlAIdGdKf53 = value; } }

        public virtual IniciarOrcamentoComClienteConsumidor IniciarOrcamentoComClienteConsumidor { [MethodImpl(MethodImplOptions.NoInlining)] get { return tOGIdo2Raqc; } [MethodImpl(MethodImplOptions.NoInlining)] protected set { tOGIdo2Raqc = value; } }

        /// <summary>
        /// UtilizarPainelMenuRapidoComoPadrao and UtilizarPainelPedidos, further down, are stored
        /// independently, and nothing in these accessors stops both from holding a value at once.
        /// </summary>
        public virtual UtilizarPainelMenuRapidoComoPadrao UtilizarPainelMenuRapidoComoPadrao { [MethodImpl(MethodImplOptions.NoInlining)] get { return jqJIdfa3ONy; } [MethodImpl(MethodImplOptions.NoInlining)] protected set { jqJIdfa3ONy = value; } }
        
        /// <summary>
        /// SolicitarImpressao is separate from SolicitarImpressaoTicketTroca below; the two share
        /// no field, so changing one never changes the other.
        /// </summary>
        public virtual SolicitarImpressao SolicitarImpressao { [MethodImpl(MethodImplOptions.NoInlining)] get { return FKKIdN6U4vr; } [MethodImpl(MethodImplOptions.NoInlining)] protected set { FKKIdN6U4vr = value; } }
        
        /// <summary>
        /// This setting and the next both refer to 40 columns in their names, but they have
        /// different types, so each is assigned and read on its own.
        /// </summary>
        public virtual ImprimirNotaPromissoria40Colunas ImprimirNotaPromissoria40Colunas { [MethodImpl(MethodImplOptions.NoInlining)] get { return YCMId5XYJ59; } [MethodImpl(MethodImplOptions.NoInlining)] protected set { YCMId5XYJ59 = value; } }

        public virtual ImprimirItemResumidoEm40Colunas ImprimirItemResumidoEm40Colunas { [MethodImpl(MethodImplOptions.NoInlining)] get { return s90IdKAKXrZ; } [MethodImpl(MethodImplOptions.NoInlining)] protected set { s90IdKAKXrZ = value; } }

        public virtual SequenciaDeliveryRestaurante SequenciaDeliveryRestaurante { [MethodImpl(MethodImplOptions.NoInlining)] get { return c04IdmgC8t2; } [MethodImpl(MethodImplOptions.NoInlining)] protected set { c04IdmgC8t2 = value; } }

        /// <summary>
        /// The two rodapé message settings, for the exchange ticket here and for the table-bill
        /// check further down, are separate fields with separate types.
        /// </summary>
        public virtual MensagemRodapeTicketTroca MensagemRodapeTicketTroca { [MethodImpl(MethodImplOptions.NoInlining)] get { return m3eId7lJvR0; } [MethodImpl(MethodImplOptions.NoInlining)] protected set { m3eId7lJvR0 = value; } }
        
        public virtual ExibirImagemProduto ExibirImagemProduto { [MethodImpl(MethodImplOptions.NoInlining)] get { return LOEIdCmjJeU; } [MethodImpl(MethodImplOptions.NoInlining)] protected set { LOEIdCmjJeU = value; } }
        
        /// <summary>
        /// The setter accepts any DescontarValorIcmsDesonerado value, including null for a
        /// reference type, because it performs no check before storing.
        /// </summary>
        public virtual DescontarValorIcmsDesonerado DescontarValorIcmsDesonerado { [MethodImpl(MethodImplOptions.NoInlining)] get { return eBRIdxOcFUs; } [MethodImpl(MethodImplOptions.NoInlining)] protected set { eBRIdxOcFUs = value; } }
        
        /// <summary>
        /// This setting and TrocoEstipuladoAlertar on the next property are stored separately, and
        /// no accessor keeps them consistent with each other, so any check that ties them together
        /// has to happen outside this class.
        /// </summary>
        public virtual AlertarUsuarioTrocoAcimaEstipulado AlertarUsuarioTrocoAcimaEstipulado { [MethodImpl(MethodImplOptions.NoInlining)] get { return Pa5Idpeg2qD; } [MethodImpl(MethodImplOptions.NoInlining)] protected set { Pa5Idpeg2qD = value; } }

        public virtual TrocoEstipuladoAlertar TrocoEstipuladoAlertar { [MethodImpl(MethodImplOptions.NoInlining)] get { return L9VIdWiXlny; } [MethodImpl(MethodImplOptions.NoInlining)] protected set { L9VIdWiXlny = value; } }

        public virtual UtilizarPainelPedidos UtilizarPainelPedidos { [MethodImpl(MethodImplOptions.NoInlining)] get { return IG8IdJDvSFL; } [MethodImpl(MethodImplOptions.NoInlining)] protected set { IG8IdJDvSFL = value; } }
        
        public virtual MensagemRodapeConferenciaMesaConta MensagemRodapeConferenciaMesaConta { [MethodImpl(MethodImplOptions.NoInlining)] get { return JDbId6jZaqa; } [MethodImpl(MethodImplOptions.NoInlining)] protected set { JDbId6jZaqa = value; } }

        /// <summary>
        /// This setting and the next one are the two automatic-opening options, and each is read
        /// and written only through its own accessor pair.
        /// </summary>
        public virtual AbrirPreVendaAutomaticamenteAoInformarCodigoBarras AbrirPreVendaAutomaticamenteAoInformarCodigoBarras { [MethodImpl(MethodImplOptions.NoInlining)] get { return x9rIddG2NOM; } [MethodImpl(MethodImplOptions.NoInlining)] protected set { x9rIddG2NOM = value; } }

        public virtual AbrirNotaManualAutomaticamenteAoLancarItem AbrirNotaManualAutomaticamenteAoLancarItem { [MethodImpl(MethodImplOptions.NoInlining)] get { return o9tIdlDamdh; } [MethodImpl(MethodImplOptions.NoInlining)] protected set { o9tIdlDamdh = value; } }

        public virtual ExigirConferenciaPagamentoNotaManual ExigirConferenciaPagamentoNotaManual { [MethodImpl(MethodImplOptions.NoInlining)] get { return ksWIdYqtpn2; } [MethodImpl(MethodImplOptions.NoInlining)] protected set { ksWIdYqtpn2 = value; } }

        /// <summary>
        /// The property is spelled SequenciaRpsNfse, but its type is SequenciaRpsNFSe; C# is
        /// case-sensitive, so callers must use the property's own casing.
        /// </summary>
        public virtual SequenciaRpsNFSe SequenciaRpsNfse { [MethodImpl(MethodImplOptions.NoInlining)] get { return S2FIdO59AfU; } [MethodImpl(MethodImplOptions.NoInlining)] protected set { S2FIdO59AfU = value; } }

        /// <summary>
        /// Unlike most settings here, the property name NaturezaOperacaoPadraoMobile differs from
        /// its type, NaturezaOperacaoPadrao.
        /// </summary>
        public virtual NaturezaOperacaoPadrao NaturezaOperacaoPadraoMobile { [MethodImpl(MethodImplOptions.NoInlining)] get { return wy6IdhHRIJg; } [MethodImpl(MethodImplOptions.NoInlining)] protected set { wy6IdhHRIJg = value; } }

        /// <summary>
        /// The inside-state and outside-state CFOP defaults are two properties with two types, so a
        /// caller has to choose which one to read.
        /// </summary>
        public virtual CfopPadraoNfeMobileDentroEstado CfopPadraoNfeMobileDentroEstado { [MethodImpl(MethodImplOptions.NoInlining)] get { return gSmIdqm7udt; } [MethodImpl(MethodImplOptions.NoInlining)] protected set { gSmIdqm7udt = value; } }

        public virtual CfopPadraoNfeMobileForaEstado CfopPadraoNfeMobileForaEstado { [MethodImpl(MethodImplOptions.NoInlining)] get { return LGWId1LZaT1; } [MethodImpl(MethodImplOptions.NoInlining)] protected set { LGWId1LZaT1 = value; } }

        /// <summary>
        /// This setting and CalcularPesoPrecoAutomaticoMdfe on the next property are the two MDF-e
        /// related settings in this run, and each has its own field.
        /// </summary>
        public virtual MunicipioCarregamentoPadraoMdfe MunicipioCarregamentoPadraoMdfe { [MethodImpl(MethodImplOptions.NoInlining)] get { return irDIdcdDRyj; } [MethodImpl(MethodImplOptions.NoInlining)] protected set { irDIdcdDRyj = value; } }

        public virtual CalcularPesoPrecoAutomaticoMdfe CalcularPesoPrecoAutomaticoMdfe { [MethodImpl(MethodImplOptions.NoInlining)] get { return LrsIdtTQerd; } [MethodImpl(MethodImplOptions.NoInlining)] protected set { LrsIdtTQerd = value; } }

        /// <summary>
        /// Reading ValidarEstoqueAoFaturar only returns the stored setting; the accessor itself
        /// performs no stock check.
        /// </summary>
        public virtual ValidarEstoqueAoFaturar ValidarEstoqueAoFaturar { [MethodImpl(MethodImplOptions.NoInlining)] get { return gs3IdBsw8QB; } [MethodImpl(MethodImplOptions.NoInlining)] protected set { gs3IdBsw8QB = value; } }

        public virtual QuantidadeLinhasAvancarEntreViasDoTef QuantidadeLinhasAvancarEntreViasDoTef { [MethodImpl(MethodImplOptions.NoInlining)] get { return Nv8IdPHxDhD; } [MethodImpl(MethodImplOptions.NoInlining)] protected set { Nv8IdPHxDhD = value; } }

        /// <summary>
        /// This setting and NumeroRegistroEstadualPadraoCte on the next property are independent
        /// CT-e defaults with separate fields.
        /// </summary>
        public virtual TermoAutorizacaoFretamentoPadraoCte TermoAutorizacaoFretamentoPadraoCte { [MethodImpl(MethodImplOptions.NoInlining)] get { return l7rId2WlJDT; } [MethodImpl(MethodImplOptions.NoInlining)] protected set { l7rId2WlJDT = value; } }
        
        public virtual NumeroRegistroEstadualPadraoCte NumeroRegistroEstadualPadraoCte { [MethodImpl(MethodImplOptions.NoInlining)] get { return kN3Id3TwGCv; } [MethodImpl(MethodImplOptions.NoInlining)] protected set { kN3Id3TwGCv = value; } }
        
        /// <summary>
        /// This setting and ValorEstipuladoSolicitarCashbackNfe on the next property form another
        /// flag-and-value pair by name, again with no link enforced between them here.
        /// </summary>
        public virtual SolicitarUtilizarCashbackAcimaValorEstipuladoNfe SolicitarUtilizarCashbackAcimaValorEstipuladoNfe { [MethodImpl(MethodImplOptions.NoInlining)] get { return kGLIdiAJKmH; } [MethodImpl(MethodImplOptions.NoInlining)] protected set { kGLIdiAJKmH = value; } }

        public virtual ValorEstipuladoSolicitarCashbackNfe ValorEstipuladoSolicitarCashbackNfe { [MethodImpl(MethodImplOptions.NoInlining)] get { return cFdId88yw6n; } [MethodImpl(MethodImplOptions.NoInlining)] protected set { cFdId88yw6n = value; } }

        public virtual ModeloEmailComprovanteEntrega ModeloEmailComprovanteEntrega { [MethodImpl(MethodImplOptions.NoInlining)] get { return kUZIdvZX2Wq; } [MethodImpl(MethodImplOptions.NoInlining)] protected set { kUZIdvZX2Wq = value; } }

        public virtual ContaPadraoConhecimentoTransporte ContaPadraoConhecimentoTransporte { [MethodImpl(MethodImplOptions.NoInlining)] get { return EADIduqHnfU; } [MethodImpl(MethodImplOptions.NoInlining)] protected set { EADIduqHnfU = value; } }

        /// <summary>
        /// The property name ends in Cte, but its type is
        /// EspeciePagamentoPadraoConhecimentoTransporte, which is different from the type of
        /// EspeciePagamentoPadrao above.
        /// </summary>
        public virtual EspeciePagamentoPadraoConhecimentoTransporte EspeciePagamentoPadraoCte { [MethodImpl(MethodImplOptions.NoInlining)] get { return JSKIdgS6o1f; } [MethodImpl(MethodImplOptions.NoInlining)] protected set { JSKIdgS6o1f = value; } }

        public virtual ImprimirItensVendidosFechamentoTurno ImprimirItensVendidosFechamentoTurno { [MethodImpl(MethodImplOptions.NoInlining)] get { return JZCIdSISHkI; } [MethodImpl(MethodImplOptions.NoInlining)] protected set { JZCIdSISHkI = value; } }

        /// <summary>
        /// The type is written as Ifood.Ifood, reaching the class through its namespace, because a
        /// bare Ifood in this position would name the namespace rather than the type.
        /// </summary>
        public virtual Ifood.Ifood Ifood { [MethodImpl(MethodImplOptions.NoInlining)] get { return AIxIdZhoRMv; } [MethodImpl(MethodImplOptions.NoInlining)] protected set { AIxIdZhoRMv = value; } }

        public virtual ImprimirEtiquetaVolumeEmPapelContinuo ImprimirEtiquetaVolumeEmPapelContinuo { [MethodImpl(MethodImplOptions.NoInlining)] get { return uqsId4KVWTe; } [MethodImpl(MethodImplOptions.NoInlining)] protected set { uqsId4KVWTe = value; } }

        public virtual UsarImpresso40ColunasControleEntrega UsarImpresso40ColunasControleEntrega { [MethodImpl(MethodImplOptions.NoInlining)] get { return iiWIdzjZCVl; } [MethodImpl(MethodImplOptions.NoInlining)] protected set { iiWIdzjZCVl = value; } }

        /// <summary>
        /// This setting and the two continuous-paper label settings around it are stored in
        /// separate fields, so each print option can be set independently.
        /// </summary>
        public virtual ImprimirViaEstabelecimentoCarneVendaPrazo ImprimirViaEstabelecimentoCarneVendaPrazo { [MethodImpl(MethodImplOptions.NoInlining)] get { return clFIlru0u98; } [MethodImpl(MethodImplOptions.NoInlining)] protected set { clFIlru0u98 = value; } }

        public virtual ImprimirEtiquetaObjetoEmPapelContinuo ImprimirEtiquetaObjetoEmPapelContinuo { [MethodImpl(MethodImplOptions.NoInlining)] get { return yFZIlykHZyT; } [MethodImpl(MethodImplOptions.NoInlining)] protected set { yFZIlykHZyT = value; } }

        public virtual CriarAgendamentoParaPrevisaoEntregaDavOs CriarAgendamentoParaPrevisaoEntregaDavOs { [MethodImpl(MethodImplOptions.NoInlining)] get { return wwAIlekZSPG; } [MethodImpl(MethodImplOptions.NoInlining)] protected set { wwAIlekZSPG = value; } }

        /// <summary>
        /// Whatever NumeroViasDelivery holds is returned exactly as it was stored, because the
        /// getter does no range check of its own.
        /// </summary>
        public virtual NumeroViasDelivery NumeroViasDelivery { [MethodImpl(MethodImplOptions.NoInlining)] get { return KVMIlIBdy8d; } [MethodImpl(MethodImplOptions.NoInlining)] protected set { KVMIlIBdy8d = value; } }

        public virtual SolicitarImpressaoTicketTroca SolicitarImpressaoTicketTroca { [MethodImpl(MethodImplOptions.NoInlining)] get { return cIHIlV6Yfoi; } [MethodImpl(MethodImplOptions.NoInlining)] protected set { cIHIlV6Yfoi = value; } }

        public virtual ImprimirValorCreditoTicketTroca ImprimirValorCreditoTicketTroca { [MethodImpl(MethodImplOptions.NoInlining)] get { return mojIlQlF4Wu; } [MethodImpl(MethodImplOptions.NoInlining)] protected set { mojIlQlF4Wu = value; } }

        /// <summary>
        /// The NFS-e and NF-e/NFC-e boleto-email settings are split into two properties, so
        /// enabling one leaves the other unchanged.
        /// </summary>
        public virtual EnviarBoletoNFSeNoMesmoEmail EnviarBoletoNFSeNoMesmoEmail { [MethodImpl(MethodImplOptions.NoInlining)] get { return O6wIlniJ71x; } [MethodImpl(MethodImplOptions.NoInlining)] protected set { O6wIlniJ71x = value; } }

        public virtual EnviarBoletoNFeNFCeNoMesmoEmail EnviarBoletoNFeNFCeNoMesmoEmail { [MethodImpl(MethodImplOptions.NoInlining)] get { return GrwIlsc71Q4; } [MethodImpl(MethodImplOptions.NoInlining)] protected set { GrwIlsc71Q4 = value; } }

        /// <summary>
        /// ValidadePadraoOrcamento and DiasPrazoPadraoDavDavOs on the next property are separate
        /// defaults, and neither accessor derives one from the other.
        /// </summary>
        public virtual ValidadePadraoOrcamento ValidadePadraoOrcamento { [MethodImpl(MethodImplOptions.NoInlining)] get { return wsxIlAis9qy; } [MethodImpl(MethodImplOptions.NoInlining)] protected set { wsxIlAis9qy = value; } }

        public virtual DiasPrazoPadraoDavDavOs DiasPrazoPadraoDavDavOs { [MethodImpl(MethodImplOptions.NoInlining)] get { return G5QIlDC7MwW; } [MethodImpl(MethodImplOptions.NoInlining)] protected set { G5QIlDC7MwW = value; } }

        public virtual DeveQuebrarLinhaDiscriminacaoServico DeveQuebrarLinhaDiscriminacaoServico { [MethodImpl(MethodImplOptions.NoInlining)] get { return r16IljyWWxK; } [MethodImpl(MethodImplOptions.NoInlining)] protected set { r16IljyWWxK = value; } }

        /// <summary>
        /// PontoDeSangria and ValorEstipuladoPontoDeSangria on the next property are written
        /// independently, so a value can be present without the other being set.
        /// </summary>
        public virtual PontoDeSangria PontoDeSangria { [MethodImpl(MethodImplOptions.NoInlining)] get { return g8dIlHDWetm; } [MethodImpl(MethodImplOptions.NoInlining)] protected set { g8dIlHDWetm = value; } }

        /// <summary>
        /// This is the last setting in this run, and its accessors follow the same protected-set,
        /// virtual, non-inlined pattern as all the others.
        /// </summary>
        public virtual ValorEstipuladoPontoDeSangria ValorEstipuladoPontoDeSangria { [MethodImpl(MethodImplOptions.NoInlining)] get { return WrhIlwxsrxT; } [MethodImpl(MethodImplOptions.NoInlining)] protected set { WrhIlwxsrxT = value; } }
    }
}
