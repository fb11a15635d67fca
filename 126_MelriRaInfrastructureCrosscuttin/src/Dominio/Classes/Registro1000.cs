/*
 * Models one accounting-export record of type "1000": a large set of fiscal fields, thirteen
 * child-record collections, and a method that turns the record's own fields into one text line.
 * Records are built fluently. Criar returns an empty object, and each Com method writes its value
 * onto the instance it is called on and then calls Build. Build copies all stored state into a new
 * instance through the private all-fields constructor. Four outputs are derived rather than
 * stored: the freight letter, the issuer letter, the import document type and the service type.
 * ObterLinha joins the formatted fields in a fixed order through Formatos and ends the line with
 * Formatos.Delimitador.
 */
using System;
using System.Collections.Generic;
using MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.Dominio.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Interfaces;

namespace MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.Dominio.Classes
{
    /// <summary>
    /// Every property has a protected setter and both constructors are private. Code outside the
    /// class therefore changes a record only through the Com methods, and each of them returns a
    /// Registro1000 instead of void so calls can be chained.
    /// </summary>
    public class Registro1000 : IRegistro
    {
        /// <summary>
        /// Kept private because the public ModalidadeFrete property exposes it only as a letter.
        /// Before ComModalidadeFrete is called it holds the enum's zero value, and that value goes
        /// through the same Cif/Fob/other mapping as any other.
        /// </summary>
        private ModalidadeFrete _modalidadeFrete;
        /// <summary>
        /// A record from Criar starts with false here, so EmitenteNotaFiscal reads "T" until
        /// ComEmissaoPropria(true) is called.
        /// </summary>
        private bool _emissaoPropria;
        /// <summary>
        /// Never written to the line directly. Its only effect on the output is through
        /// TipoServico, which compares it with "5".
        /// </summary>
        private string _modelo;

        /// <summary>
        /// Used only by Criar. Every member starts at its type default: strings and child
        /// collections null, numbers 0, dates DateTime.MinValue and enums their zero value.
        /// </summary>
        private Registro1000()
        {
        }

        /// <summary>
        /// Used only by Build. The parameter order must match Build's argument list exactly. Many
        /// neighbouring parameters share a type (string, decimal, DateTime, IEnumerable), so
        /// swapping two of them in either list still compiles and silently moves a value into the
        /// wrong field. The private backing fields _modelo, _modalidadeFrete and _emissaoPropria
        /// are parameters too, so derived outputs survive every rebuild.
        /// </summary>
        private Registro1000(string codigoespecies, string inscricaofornecedor, string codigoexclusaodief,
            string codigoacumulador, int cfop, string segmento, long numerodocumento, string serie,
            long numerodocumentofinal, DateTime dataentrada, DateTime dataemissao, decimal valorcontabil,
            decimal valorexclusaodief, string observacao, string cfopestendidose, string codigotransferenciacreditors,
            string codigorecolhimentoissretido, string codigorecolhimentoirrf, string codigoobservacao,
            DateTime datavistonotastranscreditoicms, string fatogeradorcrf, string fatogeradorirrf, decimal valorfrete,
            decimal valorseguro, decimal valordespesas, decimal valorpis, string codigoidentificaantecipacaotriburaria,
            decimal valorcofins, decimal valorcalculadodarenota, decimal aliquotavalorcalculadodarenota,
            decimal valorbasecalculoicmsst, decimal entradascujasaidaisenta, decimal outrasentradasisentas,
            decimal valortransporteincluidobase, string codigoresarcimento, decimal valorprodutos, int municipioorigem,
            SituacaoDoDocumentoFiscalDominio situacaoDoDocumentoFiscalDominio, string modelo,
            string codigosituacaotributaria, string subserie, string inscricaoestadualfornecedor,
            string inscricaomunicipalfornecedor, string codigooperacaoprestacao, decimal valordeduzidoreceitatributavel,
            DateTime competencia, string operacao, string numeroparecerfiscal, DateTime dataparecerfiscal,
            string numerodeclaracaoimportacao, string possuibeneficiofiscal, string chavenotafiscaleletronica,
            string codigorecolhimentofethab, string responsavelrecolhimentofethab, int cfopdocumentofiscal,
            TipoCte tipocte, string ctereferencia, string modalidadeimportacao,
            string codigoinformacaocomplementar, string informacaocomplementar, string classeconsumo,
            string tipoligacao, string grupotensao, string tipoassinante, string kwhconsumido,
            decimal valorfornecidoconsumidogasenergiaeletrica, decimal valorcobradoterceiros,
            string numeroatoconcessoriodrawback, string naturezafretepiscofins, int cstpiscofins,
            string basecreditopiscofins, decimal valorservicositenspiscofins, decimal basecalculopiscofins,
            decimal aliquotapis, decimal aliquotacofins, string chavenfse, string numeroprocessoatoconcessorio,
            string origemprocesso, DateTime dataescrituracao, string cfps, string naturezareceitapiscofins,
            string cstipi, string lancamentoscp, string municipiodestino, decimal pedagio, decimal ipi, decimal icmsst,
            string tiposervicoefdreinf, ModalidadeFrete modalidadeFrete, bool emissaoPropria,
            IEnumerable<Registro1010> registro1010, IEnumerable<Registro1020> registro1020,
            IEnumerable<Registro1030> registro1030, IEnumerable<Registro1060> registro1060,
            IEnumerable<Registro1081> registro1081, IEnumerable<Registro1082> registro1082,
            IEnumerable<Registro1090> registro1090, IEnumerable<Registro1097> registro1097,
            IEnumerable<Registro1120> registro1120, IEnumerable<Registro1200> registro1200,
            IEnumerable<Registro1300> registro1300, IEnumerable<Registro1330> registro1330,
            IEnumerable<Registro1500> registro1500)
        {
            // Parameter and property names differ slightly in a few places (codigoespecies to
            // CodigoEspecie, for example), so when editing, match by position rather than by
            // spelling.
            CodigoEspecie = codigoespecies;
            InscricaoFornecedor = inscricaofornecedor;
            CodigoExclusaoDief = codigoexclusaodief;
            CodigoAcumulador = codigoacumulador;
            Cfop = cfop;
            Segmento = segmento;
            NumeroDocumento = numerodocumento;
            Serie = serie;
            NumeroDocumentoFinal = numerodocumentofinal;
            DataEntrada = dataentrada;
            DataEmissao = dataemissao;
            ValorContabil = valorcontabil;
            ValorExclusaoDief = valorexclusaodief;
            Observacao = observacao;
            CfopEstendidoSE = cfopestendidose;
            CodigoTransferenciaCreditoRS = codigotransferenciacreditors;
            CodigoRecolhimentoIssRetido = codigorecolhimentoissretido;
            CodigoRecolhimentoIrrf = codigorecolhimentoirrf;
            CodigoObservacao = codigoobservacao;
            DataVistoNotasTransCreditoIcms = datavistonotastranscreditoicms;
            FatoGeradorCrf = fatogeradorcrf;
            FatoGeradorIrrf = fatogeradorirrf;
            ValorFrete = valorfrete;
            ValorSeguro = valorseguro;
            ValorDespesas = valordespesas;
            ValorPis = valorpis;
            CodigoIdentificaAntecipacaoTributaria = codigoidentificaantecipacaotriburaria;
            ValorCofins = valorcofins;
            ValorCalculadoDareNota = valorcalculadodarenota;
            AliquotaValorCalculadoDareNota = aliquotavalorcalculadodarenota;
            ValorBaseCalculoIcmsSt = valorbasecalculoicmsst;
            EntradasCujaSaidaIsenta = entradascujasaidaisenta;
            OutrasEntradasIsentas = outrasentradasisentas;
            ValorTransporteIncluidoBase = valortransporteincluidobase;
            CodigoResarcimento = codigoresarcimento;
            ValorProdutos = valorprodutos;
            MunicipioOrigem = municipioorigem;
            // The situation argument sits between municipioorigem and modelo in the parameter
            // list, so SituacaoNota is assigned here and not where its property is declared
            // further down.
            SituacaoNota = situacaoDoDocumentoFiscalDominio;
            // Copies the model code so a rebuilt instance keeps the value TipoServico reads.
            _modelo = modelo;
            CodigoSituacaoTributaria = codigosituacaotributaria;
            SubSerie = subserie;
            InscricaoEstadualFornecedor = inscricaoestadualfornecedor;
            InscricaoMunicipalFornecedor = inscricaomunicipalfornecedor;
            CodigoOperacaoPrestacao = codigooperacaoprestacao;
            ValorDeduzidoReceitaTributavel = valordeduzidoreceitatributavel;
            Competencia = competencia;
            Operacao = operacao;
            NumeroParecerFiscal = numeroparecerfiscal;
            DataParecerFiscal = dataparecerfiscal;
            NumeroDeclaracaoImportacao = numerodeclaracaoimportacao;
            PossuiBeneficioFiscal = possuibeneficiofiscal;
            ChaveNotaFiscalEletronica = chavenotafiscaleletronica;
            CodigoRecolhimentoFethab = codigorecolhimentofethab;
            ResponsavelRecolhimentoFethab = responsavelrecolhimentofethab;
            CfopDocumentoFiscal = cfopdocumentofiscal;
            TipoCte = tipocte;
            CteReferencia = ctereferencia;
            ModalidadeImportacao = modalidadeimportacao;
            CodigoInformacaoComplementar = codigoinformacaocomplementar;
            InformacaoComplementar = informacaocomplementar;
            ClasseConsumo = classeconsumo;
            TipoLigacao = tipoligacao;
            GrupoTensao = grupotensao;
            TipoAssinante = tipoassinante;
            KwhConsumido = kwhconsumido;
            ValorFornecidoConsumidoGasEnergiaEletrica = valorfornecidoconsumidogasenergiaeletrica;
            ValorCobradoTerceiros = valorcobradoterceiros;
            NumeroAtoConcessorioDrawback = numeroatoconcessoriodrawback;
            NaturezaFretePisCofins = naturezafretepiscofins;
            CstPisCofins = cstpiscofins;
            BaseCreditoPisCofins = basecreditopiscofins;
            ValorServicosItensPisCofins = valorservicositenspiscofins;
            BaseCalculoPisCofins = basecalculopiscofins;
            AliquotaPis = aliquotapis;
            AliquotaCofins = aliquotacofins;
            ChaveNFSe = chavenfse;
            NumeroProcessoAtoConcessorio = numeroprocessoatoconcessorio;
            OrigemProcesso = origemprocesso;
            DataEscrituracao = dataescrituracao;
            Cfps = cfps;
            NaturezaReceitaPisCofins = naturezareceitapiscofins;
            CstIpi = cstipi;
            LancamentoScp = lancamentoscp;
            MunicipioDestino = municipiodestino;
            Pedagio = pedagio;
            Ipi = ipi;
            IcmsST = icmsst;
            TipoServicoEfdReinf = tiposervicoefdreinf;
            // Both backing fields are carried over here so the rebuilt copy derives the same
            // freight and issuer letters as the instance it came from.
            _modalidadeFrete = modalidadeFrete;
            _emissaoPropria = emissaoPropria;
            // Child collections are assigned by reference, so the new instance and the one Build
            // was called on share the same sequences. If a mutable collection such as a List is
            // changed after being passed in, both instances see the change.
            Registro1010 = registro1010;
            Registro1020 = registro1020;
            Registro1030 = registro1030;
            Registro1060 = registro1060;
            Registro1081 = registro1081;
            Registro1082 = registro1082;
            Registro1090 = registro1090;
            Registro1097 = registro1097;
            Registro1120 = registro1120;
            Registro1200 = registro1200;
            Registro1300 = registro1300;
            Registro1330 = registro1330;
            Registro1500 = registro1500;
        }
        
        /// <summary>
        /// Takes a snapshot of the current state by passing every stored property and backing field
        /// to the private constructor, and returns that new object. The receiver is not reset, so
        /// after a Com call both it and the result hold the new value. Example: A = Criar(); B =
        /// A.ComCfop(5102) sets A.Cfop to 5102 and returns B with 5102. Then C = B.ComSerie("1")
        /// sets B.Serie and returns C with Cfop 5102 and Serie "1", while A.Serie stays null.
        /// </summary>
        protected Registro1000 Build()
        {
            // Derived properties (Tipo, ModalidadeFrete, EmitenteNotaFiscal,
            // TipoDocumentoImportacao, TipoServico) are not in this list because they are
            // recomputed from their inputs. A new stored field must be added at the same position
            // in the constructor parameters, this call and the assignment block, or Build will
            // drop or shift it.
            return new Registro1000(
                CodigoEspecie, InscricaoFornecedor, CodigoExclusaoDief, CodigoAcumulador, Cfop, Segmento,
                NumeroDocumento, Serie, NumeroDocumentoFinal, DataEntrada, DataEmissao, ValorContabil,
                ValorExclusaoDief, Observacao, CfopEstendidoSE, CodigoTransferenciaCreditoRS,
                CodigoRecolhimentoIssRetido, CodigoRecolhimentoIrrf, CodigoObservacao,
                DataVistoNotasTransCreditoIcms, FatoGeradorCrf, FatoGeradorIrrf, ValorFrete, ValorSeguro,
                ValorDespesas, ValorPis, CodigoIdentificaAntecipacaoTributaria, ValorCofins, ValorCalculadoDareNota,
                AliquotaValorCalculadoDareNota, ValorBaseCalculoIcmsSt, EntradasCujaSaidaIsenta,
                OutrasEntradasIsentas, ValorTransporteIncluidoBase, CodigoResarcimento, ValorProdutos,
                MunicipioOrigem, SituacaoNota, _modelo, CodigoSituacaoTributaria, SubSerie,
                InscricaoEstadualFornecedor, InscricaoMunicipalFornecedor, CodigoOperacaoPrestacao,
                ValorDeduzidoReceitaTributavel, Competencia, Operacao, NumeroParecerFiscal, DataParecerFiscal,
                NumeroDeclaracaoImportacao, PossuiBeneficioFiscal, ChaveNotaFiscalEletronica,
                CodigoRecolhimentoFethab, ResponsavelRecolhimentoFethab, CfopDocumentoFiscal, TipoCte, CteReferencia,
                ModalidadeImportacao, CodigoInformacaoComplementar, InformacaoComplementar, ClasseConsumo,
                TipoLigacao, GrupoTensao, TipoAssinante, KwhConsumido, ValorFornecidoConsumidoGasEnergiaEletrica,
                ValorCobradoTerceiros, NumeroAtoConcessorioDrawback, NaturezaFretePisCofins, CstPisCofins,
                BaseCreditoPisCofins, ValorServicosItensPisCofins, BaseCalculoPisCofins, AliquotaPis, AliquotaCofins,
                ChaveNFSe, NumeroProcessoAtoConcessorio, OrigemProcesso, DataEscrituracao, Cfps,
                NaturezaReceitaPisCofins, CstIpi, LancamentoScp, MunicipioDestino, Pedagio, Ipi, IcmsST,
                TipoServicoEfdReinf, _modalidadeFrete, _emissaoPropria, Registro1010, Registro1020, Registro1030,
                Registro1060, Registro1081, Registro1082, Registro1090, Registro1097, Registro1120, Registro1200,
                Registro1300, Registro1330, Registro1500);
        }
        
        /// <summary>
        /// Constant record-type code, written as the first field of every line. It never goes
        /// through the builder, so no Com method can change it.
        /// </summary>
        public string Tipo => "1000";

        /// <summary>
        /// Set by ComCodigoEspecies and written as the second field of the line, right after Tipo.
        /// </summary>
        public string CodigoEspecie { get; protected set; }

        public string InscricaoFornecedor { get; protected set; }

        public string CodigoExclusaoDief { get; protected set; }

        public string CodigoAcumulador { get; protected set; }

        /// <summary>
        /// An int, so ObterLinha writes it through FormatarNumerico with 0 as the second argument,
        /// like every other integer, long and enum field.
        /// </summary>
        public int Cfop { get; protected set; }

        public string Segmento { get; protected set; }

        /// <summary>
        /// A long, so document numbers above the int limit of 2,147,483,647 still fit.
        /// NumeroDocumentoFinal has the same type and is written the same way.
        /// </summary>
        public long NumeroDocumento { get; protected set; }

        public string Serie { get; protected set; }

        public long NumeroDocumentoFinal { get; protected set; }

        /// <summary>
        /// Every DateTime field is written with the "dd/MM/yyyy" pattern. A date never set through
        /// its Com method holds DateTime.MinValue.
        /// </summary>
        public DateTime DataEntrada { get; protected set; }

        public DateTime DataEmissao { get; protected set; }

        /// <summary>
        /// This and every other decimal field are written through FormatarNumerico with 2 as the
        /// second argument, while integer fields use 0.
        /// </summary>
        public decimal ValorContabil { get; protected set; }

        public decimal ValorExclusaoDief { get; protected set; }

        public string Observacao { get; protected set; }

        /// <summary>
        /// Maps the private freight enum to one letter: Cif gives "C", Fob gives "F", and any other
        /// value gives an empty string. Inside this class the name ModalidadeFrete means this
        /// string property, so the enum type is reached through the Enum namespace qualifier.
        /// Without it, the comparison would resolve to the property instead of the enum.
        /// </summary>
        public string ModalidadeFrete => this._modalidadeFrete == Enum.ModalidadeFrete.Cif ? "C" : this._modalidadeFrete == Enum.ModalidadeFrete.Fob ? "F" : string.Empty;

        /// <summary>
        /// Issuer letter taken from _emissaoPropria: true gives "P" and false gives "T". There is
        /// no third case, so every line carries one of these two letters.
        /// </summary>
        public string EmitenteNotaFiscal => this._emissaoPropria ? "P" : "T";

        public string CfopEstendidoSE { get; protected set; }

        public string CodigoTransferenciaCreditoRS { get; protected set; }

        public string CodigoRecolhimentoIssRetido { get; protected set; }

        public string CodigoRecolhimentoIrrf { get; protected set; }

        public string CodigoObservacao { get; protected set; }

        /// <summary>
        /// Another DateTime field. Left unset, it is written from DateTime.MinValue like the other
        /// dates.
        /// </summary>
        public DateTime DataVistoNotasTransCreditoIcms { get; protected set; }

        public string FatoGeradorCrf { get; protected set; }

        public string FatoGeradorIrrf { get; protected set; }

        public decimal ValorFrete { get; protected set; }

        public decimal ValorSeguro { get; protected set; }

        public decimal ValorDespesas { get; protected set; }

        public decimal ValorPis { get; protected set; }

        public string CodigoIdentificaAntecipacaoTributaria { get; protected set; }

        public decimal ValorCofins { get; protected set; }

        public decimal ValorCalculadoDareNota { get; protected set; }

        public decimal AliquotaValorCalculadoDareNota { get; protected set; }

        public decimal ValorBaseCalculoIcmsSt { get; protected set; }

        public decimal EntradasCujaSaidaIsenta { get; protected set; }

        public decimal OutrasEntradasIsentas { get; protected set; }

        public decimal ValorTransporteIncluidoBase { get; protected set; }

        public string CodigoResarcimento { get; protected set; }

        public decimal ValorProdutos { get; protected set; }

        /// <summary>
        /// An int written numerically, whereas MunicipioDestino is a string written as text, so the
        /// two municipality fields go through different formatters.
        /// </summary>
        public int MunicipioOrigem { get; protected set; }

        /// <summary>
        /// ObterLinha casts this enum to int before formatting, so the line carries its underlying
        /// number. Renumbering members of SituacaoDoDocumentoFiscalDominio changes the output.
        /// </summary>
        public SituacaoDoDocumentoFiscalDominio SituacaoNota { get; protected set; }

        public string CodigoSituacaoTributaria { get; protected set; }

        public string SubSerie { get; protected set; }

        public string InscricaoEstadualFornecedor { get; protected set; }

        public string InscricaoMunicipalFornecedor { get; protected set; }

        public string CodigoOperacaoPrestacao { get; protected set; }

        public decimal ValorDeduzidoReceitaTributavel { get; protected set; }

        /// <summary>
        /// Stored as a full DateTime and written with the same "dd/MM/yyyy" pattern as the other
        /// dates, day included.
        /// </summary>
        public DateTime Competencia { get; protected set; }

        public string Operacao { get; protected set; }

        public string NumeroParecerFiscal { get; protected set; }

        public DateTime DataParecerFiscal { get; protected set; }

        /// <summary>
        /// Written as its own field, and it also decides TipoDocumentoImportacao.
        /// </summary>
        public string NumeroDeclaracaoImportacao { get; protected set; }

        public string PossuiBeneficioFiscal { get; protected set; }

        public string ChaveNotaFiscalEletronica { get; protected set; }

        public string CodigoRecolhimentoFethab { get; protected set; }

        public string ResponsavelRecolhimentoFethab { get; protected set; }

        public int CfopDocumentoFiscal { get; protected set; }

        /// <summary>
        /// Written as its underlying integer through a cast, like SituacaoNota. C# allows a
        /// property to share its name with its enum type, as here.
        /// </summary>
        public TipoCte TipoCte { get; protected set; }

        public string CteReferencia { get; protected set; }

        public string ModalidadeImportacao { get; protected set; }

        public string CodigoInformacaoComplementar { get; protected set; }

        public string InformacaoComplementar { get; protected set; }

        public string ClasseConsumo { get; protected set; }

        public string TipoLigacao { get; protected set; }

        public string GrupoTensao { get; protected set; }

        public string TipoAssinante { get; protected set; }

        public string KwhConsumido { get; protected set; }

        public decimal ValorFornecidoConsumidoGasEnergiaEletrica { get; protected set; }

        public decimal ValorCobradoTerceiros { get; protected set; }

        /// <summary>
        /// Derived import document type. A null or empty NumeroDeclaracaoImportacao gives null; any
        /// other text gives "10". IsNullOrEmpty does not trim, so ComNumeroDeclaracaoImportacao("
        /// ") still yields "10".
        /// </summary>
        public string TipoDocumentoImportacao => string.IsNullOrEmpty(NumeroDeclaracaoImportacao) ? (string)null : "10";

        public string NumeroAtoConcessorioDrawback { get; protected set; }

        public string NaturezaFretePisCofins { get; protected set; }

        public int CstPisCofins { get; protected set; }

        public string BaseCreditoPisCofins { get; protected set; }

        public decimal ValorServicosItensPisCofins { get; protected set; }

        public decimal BaseCalculoPisCofins { get; protected set; }

        public decimal AliquotaPis { get; protected set; }

        public decimal AliquotaCofins { get; protected set; }

        public string ChaveNFSe { get; protected set; }

        public string NumeroProcessoAtoConcessorio { get; protected set; }

        public string OrigemProcesso { get; protected set; }

        public DateTime DataEscrituracao { get; protected set; }

        public string Cfps { get; protected set; }

        public string NaturezaReceitaPisCofins { get; protected set; }

        public string CstIpi { get; protected set; }

        public string LancamentoScp { get; protected set; }

        /// <summary>
        /// Derived service type: exactly "5" in _modelo gives "1". Anything else, including null,
        /// "05" or " 5", gives null. Calling Equals on the literal means a null _modelo cannot
        /// throw here, and string.Equals compares ordinally, so casing and padding must match.
        /// </summary>
        public string TipoServico => "5".Equals(this._modelo) ? "1" : (string)null;

        public string MunicipioDestino { get; protected set; }

        public decimal Pedagio { get; protected set; }

        public decimal Ipi { get; protected set; }

        public decimal IcmsST { get; protected set; }

        public string TipoServicoEfdReinf { get; protected set; }

        /// <summary>
        /// The thirteen child collections are carried through every rebuild, but ObterLinha does
        /// not read them. Readers get them only through these properties, and each is null until
        /// its Com method is called.
        /// </summary>
        public IEnumerable<Registro1010> Registro1010 { get; protected set; }


        public IEnumerable<Registro1020> Registro1020 { get; protected set; }

        public IEnumerable<Registro1030> Registro1030 { get; protected set; }

        public IEnumerable<Registro1060> Registro1060 { get; protected set; }

        public IEnumerable<Registro1081> Registro1081 { get; protected set; }

        public IEnumerable<Registro1082> Registro1082 { get; protected set; }

        public IEnumerable<Registro1090> Registro1090 { get; protected set; }

        public IEnumerable<Registro1097> Registro1097 { get; protected set; }

        public IEnumerable<Registro1120> Registro1120 { get; protected set; }

        public IEnumerable<Registro1200> Registro1200 { get; protected set; }

        public IEnumerable<Registro1300> Registro1300 { get; protected set; }

        public IEnumerable<Registro1330> Registro1330 { get; protected set; }

        public IEnumerable<Registro1500> Registro1500 { get; protected set; }

        /// <summary>
        /// Start of the fluent chain. The returned instance holds only defaults, so any field never
        /// set through a Com method reaches the line with its type default.
        /// </summary>
        public static Registro1000 Criar()
        {
            return new Registro1000();
        }

        /// <summary>
        /// Pattern shared by every Com method below: assign the value to this instance, then return
        /// the new copy made by Build(). Continue the chain on the returned object. The receiver
        /// keeps each edit, so a shared intermediate accumulates values: B.ComSerie("1") followed
        /// by B.ComCfop(5405) returns a record that still has Serie "1". No Com method checks its
        /// argument; nulls, negatives and default dates are stored as given.
        /// </summary>
        public Registro1000 ComCodigoEspecies(string codigoespecies)
        {
            CodigoEspecie = codigoespecies;
            return Build();
        }

        public Registro1000 ComInscricaoFornecedor(string inscricaofornecedor)
        {
            InscricaoFornecedor = inscricaofornecedor;
            return Build();
        }

        public Registro1000 ComCodigoExclusaoDief(string codigoexclusaodief)
        {
            CodigoExclusaoDief = codigoexclusaodief;
            return Build();
        }

        public Registro1000 ComCodigoAcumulador(string codigoacumulador)
        {
            CodigoAcumulador = codigoacumulador;
            return Build();
        }

        /// <summary>
        /// Accepts any int without a range check, and the value reaches the line unchanged apart
        /// from what FormatarNumerico does.
        /// </summary>
        public Registro1000 ComCfop(int cfop)
        {
            Cfop = cfop;
            return Build();
        }

        public Registro1000 ComSegmento(string segmento)
        {
            Segmento = segmento;
            return Build();
        }

        /// <summary>
        /// Stored without comparison to NumeroDocumentoFinal, so the two numbers are independent,
        /// and each Com call leaves the other untouched.
        /// </summary>
        public Registro1000 ComNumeroDocumento(long numerodocumento)
        {
            NumeroDocumento = numerodocumento;
            return Build();
        }

        public Registro1000 ComSerie(string serie)
        {
            Serie = serie;
            return Build();
        }

        public Registro1000 ComNumeroDocumentoFinal(long numerodocumentofinal)
        {
            NumeroDocumentoFinal = numerodocumentofinal;
            return Build();
        }

        /// <summary>
        /// Any DateTime is accepted, including its time part. ObterLinha's "dd/MM/yyyy" pattern has
        /// no hour field, so two entries on the same day give the same text.
        /// </summary>
        public Registro1000 ComDataEntrada(DateTime dataentrada)
        {
            DataEntrada = dataentrada;
            return Build();
        }

        public Registro1000 ComDataEmissao(DateTime dataemissao)
        {
            DataEmissao = dataemissao;
            return Build();
        }

        /// <summary>
        /// Stored at full decimal precision. ObterLinha passes 2 to FormatarNumerico for it, and
        /// any rounding or scaling happens there, not here.
        /// </summary>
        public Registro1000 ComValorContabil(decimal valorcontabil)
        {
            ValorContabil = valorcontabil;
            return Build();
        }

        public Registro1000 ComValorExclusaoDief(decimal valorexclusaodief)
        {
            ValorExclusaoDief = valorexclusaodief;
            return Build();
        }

        public Registro1000 ComObservacao(string observacao)
        {
            Observacao = observacao;
            return Build();
        }

        public Registro1000 ComCfopEstendidoSE(string cfopestendidose)
        {
            CfopEstendidoSE = cfopestendidose;
            return Build();
        }

        public Registro1000 ComCodigoTransferenciaCreditoRS(string codigotransferenciacreditors)
        {
            CodigoTransferenciaCreditoRS = codigotransferenciacreditors;
            return Build();
        }

        public Registro1000 ComCodigoRecolhimentoIssRetido(string codigorecolhimentoissretido)
        {
            CodigoRecolhimentoIssRetido = codigorecolhimentoissretido;
            return Build();
        }

        public Registro1000 ComCodigoRecolhimentoIrrf(string codigorecolhimentoirrf)
        {
            CodigoRecolhimentoIrrf = codigorecolhimentoirrf;
            return Build();
        }

        public Registro1000 ComCodigoObservacao(string codigoobservacao)
        {
            CodigoObservacao = codigoobservacao;
            return Build();
        }

        public Registro1000 ComDataVistoNotasTransCreditoIcms(DateTime datavistonotastranscreditoicms)
        {
            DataVistoNotasTransCreditoIcms = datavistonotastranscreditoicms;
            return Build();
        }

        public Registro1000 ComFatoGeradorCrf(string fatogeradorcrf)
        {
            FatoGeradorCrf = fatogeradorcrf;
            return Build();
        }

        public Registro1000 ComFatoGeradorIrrf(string fatogeradorirrf)
        {
            FatoGeradorIrrf = fatogeradorirrf;
            return Build();
        }

        public Registro1000 ComValorFrete(decimal valorfrete)
        {
            ValorFrete = valorfrete;
            return Build();
        }

        public Registro1000 ComValorSeguro(decimal valorseguro)
        {
            ValorSeguro = valorseguro;
            return Build();
        }

        public Registro1000 ComValorDespesas(decimal valordespesas)
        {
            ValorDespesas = valordespesas;
            return Build();
        }

        public Registro1000 ComValorPis(decimal valorpis)
        {
            ValorPis = valorpis;
            return Build();
        }

        public Registro1000 ComCodigoIdentificaAntecipacaoTriburaria(string codigoidentificaantecipacaotriburaria)
        {
            CodigoIdentificaAntecipacaoTributaria = codigoidentificaantecipacaotriburaria;
            return Build();
        }

        public Registro1000 ComValorCofins(decimal valorcofins)
        {
            ValorCofins = valorcofins;
            return Build();
        }

        public Registro1000 ComValorCalculadoDareNota(decimal valorcalculadodarenota)
        {
            ValorCalculadoDareNota = valorcalculadodarenota;
            return Build();
        }

        public Registro1000 ComAliquotaValorCalculadoDareNota(decimal aliquotavalorcalculadodarenota)
        {
            AliquotaValorCalculadoDareNota = aliquotavalorcalculadodarenota;
            return Build();
        }

        public Registro1000 ComValorBaseCalculoIcmsSt(decimal valorbasecalculoicmsst)
        {
            ValorBaseCalculoIcmsSt = valorbasecalculoicmsst;
            return Build();
        }

        public Registro1000 ComEntradasCujaSaidaIsenta(decimal entradascujasaidaisenta)
        {
            EntradasCujaSaidaIsenta = entradascujasaidaisenta;
            return Build();
        }

        public Registro1000 ComOutrasEntradasIsentas(decimal outrasentradasisentas)
        {
            OutrasEntradasIsentas = outrasentradasisentas;
            return Build();
        }

        public Registro1000 ComValorTransporteIncluidoBase(decimal valortransporteincluidobase)
        {
            ValorTransporteIncluidoBase = valortransporteincluidobase;
            return Build();
        }

        public Registro1000 ComCodigoResarcimento(string codigoresarcimento)
        {
            CodigoResarcimento = codigoresarcimento;
            return Build();
        }

        public Registro1000 ComValorProdutos(decimal valorprodutos)
        {
            ValorProdutos = valorprodutos;
            return Build();
        }

        /// <summary>
        /// Takes an int, unlike ComMunicipioDestino, which takes a string; the two are written
        /// through different formatters.
        /// </summary>
        public Registro1000 ComMunicipioOrigem(int municipioorigem)
        {
            MunicipioOrigem = municipioorigem;
            return Build();
        }

        /// <summary>
        /// Sets only _modelo, which has no property of its own. Its sole effect on the line is
        /// through TipoServico: ComModeloDocumentoFiscal("5") makes TipoServico "1", and any other
        /// value makes it null.
        /// </summary>
        public Registro1000 ComModeloDocumentoFiscal(string modelo)
        {
            _modelo = modelo;
            return Build();
        }

        /// <summary>
        /// The enum is written as its integer in ObterLinha. A value not defined in the enum is
        /// still stored here and then cast and written like any other.
        /// </summary>
        public Registro1000 ComSituacaoDoDocumentoFiscalDominio(SituacaoDoDocumentoFiscalDominio situacaoDoDocumentoFiscalDominio)
        {
            SituacaoNota = situacaoDoDocumentoFiscalDominio;
            return Build();
        }
        
        public Registro1000 ComCodigoSituacaoTributaria(string codigosituacaotributaria)
        {
            CodigoSituacaoTributaria = codigosituacaotributaria;
            return Build();
        }

        public Registro1000 ComSubSerie(string subserie)
        {
            SubSerie = subserie;
            return Build();
        }

        public Registro1000 ComInscricaoEstadualFornecedor(string inscricaoestadualfornecedor)
        {
            InscricaoEstadualFornecedor = inscricaoestadualfornecedor;
            return Build();
        }

        public Registro1000 ComInscricaoMunicipalFornecedor(string inscricaomunicipalfornecedor)
        {
            InscricaoMunicipalFornecedor = inscricaomunicipalfornecedor;
            return Build();
        }

        public Registro1000 ComCodigoOperacaoPrestacao(string codigooperacaoprestacao)
        {
            CodigoOperacaoPrestacao = codigooperacaoprestacao;
            return Build();
        }

        public Registro1000 ComValorDeduzidoReceitaTributavel(decimal valordeduzidoreceitatributavel)
        {
            ValorDeduzidoReceitaTributavel = valordeduzidoreceitatributavel;
            return Build();
        }

        public Registro1000 ComCompetencia(DateTime competencia)
        {
            Competencia = competencia;
            return Build();
        }

        public Registro1000 ComOperacao(string operacao)
        {
            Operacao = operacao;
            return Build();
        }

        public Registro1000 ComNumeroParecerFiscal(string numeroparecerfiscal)
        {
            NumeroParecerFiscal = numeroparecerfiscal;
            return Build();
        }

        public Registro1000 ComDataParecerFiscal(DateTime dataparecerfiscal)
        {
            DataParecerFiscal = dataparecerfiscal;
            return Build();
        }

        /// <summary>
        /// Also switches TipoDocumentoImportacao: a non-empty value makes it "10", and null or ""
        /// makes it null. One call therefore changes two columns of the line.
        /// </summary>
        public Registro1000 ComNumeroDeclaracaoImportacao(string numerodeclaracaoimportacao)
        {
            NumeroDeclaracaoImportacao = numerodeclaracaoimportacao;
            return Build();
        }

        public Registro1000 ComPossuiBeneficioFiscal(string possuibeneficiofiscal)
        {
            PossuiBeneficioFiscal = possuibeneficiofiscal;
            return Build();
        }

        public Registro1000 ComChaveNotaFiscalEletronica(string chavenotafiscaleletronica)
        {
            ChaveNotaFiscalEletronica = chavenotafiscaleletronica;
            return Build();
        }

        public Registro1000 ComCodigoRecolhimentoFethab(string codigorecolhimentofethab)
        {
            CodigoRecolhimentoFethab = codigorecolhimentofethab;
            return Build();
        }

        public Registro1000 ComResponsavelRecolhimentoFethab(string responsavelrecolhimentofethab)
        {
            ResponsavelRecolhimentoFethab = responsavelrecolhimentofethab;
            return Build();
        }

        public Registro1000 ComCfopDocumentoFiscal(int cfopdocumentofiscal)
        {
            CfopDocumentoFiscal = cfopdocumentofiscal;
            return Build();
        }

        /// <summary>
        /// Stored as the enum and cast to int only when ObterLinha runs, so the line shows the
        /// member's number, not its name.
        /// </summary>
        public Registro1000 ComTipoCte(TipoCte tipocte)
        {
            TipoCte = tipocte;
            return Build();
        }

        public Registro1000 ComCteReferencia(string ctereferencia)
        {
            CteReferencia = ctereferencia;
            return Build();
        }

        public Registro1000 ComModalidadeImportacao(string modalidadeimportacao)
        {
            ModalidadeImportacao = modalidadeimportacao;
            return Build();
        }

        public Registro1000 ComCodigoInformacaoComplementar(string codigoinformacaocomplementar)
        {
            CodigoInformacaoComplementar = codigoinformacaocomplementar;
            return Build();
        }

        public Registro1000 ComInformacaoComplementar(string informacaocomplementar)
        {
            InformacaoComplementar = informacaocomplementar;
            return Build();
        }

        public Registro1000 ComClasseConsumo(string classeconsumo)
        {
            ClasseConsumo = classeconsumo;
            return Build();
        }

        public Registro1000 ComTipoLigacao(string tipoligacao)
        {
            TipoLigacao = tipoligacao;
            return Build();
        }

        public Registro1000 ComGrupoTensao(string grupotensao)
        {
            GrupoTensao = grupotensao;
            return Build();
        }

        public Registro1000 ComTipoAssinante(string tipoassinante)
        {
            TipoAssinante = tipoassinante;
            return Build();
        }

        /// <summary>
        /// Kept as a string even though it holds a consumption amount, so it goes through the
        /// alphanumeric formatter and not the numeric one.
        /// </summary>
        public Registro1000 ComKwhConsumido(string kwhconsumido)
        {
            KwhConsumido = kwhconsumido;
            return Build();
        }

        public Registro1000 ComValorFornecidoConsumidoGasEnergiaEletrica(decimal valorfornecidoconsumidogasenergiaeletrica)
        {
            ValorFornecidoConsumidoGasEnergiaEletrica = valorfornecidoconsumidogasenergiaeletrica;
            return Build();
        }

        public Registro1000 ComValorCobradoTerceiros(decimal valorcobradoterceiros)
        {
            ValorCobradoTerceiros = valorcobradoterceiros;
            return Build();
        }

        public Registro1000 ComNumeroAtoConcessorioDrawback(string numeroatoconcessoriodrawback)
        {
            NumeroAtoConcessorioDrawback = numeroatoconcessoriodrawback;
            return Build();
        }

        public Registro1000 ComNaturezaFretePisCofins(string naturezafretepiscofins)
        {
            NaturezaFretePisCofins = naturezafretepiscofins;
            return Build();
        }

        /// <summary>
        /// An int written through FormatarNumerico, whereas the IPI tax-situation code set by
        /// ComCstIpi is a string written as text.
        /// </summary>
        public Registro1000 ComCstPisCofins(int cstpiscofins)
        {
            CstPisCofins = cstpiscofins;
            return Build();
        }

        public Registro1000 ComBaseCreditoPisCofins(string basecreditopiscofins)
        {
            BaseCreditoPisCofins = basecreditopiscofins;
            return Build();
        }

        public Registro1000 ComValorServicosItensPisCofins(decimal valorservicositenspiscofins)
        {
            ValorServicosItensPisCofins = valorservicositenspiscofins;
            return Build();
        }

        public Registro1000 ComBaseCalculoPisCofins(decimal basecalculopiscofins)
        {
            BaseCalculoPisCofins = basecalculopiscofins;
            return Build();
        }

        /// <summary>
        /// Rates are decimals and, like the monetary values, are written with 2 as the formatter's
        /// second argument.
        /// </summary>
        public Registro1000 ComAliquotaPis(decimal aliquotapis)
        {
            AliquotaPis = aliquotapis;
            return Build();
        }

        public Registro1000 ComAliquotaCofins(decimal aliquotacofins)
        {
            AliquotaCofins = aliquotacofins;
            return Build();
        }

        public Registro1000 ComChaveNFSe(string chavenfse)
        {
            ChaveNFSe = chavenfse;
            return Build();
        }

        public Registro1000 ComNumeroProcessoAtoConcessorio(string numeroprocessoatoconcessorio)
        {
            NumeroProcessoAtoConcessorio = numeroprocessoatoconcessorio;
            return Build();
        }

        public Registro1000 ComOrigemProcesso(string origemprocesso)
        {
            OrigemProcesso = origemprocesso;
            return Build();
        }

        public Registro1000 ComDataEscrituracao(DateTime dataescrituracao)
        {
            DataEscrituracao = dataescrituracao;
            return Build();
        }

        public Registro1000 ComCfps(string cfps)
        {
            Cfps = cfps;
            return Build();
        }

        public Registro1000 ComNaturezaReceitaPisCofins(string naturezareceitapiscofins)
        {
            NaturezaReceitaPisCofins = naturezareceitapiscofins;
            return Build();
        }

        public Registro1000 ComCstIpi(string cstipi)
        {
            CstIpi = cstipi;
            return Build();
        }

        public Registro1000 ComLancamentoScp(string lancamentoscp)
        {
            LancamentoScp = lancamentoscp;
            return Build();
        }

        /// <summary>
        /// MunicipioDestino is a string, so the destination goes through FormatarAlfanumerico while
        /// MunicipioOrigem is formatted as a number.
        /// </summary>
        public Registro1000 ComMunicipioDestino(string municipiodestino)
        {
            MunicipioDestino = municipiodestino;
            return Build();
        }

        public Registro1000 ComPedagio(decimal pedagio)
        {
            Pedagio = pedagio;
            return Build();
        }

        public Registro1000 ComIpi(decimal ipi)
        {
            Ipi = ipi;
            return Build();
        }

        public Registro1000 ComIcmsST(decimal icmsst)
        {
            IcmsST = icmsst;
            return Build();
        }

        public Registro1000 ComTipoServicoEfdReinf(string tiposervicoefdreinf)
        {
            TipoServicoEfdReinf = tiposervicoefdreinf;
            return Build();
        }

        /// <summary>
        /// Sets the private freight mode. The line gets the letter from the ModalidadeFrete
        /// property ("C", "F" or empty), not the enum value.
        /// </summary>
        public Registro1000 ComModalidadeFrete(ModalidadeFrete modalidadeFrete)
        {
            _modalidadeFrete = modalidadeFrete;
            return Build();
        }

        /// <summary>
        /// Chooses between "P" for true and "T" for false in EmitenteNotaFiscal. There is no way
        /// back to an unset state.
        /// </summary>
        public Registro1000 ComEmissaoPropria(bool emissaoPropria)
        {
            _emissaoPropria = emissaoPropria;
            return Build();
        }

        /// <summary>
        /// Stores the sequence reference as given, null included. It is not enumerated here, so a
        /// lazily evaluated query passed in runs only when someone enumerates Registro1010, and it
        /// runs again on each later enumeration.
        /// </summary>
        public Registro1000 ComRegistro1010(IEnumerable<Registro1010> registro1010)
        {
            Registro1010 = registro1010;
            return Build();
        }

        public Registro1000 ComRegistro1020(IEnumerable<Registro1020> registro1020)
        {
            Registro1020 = registro1020;
            return Build();
        }

        public Registro1000 ComRegistro1030(IEnumerable<Registro1030> registro1030)
        {
            Registro1030 = registro1030;
            return Build();
        }

        public Registro1000 ComRegistro1060(IEnumerable<Registro1060> registro1060)
        {
            Registro1060 = registro1060;
            return Build();
        }

        public Registro1000 ComRegistro1081(IEnumerable<Registro1081> registro1081)
        {
            Registro1081 = registro1081;
            return Build();
        }

        public Registro1000 ComRegistro1082(IEnumerable<Registro1082> registro1082)
        {
            Registro1082 = registro1082;
            return Build();
        }

        public Registro1000 ComRegistro1090(IEnumerable<Registro1090> registro1090)
        {
            Registro1090 = registro1090;
            return Build();
        }

        public Registro1000 ComRegistro1097(IEnumerable<Registro1097> registro1097)
        {
            Registro1097 = registro1097;
            return Build();
        }

        public Registro1000 ComRegistro1120(IEnumerable<Registro1120> registro1120)
        {
            Registro1120 = registro1120;
            return Build();
        }

        public Registro1000 ComRegistro1200(IEnumerable<Registro1200> registro1200)
        {
            Registro1200 = registro1200;
            return Build();
        }

        public Registro1000 ComRegistro1300(IEnumerable<Registro1300> registro1300)
        {
            Registro1300 = registro1300;
            return Build();
        }

        public Registro1000 ComRegistro1330(IEnumerable<Registro1330> registro1330)
        {
            Registro1330 = registro1330;
            return Build();
        }

        public Registro1000 ComRegistro1500(IEnumerable<Registro1500> registro1500)
        {
            Registro1500 = registro1500;
            return Build();
        }

        /// <summary>
        /// Builds the record's text line by joining formatted fields in a fixed order, and that
        /// order is the column layout. It starts with Tipo and ends with Formatos.Delimitador.
        /// Numbers go through FormatarNumerico (0 for int, long and enum values, 2 for decimals),
        /// dates through FormatarData with "dd/MM/yyyy", and text through FormatarAlfanumerico with
        /// 0. Inserting, removing or reordering a term shifts every later column.
        /// </summary>
        public string ObterLinha()
        {
            // Derived values are read when this runs, so they reflect the current backing fields.
            // ModalidadeFrete and EmitenteNotaFiscal follow Observacao, TipoDocumentoImportacao
            // follows ValorCobradoTerceiros, and TipoServico sits between LancamentoScp and
            // MunicipioDestino. SituacaoNota and TipoCte are cast to int before formatting.
            return Formatos.FormatarAlfanumerico(Tipo, 0)
                 + Formatos.FormatarAlfanumerico(CodigoEspecie, 0)
                 + Formatos.FormatarAlfanumerico(InscricaoFornecedor, 0)
                 + Formatos.FormatarAlfanumerico(CodigoExclusaoDief, 0)
                 + Formatos.FormatarAlfanumerico(CodigoAcumulador, 0)
                 + Formatos.FormatarNumerico(Cfop, 0)
                 + Formatos.FormatarAlfanumerico(Segmento, 0)
                 + Formatos.FormatarNumerico(NumeroDocumento, 0)
                 + Formatos.FormatarAlfanumerico(Serie, 0)
                 + Formatos.FormatarNumerico(NumeroDocumentoFinal, 0)
                 + Formatos.FormatarData(DataEntrada, "dd/MM/yyyy")
                 + Formatos.FormatarData(DataEmissao, "dd/MM/yyyy")
                 + Formatos.FormatarNumerico(ValorContabil, 2)
                 + Formatos.FormatarNumerico(ValorExclusaoDief, 2)
                 + Formatos.FormatarAlfanumerico(Observacao, 0)
                 + Formatos.FormatarAlfanumerico(ModalidadeFrete, 0)
                 + Formatos.FormatarAlfanumerico(EmitenteNotaFiscal, 0)
                 + Formatos.FormatarAlfanumerico(CfopEstendidoSE, 0)
                 + Formatos.FormatarAlfanumerico(CodigoTransferenciaCreditoRS, 0)
                 + Formatos.FormatarAlfanumerico(CodigoRecolhimentoIssRetido, 0)
                 + Formatos.FormatarAlfanumerico(CodigoRecolhimentoIrrf, 0)
                 + Formatos.FormatarAlfanumerico(CodigoObservacao, 0)
                 + Formatos.FormatarData(DataVistoNotasTransCreditoIcms, "dd/MM/yyyy")
                 + Formatos.FormatarAlfanumerico(FatoGeradorCrf, 0)
                 + Formatos.FormatarAlfanumerico(FatoGeradorIrrf, 0)
                 + Formatos.FormatarNumerico(ValorFrete, 2)
                 + Formatos.FormatarNumerico(ValorSeguro, 2)
                 + Formatos.FormatarNumerico(ValorDespesas, 2)
                 + Formatos.FormatarNumerico(ValorPis, 2)
                 + Formatos.FormatarAlfanumerico(CodigoIdentificaAntecipacaoTributaria, 0)
                 + Formatos.FormatarNumerico(ValorCofins, 2)
                 + Formatos.FormatarNumerico(ValorCalculadoDareNota, 2)
                 + Formatos.FormatarNumerico(AliquotaValorCalculadoDareNota, 2)
                 + Formatos.FormatarNumerico(ValorBaseCalculoIcmsSt, 2)
                 + Formatos.FormatarNumerico(EntradasCujaSaidaIsenta, 2)
                 + Formatos.FormatarNumerico(OutrasEntradasIsentas, 2)
                 + Formatos.FormatarNumerico(ValorTransporteIncluidoBase, 2)
                 + Formatos.FormatarAlfanumerico(CodigoResarcimento, 0)
                 + Formatos.FormatarNumerico(ValorProdutos, 2)
                 + Formatos.FormatarNumerico(MunicipioOrigem, 0)
                 + Formatos.FormatarNumerico((int)SituacaoNota, 0)
                 + Formatos.FormatarAlfanumerico(CodigoSituacaoTributaria, 0)
                 + Formatos.FormatarAlfanumerico(SubSerie, 0)
                 + Formatos.FormatarAlfanumerico(InscricaoEstadualFornecedor, 0)
                 + Formatos.FormatarAlfanumerico(InscricaoMunicipalFornecedor, 0)
                 + Formatos.FormatarAlfanumerico(CodigoOperacaoPrestacao, 0)
                 + Formatos.FormatarNumerico(ValorDeduzidoReceitaTributavel, 2)
                 + Formatos.FormatarData(Competencia, "dd/MM/yyyy")
                 + Formatos.FormatarAlfanumerico(Operacao, 0)
                 + Formatos.FormatarAlfanumerico(NumeroParecerFiscal, 0)
                 + Formatos.FormatarData(DataParecerFiscal, "dd/MM/yyyy")
                 + Formatos.FormatarAlfanumerico(NumeroDeclaracaoImportacao, 0)
                 + Formatos.FormatarAlfanumerico(PossuiBeneficioFiscal, 0)
                 + Formatos.FormatarAlfanumerico(ChaveNotaFiscalEletronica, 0)
                 + Formatos.FormatarAlfanumerico(CodigoRecolhimentoFethab, 0)
                 + Formatos.FormatarAlfanumerico(ResponsavelRecolhimentoFethab, 0)
                 + Formatos.FormatarNumerico(CfopDocumentoFiscal, 0)
                 + Formatos.FormatarNumerico((int)TipoCte, 0)
                 + Formatos.FormatarAlfanumerico(CteReferencia, 0)
                 + Formatos.FormatarAlfanumerico(ModalidadeImportacao, 0)
                 + Formatos.FormatarAlfanumerico(CodigoInformacaoComplementar, 0)
                 + Formatos.FormatarAlfanumerico(ClasseConsumo, 0)
                 + Formatos.FormatarAlfanumerico(TipoLigacao, 0)
                 + Formatos.FormatarAlfanumerico(GrupoTensao, 0)
                 + Formatos.FormatarAlfanumerico(TipoAssinante, 0)
                 + Formatos.FormatarAlfanumerico(KwhConsumido, 0)
                 + Formatos.FormatarNumerico(ValorFornecidoConsumidoGasEnergiaEletrica, 2)
                 + Formatos.FormatarNumerico(ValorCobradoTerceiros, 2)
                 + Formatos.FormatarAlfanumerico(TipoDocumentoImportacao, 0)
                 + Formatos.FormatarAlfanumerico(NumeroAtoConcessorioDrawback, 0)
                 + Formatos.FormatarAlfanumerico(NaturezaFretePisCofins, 0)
                 + Formatos.FormatarNumerico(CstPisCofins, 0)
                 + Formatos.FormatarAlfanumerico(BaseCreditoPisCofins, 0)
                 + Formatos.FormatarNumerico(ValorServicosItensPisCofins, 2)
                 + Formatos.FormatarNumerico(BaseCalculoPisCofins, 2)
                 + Formatos.FormatarNumerico(AliquotaPis, 2)
                 + Formatos.FormatarNumerico(AliquotaCofins, 2)
                 + Formatos.FormatarAlfanumerico(ChaveNFSe, 0)
                 + Formatos.FormatarAlfanumerico(NumeroProcessoAtoConcessorio, 0)
                 + Formatos.FormatarAlfanumerico(OrigemProcesso, 0)
                 + Formatos.FormatarData(DataEscrituracao, "dd/MM/yyyy")
                 + Formatos.FormatarAlfanumerico(Cfps, 0)
                 + Formatos.FormatarAlfanumerico(NaturezaReceitaPisCofins, 0)
                 + Formatos.FormatarAlfanumerico(CstIpi, 0)
                 + Formatos.FormatarAlfanumerico(LancamentoScp, 0)
                 + Formatos.FormatarAlfanumerico(TipoServico, 0)
                 + Formatos.FormatarAlfanumerico(MunicipioDestino, 0)
                 + Formatos.FormatarNumerico(Pedagio, 2)
                 + Formatos.FormatarNumerico(Ipi, 2)
                 + Formatos.FormatarNumerico(IcmsST, 2)
                 + Formatos.FormatarAlfanumerico(TipoServicoEfdReinf, 0)
                 + Formatos.Delimitador;
        }
    }
}
