/*
 * Builds one line of an accounting export file for a single product item, tagged with the record
 * type "1030". Callers start from Criar, which returns an instance holding only default values,
 * and then chain Com methods. Each Com method writes its value into the instance it is called on
 * and returns a fresh copy made by Build through the private full constructor. When the values are
 * in place, ObterLinha passes each one through the Formatos helpers in a fixed order and appends
 * Formatos.Delimitador. Two values live in private fields and reach the line only in derived form:
 * the stock-movement flag as "S" or "N", and the item type as a code from HelperBaseCredito.
 */
using MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.Dominio.Helpers;
using MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.Dominio.Interfaces;
using System;

namespace MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.Dominio.Classes
{
    /// <summary>
    /// Implements IRegistro through Tipo and ObterLinha. Both constructors are private, so new
    /// instances come only from Criar, from Build or from other code inside this class. With the
    /// setters protected as well, outside code changes values only through the Com methods.
    /// Instances are not immutable: a Com call changes the receiver as well as returning a copy, so
    /// a reference still held to an earlier step of a chain sees the change. No member validates or
    /// computes amounts; for example, ValorPis is stored as given and is not checked against
    /// BaseCalculoPis times AliquotaPis.
    /// </summary>
    public class Registro1030 : IRegistro
    {
        /// <summary>
        /// Raw stock-movement flag, set by the full constructor and by ComMovimentouEstoque. It has
        /// no public getter. MovimentacaoFisicaProduto reads it and yields "S" for true and "N" for
        /// false, so an instance from Criar, where the flag is still false, writes "N".
        /// </summary>
        bool _movimentouEstoque;
        /// <summary>
        /// Raw item type, set by the full constructor and by ComTipoItem, and read only by
        /// BaseCredito, which hands it to HelperBaseCredito.ObterCodigoBaseCredito. An instance
        /// from Criar carries 0 here until ComTipoItem is called.
        /// </summary>
        int _tipoItem;

        /// <summary>
        /// Leaves every field at its type's default: null strings, zero numbers, false for the flag
        /// and DateTime.MinValue for the three dates. Criar uses it as the starting point of a
        /// chain.
        /// </summary>
        Registro1030() { }

        /// <summary>
        /// Positional copy constructor, called only by Build. Its parameter order must match the
        /// argument order in Build exactly. Many neighbouring parameters share a type (decimal or
        /// string), so swapping two of them still compiles and silently puts a value into the wrong
        /// property. Adding a value to the record means touching this signature, its assignment
        /// list, the Build call, a new Com method and the matching term in ObterLinha.
        /// </summary>
        Registro1030(string codigoproduto, decimal quantidade, decimal valortotal, decimal valoripi, decimal basecalculo, DateTime data, string numerodi, string codigosituacaotributaria, decimal valorbrutoproduto, decimal valordesconto, decimal basecalculoicms, decimal basecalculoicmsst, decimal aliquotaicms, string produtoincentivado, string codigoapuracao, decimal valorfrete, decimal valorseguro, decimal valordespesasacessorias, decimal quantidadegasolina, decimal valoricms, decimal valorsubtri, decimal valorisentasipi, decimal valoroutrasipi, decimal icmsnfp, decimal valorunitario, decimal aliquotasubstituicaotributaria, string codigotributacaoipi, decimal aliquotaipi, decimal basecalculoissqn, decimal aliquotaissqn, decimal valorissqn, int cfop, string seriefabricacaoecf, decimal aliquotapis, decimal valorpis, decimal aliquotacofins, decimal valorcofins, decimal custototalproduto, int cstpis, decimal basecalculopis, int cstcofins, decimal basecalculocofins, string chassiveiculo, string tipooperacaoveiculo, string lotemedicamento, decimal quantidadelotemedicamento, DateTime datavalidademedicamento, DateTime datafabricacaomedicamento, string referenciabasecalculo, decimal valortabeladomaximo, string numeroseriearma, string numeroseriecano, string enquadramentoipi, bool movimentouEstoque, string unidadecomercializada, string complementocfop, string tanquecombustivel, decimal valorcontabil, decimal quantidadetributavelpisporunidademedida, decimal valorunidadepisporunidademedida, decimal valorpisunidademedida, decimal quantidadetributavelcofinsporunidademedida, decimal valorunidadecofinsporunidademedida, decimal valorcofinsporunidademedida, int tipoItem, string numeronotareducaozcupomfiscaldevolvido, string descricaocomplementar, string notadevolvidacstpis, string notadevolvidacstcofins, string notadevolvidavinculocreditopis, string notadevolvidavinculocreditocofins, decimal exclusaopis, decimal exclusaocofins, decimal basecalculoicmscargamedia, decimal aliquotaicmscargamedia, decimal valoricmscargamedia, string numeroserieecfdocumentodevolvido, decimal piscofinspercentualreducaobasecalculo, string codigorecolhimentopisnotadevolvida, string codigorecolhimentocofinsnotadevolvida, string codigorecolhimentopis, string codigorecolhimentocofins, decimal creditopresumidopis, decimal creditopresumidocofins, decimal icmsstantecipacaototalbasecalculo, decimal icmsstantecipacaototalaliquota, decimal icmsstantecipacaototalvalor, string codigorecolhimentoipi, string codigocest)
        {
            // Plain one-to-one assignments: no value is checked, rounded or derived while it is
            // copied in.
            CodigoProduto = codigoproduto;
            Quantidade = quantidade;
            ValorTotal = valortotal;
            ValorIpi = valoripi;
            BaseCalculo = basecalculo;
            Data = data;
            NumeroDI = numerodi;
            CodigoSituacaoTributaria = codigosituacaotributaria;
            ValorBrutoProduto = valorbrutoproduto;
            ValorDesconto = valordesconto;
            BaseCalculoIcms = basecalculoicms;
            BaseCalculoIcmsST = basecalculoicmsst;
            AliquotaIcms = aliquotaicms;
            ProdutoIncentivado = produtoincentivado;
            CodigoApuracao = codigoapuracao;
            ValorFrete = valorfrete;
            ValorSeguro = valorseguro;
            ValorDespesasAcessorias = valordespesasacessorias;
            QuantidadeGasolina = quantidadegasolina;
            ValorIcms = valoricms;
            ValorSubtri = valorsubtri;
            ValorIsentasIpi = valorisentasipi;
            ValorOutrasIpi = valoroutrasipi;
            IcmsNfp = icmsnfp;
            ValorUnitario = valorunitario;
            AliquotaSubstituicaoTributaria = aliquotasubstituicaotributaria;
            CodigoTributacaoIpi = codigotributacaoipi;
            AliquotaIpi = aliquotaipi;
            BaseCalculoIssqn = basecalculoissqn;
            AliquotaIssqn = aliquotaissqn;
            ValorIssqn = valorissqn;
            Cfop = cfop;
            SerieFabricacaoEcf = seriefabricacaoecf;
            AliquotaPis = aliquotapis;
            ValorPis = valorpis;
            AliquotaCofins = aliquotacofins;
            ValorCofins = valorcofins;
            CustoTotalProduto = custototalproduto;
            CstPis = cstpis;
            BaseCalculoPis = basecalculopis;
            CstCofins = cstcofins;
            BaseCalculoCofins = basecalculocofins;
            ChassiVeiculo = chassiveiculo;
            TipoOperacaoVeiculo = tipooperacaoveiculo;
            LoteMedicamento = lotemedicamento;
            QuantidadeLoteMedicamento = quantidadelotemedicamento;
            DataValidadeMedicamento = datavalidademedicamento;
            DataFabricacaoMedicamento = datafabricacaomedicamento;
            ReferenciaBaseCalculo = referenciabasecalculo;
            ValorTabeladoMaximo = valortabeladomaximo;
            NumeroSerieArma = numeroseriearma;
            NumeroSerieCano = numeroseriecano;
            EnquadramentoIpi = enquadramentoipi;
            // Goes to the private field rather than to a property, because the value written to
            // the line is derived from it in MovimentacaoFisicaProduto.
            _movimentouEstoque = movimentouEstoque;
            UnidadeComercializada = unidadecomercializada;
            ComplementoCfop = complementocfop;
            TanqueCombustivel = tanquecombustivel;
            ValorContabil = valorcontabil;
            QuantidadeTributavelPisPorUnidadeMedida = quantidadetributavelpisporunidademedida;
            ValorUnidadePisPorUnidadeMedida = valorunidadepisporunidademedida;
            ValorPisUnidadeMedida = valorpisunidademedida;
            QuantidadeTributavelCofinsPorUnidadeMedida = quantidadetributavelcofinsporunidademedida;
            ValorUnidadeCofinsPorUnidadeMedida = valorunidadecofinsporunidademedida;
            ValorCofinsPorUnidadeMedida = valorcofinsporunidademedida;
            // Stored raw; the code that reaches the line is computed from it each time BaseCredito
            // is read.
            _tipoItem = tipoItem;
            NumeroNotaReducaoZCupomFiscalDevolvido = numeronotareducaozcupomfiscaldevolvido;
            DescricaoComplementar = descricaocomplementar;
            NotaDevolvidaCstPis = notadevolvidacstpis;
            NotaDevolvidaCstCofins = notadevolvidacstcofins;
            NotaDevolvidaVinculoCreditoPis = notadevolvidavinculocreditopis;
            NotaDevolvidaVinculoCreditoCofins = notadevolvidavinculocreditocofins;
            ExclusaoPis = exclusaopis;
            ExclusaoCofins = exclusaocofins;
            BaseCalculoIcmsCargaMedia = basecalculoicmscargamedia;
            AliquotaIcmsCargaMedia = aliquotaicmscargamedia;
            ValorIcmsCargaMedia = valoricmscargamedia;
            NumeroSerieEcfDocumentoDevolvido = numeroserieecfdocumentodevolvido;
            PisCofinsPercentualReducaoBaseCalculo = piscofinspercentualreducaobasecalculo;
            CodigoRecolhimentoPisNotaDevolvida = codigorecolhimentopisnotadevolvida;
            CodigoRecolhimentoCofinsNotaDevolvida = codigorecolhimentocofinsnotadevolvida;
            CodigoRecolhimentoPis = codigorecolhimentopis;
            CodigoRecolhimentoCofins = codigorecolhimentocofins;
            CreditoPresumidoPis = creditopresumidopis;
            CreditoPresumidoCofins = creditopresumidocofins;
            IcmsStAntecipacaoTotalBaseCalculo = icmsstantecipacaototalbasecalculo;
            IcmsStAntecipacaoTotalAliquota = icmsstantecipacaototalaliquota;
            IcmsStAntecipacaoTotalValor = icmsstantecipacaototalvalor;
            CodigoRecolhimentoIpi = codigorecolhimentoipi;
            CodigoCEST = codigocest;
        }

        /// <summary>
        /// Record tag that begins every line from ObterLinha. It is constant and has no setter, so
        /// it cannot differ between instances.
        /// </summary>
        public string Tipo
        {
            get
            {
                return "1030";
            }
        }

        /// <summary>
        /// Plain values filled by the constructor or by the Com methods. Each keeps its type's
        /// default until set, so an unset string reaches Formatos.FormatarAlfanumerico as null and
        /// an unset decimal reaches FormatarNumerico as 0.
        /// </summary>
        public string CodigoProduto { get; protected set; }
        public decimal Quantidade { get; protected set; }
        public decimal ValorTotal { get; protected set; }
        public decimal ValorIpi { get; protected set; }
        public decimal BaseCalculo { get; protected set; }
        /// <summary>
        /// Constant 1, with no setter and no constructor parameter, so every line carries the same
        /// value in this slot. It is passed to FormatarNumerico with 0 as the second argument.
        /// </summary>
        public int TipoLancamento { get { return 1; } }
        /// <summary>
        /// If ComData is never called, this stays DateTime.MinValue, and that is the value
        /// FormatarData receives with the day/month/year pattern.
        /// </summary>
        public DateTime Data { get; protected set; }
        public string NumeroDI { get; protected set; }
        public string CodigoSituacaoTributaria { get; protected set; }
        public decimal ValorBrutoProduto { get; protected set; }
        public decimal ValorDesconto { get; protected set; }
        public decimal BaseCalculoIcms { get; protected set; }
        public decimal BaseCalculoIcmsST { get; protected set; }
        public decimal AliquotaIcms { get; protected set; }
        public string ProdutoIncentivado { get; protected set; }
        public string CodigoApuracao { get; protected set; }
        public decimal ValorFrete { get; protected set; }
        public decimal ValorSeguro { get; protected set; }
        public decimal ValorDespesasAcessorias { get; protected set; }
        public decimal QuantidadeGasolina { get; protected set; }
        public decimal ValorIcms { get; protected set; }
        public decimal ValorSubtri { get; protected set; }
        public decimal ValorIsentasIpi { get; protected set; }
        public decimal ValorOutrasIpi { get; protected set; }
        public decimal IcmsNfp { get; protected set; }
        public decimal ValorUnitario { get; protected set; }
        public decimal AliquotaSubstituicaoTributaria { get; protected set; }
        public string CodigoTributacaoIpi { get; protected set; }
        public decimal AliquotaIpi { get; protected set; }
        public decimal BaseCalculoIssqn { get; protected set; }
        public decimal AliquotaIssqn { get; protected set; }
        public decimal ValorIssqn { get; protected set; }
        /// <summary>
        /// Held as an int, unlike most numeric values here, and passed to FormatarNumerico with 0
        /// instead of 2 as the second argument. CstPis and CstCofins are handled the same way.
        /// </summary>
        public int Cfop { get; protected set; }
        public string SerieFabricacaoEcf { get; protected set; }
        public decimal AliquotaPis { get; protected set; }
        public decimal ValorPis { get; protected set; }
        public decimal AliquotaCofins { get; protected set; }
        public decimal ValorCofins { get; protected set; }
        public decimal CustoTotalProduto { get; protected set; }
        public int CstPis { get; protected set; }
        public decimal BaseCalculoPis { get; protected set; }
        public int CstCofins { get; protected set; }
        public decimal BaseCalculoCofins { get; protected set; }
        public string ChassiVeiculo { get; protected set; }
        public string TipoOperacaoVeiculo { get; protected set; }
        public string LoteMedicamento { get; protected set; }
        public decimal QuantidadeLoteMedicamento { get; protected set; }
        /// <summary>
        /// Like Data and DataFabricacaoMedicamento, this stays DateTime.MinValue on items that
        /// never call its Com method, and ObterLinha still writes it.
        /// </summary>
        public DateTime DataValidadeMedicamento { get; protected set; }
        public DateTime DataFabricacaoMedicamento { get; protected set; }
        public string ReferenciaBaseCalculo { get; protected set; }
        public decimal ValorTabeladoMaximo { get; protected set; }
        public string NumeroSerieArma { get; protected set; }
        public string NumeroSerieCano { get; protected set; }
        public string EnquadramentoIpi { get; protected set; }
        /// <summary>
        /// Derived on every read from _movimentouEstoque: false gives "N" and true gives "S". It
        /// has no setter, so ComMovimentouEstoque is the only way to change it after construction.
        /// </summary>
        public string MovimentacaoFisicaProduto { get { return _movimentouEstoque == false ? "N" : "S"; } }
        public string UnidadeComercializada { get; protected set; }
        public string ComplementoCfop { get; protected set; }
        public string TanqueCombustivel { get; protected set; }
        public decimal ValorContabil { get; protected set; }
        public decimal QuantidadeTributavelPisPorUnidadeMedida { get; protected set; }
        public decimal ValorUnidadePisPorUnidadeMedida { get; protected set; }
        public decimal ValorPisUnidadeMedida { get; protected set; }
        public decimal QuantidadeTributavelCofinsPorUnidadeMedida { get; protected set; }
        public decimal ValorUnidadeCofinsPorUnidadeMedida { get; protected set; }
        public decimal ValorCofinsPorUnidadeMedida { get; protected set; }
        /// <summary>
        /// Derived on every read. The stored _tipoItem goes to
        /// HelperBaseCredito.ObterCodigoBaseCredito, and the returned string is written to the line
        /// as an alphanumeric value.
        /// </summary>
        public string BaseCredito
        {
            get
            {
                // Runs each time the property is read, including once for every ObterLinha call.
                return HelperBaseCredito.ObterCodigoBaseCredito(_tipoItem);
            }
        }
        public string NumeroNotaReducaoZCupomFiscalDevolvido { get; protected set; }
        public string DescricaoComplementar { get; protected set; }
        public string NotaDevolvidaCstPis { get; protected set; }
        public string NotaDevolvidaCstCofins { get; protected set; }
        public string NotaDevolvidaVinculoCreditoPis { get; protected set; }
        public string NotaDevolvidaVinculoCreditoCofins { get; protected set; }
        public decimal ExclusaoPis { get; protected set; }
        public decimal ExclusaoCofins { get; protected set; }
        public decimal BaseCalculoIcmsCargaMedia { get; protected set; }
        public decimal AliquotaIcmsCargaMedia { get; protected set; }
        public decimal ValorIcmsCargaMedia { get; protected set; }
        public string NumeroSerieEcfDocumentoDevolvido { get; protected set; }
        public decimal PisCofinsPercentualReducaoBaseCalculo { get; protected set; }
        public string CodigoRecolhimentoPisNotaDevolvida { get; protected set; }
        public string CodigoRecolhimentoCofinsNotaDevolvida { get; protected set; }
        public string CodigoRecolhimentoPis { get; protected set; }
        public string CodigoRecolhimentoCofins { get; protected set; }
        public decimal CreditoPresumidoPis { get; protected set; }
        public decimal CreditoPresumidoCofins { get; protected set; }
        public decimal IcmsStAntecipacaoTotalBaseCalculo { get; protected set; }
        public decimal IcmsStAntecipacaoTotalAliquota { get; protected set; }
        public decimal IcmsStAntecipacaoTotalValor { get; protected set; }
        public string CodigoRecolhimentoIpi { get; protected set; }
        public string CodigoCEST { get; protected set; }

        /// <summary>
        /// Start of a chain. It returns an instance holding only default values. A line produced
        /// from it directly still carries Tipo, TipoLancamento 1 and "N" for
        /// MovimentacaoFisicaProduto.
        /// </summary>
        public static Registro1030 Criar()
        {
            return new Registro1030();
        }

        /// <summary>
        /// Copies the current state into a new instance by passing every stored value, including
        /// the two private fields, to the full constructor. Each Com method calls it after its
        /// assignment, so every step of a chain allocates a new object.
        /// </summary>
        protected Registro1030 Build()
        {
            // The arguments mirror the constructor parameters one for one. _movimentouEstoque and
            // _tipoItem are read from the fields because their public counterparts are derived
            // strings that cannot be fed back in.
            return new Registro1030(CodigoProduto, Quantidade, ValorTotal, ValorIpi, BaseCalculo, Data, NumeroDI, CodigoSituacaoTributaria, ValorBrutoProduto, ValorDesconto, BaseCalculoIcms, BaseCalculoIcmsST, AliquotaIcms, ProdutoIncentivado, CodigoApuracao, ValorFrete, ValorSeguro, ValorDespesasAcessorias, QuantidadeGasolina, ValorIcms, ValorSubtri, ValorIsentasIpi, ValorOutrasIpi, IcmsNfp, ValorUnitario, AliquotaSubstituicaoTributaria, CodigoTributacaoIpi, AliquotaIpi, BaseCalculoIssqn, AliquotaIssqn, ValorIssqn, Cfop, SerieFabricacaoEcf, AliquotaPis, ValorPis, AliquotaCofins, ValorCofins, CustoTotalProduto, CstPis, BaseCalculoPis, CstCofins, BaseCalculoCofins, ChassiVeiculo, TipoOperacaoVeiculo, LoteMedicamento, QuantidadeLoteMedicamento, DataValidadeMedicamento, DataFabricacaoMedicamento, ReferenciaBaseCalculo, ValorTabeladoMaximo, NumeroSerieArma, NumeroSerieCano, EnquadramentoIpi, _movimentouEstoque, UnidadeComercializada, ComplementoCfop, TanqueCombustivel, ValorContabil, QuantidadeTributavelPisPorUnidadeMedida, ValorUnidadePisPorUnidadeMedida, ValorPisUnidadeMedida, QuantidadeTributavelCofinsPorUnidadeMedida, ValorUnidadeCofinsPorUnidadeMedida, ValorCofinsPorUnidadeMedida, _tipoItem, NumeroNotaReducaoZCupomFiscalDevolvido, DescricaoComplementar, NotaDevolvidaCstPis, NotaDevolvidaCstCofins, NotaDevolvidaVinculoCreditoPis, NotaDevolvidaVinculoCreditoCofins, ExclusaoPis, ExclusaoCofins, BaseCalculoIcmsCargaMedia, AliquotaIcmsCargaMedia, ValorIcmsCargaMedia, NumeroSerieEcfDocumentoDevolvido, PisCofinsPercentualReducaoBaseCalculo, CodigoRecolhimentoPisNotaDevolvida, CodigoRecolhimentoCofinsNotaDevolvida, CodigoRecolhimentoPis, CodigoRecolhimentoCofins, CreditoPresumidoPis, CreditoPresumidoCofins, IcmsStAntecipacaoTotalBaseCalculo, IcmsStAntecipacaoTotalAliquota, IcmsStAntecipacaoTotalValor, CodigoRecolhimentoIpi, CodigoCEST);
        }

        /// <summary>
        /// Pattern shared by every Com method: assign to the receiver, then return Build's copy.
        /// Traced: e = Criar(); c1 = e.ComCodigoProduto("A") sets e.CodigoProduto to "A" and
        /// returns a new c1 holding "A". Then c2 = c1.ComQuantidade(2m) sets c1.Quantidade to 2 and
        /// returns c2 holding "A" and 2, while e still has Quantidade 0. Keep and use the value
        /// returned by the last call.
        /// </summary>
        public Registro1030 ComCodigoProduto(string codigoproduto)
        {
            CodigoProduto = codigoproduto;
            // Build runs after the assignment, so the returned copy already contains the new
            // value.
            return Build();
        }

        public Registro1030 ComQuantidade(decimal quantidade)
        {
            Quantidade = quantidade;
            return Build();
        }

        public Registro1030 ComValorTotal(decimal valortotal)
        {
            ValorTotal = valortotal;
            return Build();
        }

        public Registro1030 ComValorIpi(decimal valoripi)
        {
            ValorIpi = valoripi;
            return Build();
        }

        public Registro1030 ComBaseCalculo(decimal basecalculo)
        {
            BaseCalculo = basecalculo;
            return Build();
        }

        /// <summary>
        /// Sets the date that ObterLinha writes right after TipoLancamento. Without this call, the
        /// line gets the DateTime.MinValue default.
        /// </summary>
        public Registro1030 ComData(DateTime data)
        {
            Data = data;
            return Build();
        }

        public Registro1030 ComNumeroDI(string numerodi)
        {
            NumeroDI = numerodi;
            return Build();
        }

        public Registro1030 ComCodigoSituacaoTributaria(string codigosituacaotributaria)
        {
            CodigoSituacaoTributaria = codigosituacaotributaria;
            return Build();
        }

        public Registro1030 ComValorBrutoProduto(decimal valorbrutoproduto)
        {
            ValorBrutoProduto = valorbrutoproduto;
            return Build();
        }

        public Registro1030 ComValorDesconto(decimal valordesconto)
        {
            ValorDesconto = valordesconto;
            return Build();
        }

        public Registro1030 ComBaseCalculoIcms(decimal basecalculoicms)
        {
            BaseCalculoIcms = basecalculoicms;
            return Build();
        }

        public Registro1030 ComBaseCalculoIcmsST(decimal basecalculoicmsst)
        {
            BaseCalculoIcmsST = basecalculoicmsst;
            return Build();
        }

        public Registro1030 ComAliquotaIcms(decimal aliquotaicms)
        {
            AliquotaIcms = aliquotaicms;
            return Build();
        }

        public Registro1030 ComProdutoIncentivado(string produtoincentivado)
        {
            ProdutoIncentivado = produtoincentivado;
            return Build();
        }

        public Registro1030 ComCodigoApuracao(string codigoapuracao)
        {
            CodigoApuracao = codigoapuracao;
            return Build();
        }

        public Registro1030 ComValorFrete(decimal valorfrete)
        {
            ValorFrete = valorfrete;
            return Build();
        }

        public Registro1030 ComValorSeguro(decimal valorseguro)
        {
            ValorSeguro = valorseguro;
            return Build();
        }

        public Registro1030 ComValorDespesasAcessorias(decimal valordespesasacessorias)
        {
            ValorDespesasAcessorias = valordespesasacessorias;
            return Build();
        }

        public Registro1030 ComQuantidadeGasolina(decimal quantidadegasolina)
        {
            QuantidadeGasolina = quantidadegasolina;
            return Build();
        }

        public Registro1030 ComValorIcms(decimal valoricms)
        {
            ValorIcms = valoricms;
            return Build();
        }

        public Registro1030 ComValorSubtri(decimal valorsubtri)
        {
            ValorSubtri = valorsubtri;
            return Build();
        }

        public Registro1030 ComValorIsentasIpi(decimal valorisentasipi)
        {
            ValorIsentasIpi = valorisentasipi;
            return Build();
        }

        public Registro1030 ComValorOutrasIpi(decimal valoroutrasipi)
        {
            ValorOutrasIpi = valoroutrasipi;
            return Build();
        }

        public Registro1030 ComIcmsNfp(decimal icmsnfp)
        {
            IcmsNfp = icmsnfp;
            return Build();
        }

        public Registro1030 ComValorUnitario(decimal valorunitario)
        {
            ValorUnitario = valorunitario;
            return Build();
        }

        public Registro1030 ComAliquotaSubstituicaoTributaria(decimal aliquotasubstituicaotributaria)
        {
            AliquotaSubstituicaoTributaria = aliquotasubstituicaotributaria;
            return Build();
        }

        public Registro1030 ComCodigoTributacaoIpi(string codigotributacaoipi)
        {
            CodigoTributacaoIpi = codigotributacaoipi;
            return Build();
        }

        public Registro1030 ComAliquotaIpi(decimal aliquotaipi)
        {
            AliquotaIpi = aliquotaipi;
            return Build();
        }

        public Registro1030 ComBaseCalculoIssqn(decimal basecalculoissqn)
        {
            BaseCalculoIssqn = basecalculoissqn;
            return Build();
        }

        public Registro1030 ComAliquotaIssqn(decimal aliquotaissqn)
        {
            AliquotaIssqn = aliquotaissqn;
            return Build();
        }

        public Registro1030 ComValorIssqn(decimal valorissqn)
        {
            ValorIssqn = valorissqn;
            return Build();
        }

        /// <summary>
        /// Takes an int, so any leading zeros in a code cannot be held in this value. The text
        /// written depends only on how FormatarNumerico renders an integer when given 0 as its
        /// second argument.
        /// </summary>
        public Registro1030 ComCfop(int cfop)
        {
            Cfop = cfop;
            return Build();
        }

        public Registro1030 ComSerieFabricacaoEcf(string seriefabricacaoecf)
        {
            SerieFabricacaoEcf = seriefabricacaoecf;
            return Build();
        }

        /// <summary>
        /// The rate and the amount for PIS are set independently. ValorPis is not computed from
        /// BaseCalculoPis and AliquotaPis, so the caller must supply values that agree.
        /// </summary>
        public Registro1030 ComAliquotaPis(decimal aliquotapis)
        {
            AliquotaPis = aliquotapis;
            return Build();
        }

        public Registro1030 ComValorPis(decimal valorpis)
        {
            ValorPis = valorpis;
            return Build();
        }

        public Registro1030 ComAliquotaCofins(decimal aliquotacofins)
        {
            AliquotaCofins = aliquotacofins;
            return Build();
        }

        public Registro1030 ComValorCofins(decimal valorcofins)
        {
            ValorCofins = valorcofins;
            return Build();
        }

        public Registro1030 ComCustoTotalProduto(decimal custototalproduto)
        {
            CustoTotalProduto = custototalproduto;
            return Build();
        }

        /// <summary>
        /// CstPis and CstCofins are ints. Their returned-invoice counterparts, NotaDevolvidaCstPis
        /// and NotaDevolvidaCstCofins, are strings and go through FormatarAlfanumerico instead.
        /// </summary>
        public Registro1030 ComCstPis(int cstpis)
        {
            CstPis = cstpis;
            return Build();
        }

        public Registro1030 ComBaseCalculoPis(decimal basecalculopis)
        {
            BaseCalculoPis = basecalculopis;
            return Build();
        }

        public Registro1030 ComCstCofins(int cstcofins)
        {
            CstCofins = cstcofins;
            return Build();
        }

        public Registro1030 ComBaseCalculoCofins(decimal basecalculocofins)
        {
            BaseCalculoCofins = basecalculocofins;
            return Build();
        }

        public Registro1030 ComChassiVeiculo(string chassiveiculo)
        {
            ChassiVeiculo = chassiveiculo;
            return Build();
        }

        public Registro1030 ComTipoOperacaoVeiculo(string tipooperacaoveiculo)
        {
            TipoOperacaoVeiculo = tipooperacaoveiculo;
            return Build();
        }

        public Registro1030 ComLoteMedicamento(string lotemedicamento)
        {
            LoteMedicamento = lotemedicamento;
            return Build();
        }

        public Registro1030 ComQuantidadeLoteMedicamento(decimal quantidadelotemedicamento)
        {
            QuantidadeLoteMedicamento = quantidadelotemedicamento;
            return Build();
        }

        /// <summary>
        /// Both medicine dates are always written by ObterLinha, so items without medicine data
        /// carry the DateTime.MinValue default in these two slots.
        /// </summary>
        public Registro1030 ComDataValidadeMedicamento(DateTime datavalidademedicamento)
        {
            DataValidadeMedicamento = datavalidademedicamento;
            return Build();
        }

        public Registro1030 ComDataFabricacaoMedicamento(DateTime datafabricacaomedicamento)
        {
            DataFabricacaoMedicamento = datafabricacaomedicamento;
            return Build();
        }

        public Registro1030 ComReferenciaBaseCalculo(string referenciabasecalculo)
        {
            ReferenciaBaseCalculo = referenciabasecalculo;
            return Build();
        }

        public Registro1030 ComValorTabeladoMaximo(decimal valortabeladomaximo)
        {
            ValorTabeladoMaximo = valortabeladomaximo;
            return Build();
        }

        public Registro1030 ComNumeroSerieArma(string numeroseriearma)
        {
            NumeroSerieArma = numeroseriearma;
            return Build();
        }

        public Registro1030 ComNumeroSerieCano(string numeroseriecano)
        {
            NumeroSerieCano = numeroseriecano;
            return Build();
        }

        public Registro1030 ComEnquadramentoIpi(string enquadramentoipi)
        {
            EnquadramentoIpi = enquadramentoipi;
            return Build();
        }

        /// <summary>
        /// Only setter for the private flag. Passing true changes MovimentacaoFisicaProduto from
        /// "N" to "S" on both the receiver and the returned copy.
        /// </summary>
        public Registro1030 ComMovimentouEstoque(bool movimentouEstoque)
        {
            _movimentouEstoque = movimentouEstoque;
            return Build();
        }

        public Registro1030 ComUnidadeComercializada(string unidadecomercializada)
        {
            UnidadeComercializada = unidadecomercializada;
            return Build();
        }

        public Registro1030 ComComplementoCfop(string complementocfop)
        {
            ComplementoCfop = complementocfop;
            return Build();
        }

        public Registro1030 ComTanqueCombustivel(string tanquecombustivel)
        {
            TanqueCombustivel = tanquecombustivel;
            return Build();
        }

        public Registro1030 ComValorContabil(decimal valorcontabil)
        {
            ValorContabil = valorcontabil;
            return Build();
        }

        /// <summary>
        /// The six per-unit PIS and COFINS values are set one by one. Nothing here derives one from
        /// another, so quantity times unit value need not match the amount stored alongside them.
        /// </summary>
        public Registro1030 ComQuantidadeTributavelPisPorUnidadeMedida(decimal quantidadetributavelpisporunidademedida)
        {
            QuantidadeTributavelPisPorUnidadeMedida = quantidadetributavelpisporunidademedida;
            return Build();
        }

        public Registro1030 ComValorUnidadePisPorUnidadeMedida(decimal valorunidadepisporunidademedida)
        {
            ValorUnidadePisPorUnidadeMedida = valorunidadepisporunidademedida;
            return Build();
        }

        public Registro1030 ComValorPisUnidadeMedida(decimal valorpisunidademedida)
        {
            ValorPisUnidadeMedida = valorpisunidademedida;
            return Build();
        }

        public Registro1030 ComQuantidadeTributavelCofinsPorUnidadeMedida(decimal quantidadetributavelcofinsporunidademedida)
        {
            QuantidadeTributavelCofinsPorUnidadeMedida = quantidadetributavelcofinsporunidademedida;
            return Build();
        }

        public Registro1030 ComValorUnidadeCofinsPorUnidadeMedida(decimal valorunidadecofinsporunidademedida)
        {
            ValorUnidadeCofinsPorUnidadeMedida = valorunidadecofinsporunidademedida;
            return Build();
        }

        public Registro1030 ComValorCofinsPorUnidadeMedida(decimal valorcofinsporunidademedida)
        {
            ValorCofinsPorUnidadeMedida = valorcofinsporunidademedida;
            return Build();
        }

        /// <summary>
        /// Only setter for the private item type. The value stays raw here and is turned into a
        /// code only when BaseCredito is read, so the HelperBaseCredito mapping runs at
        /// serialization time, not at this call.
        /// </summary>
        public Registro1030 ComTipoItem(int tipoItem)
        {
            _tipoItem = tipoItem;
            return Build();
        }

        public Registro1030 ComNumeroNotaReducaoZCupomFiscalDevolvido(string numeronotareducaozcupomfiscaldevolvido)
        {
            NumeroNotaReducaoZCupomFiscalDevolvido = numeronotareducaozcupomfiscaldevolvido;
            return Build();
        }

        public Registro1030 ComDescricaoComplementar(string descricaocomplementar)
        {
            DescricaoComplementar = descricaocomplementar;
            return Build();
        }

        public Registro1030 ComNotaDevolvidaCstPis(string notadevolvidacstpis)
        {
            NotaDevolvidaCstPis = notadevolvidacstpis;
            return Build();
        }

        public Registro1030 ComNotaDevolvidaCstCofins(string notadevolvidacstcofins)
        {
            NotaDevolvidaCstCofins = notadevolvidacstcofins;
            return Build();
        }

        public Registro1030 ComNotaDevolvidaVinculoCreditoPis(string notadevolvidavinculocreditopis)
        {
            NotaDevolvidaVinculoCreditoPis = notadevolvidavinculocreditopis;
            return Build();
        }

        public Registro1030 ComNotaDevolvidaVinculoCreditoCofins(string notadevolvidavinculocreditocofins)
        {
            NotaDevolvidaVinculoCreditoCofins = notadevolvidavinculocreditocofins;
            return Build();
        }

        public Registro1030 ComExclusaoPis(decimal exclusaopis)
        {
            ExclusaoPis = exclusaopis;
            return Build();
        }

        public Registro1030 ComExclusaoCofins(decimal exclusaocofins)
        {
            ExclusaoCofins = exclusaocofins;
            return Build();
        }

        public Registro1030 ComBaseCalculoIcmsCargaMedia(decimal basecalculoicmscargamedia)
        {
            BaseCalculoIcmsCargaMedia = basecalculoicmscargamedia;
            return Build();
        }

        public Registro1030 ComAliquotaIcmsCargaMedia(decimal aliquotaicmscargamedia)
        {
            AliquotaIcmsCargaMedia = aliquotaicmscargamedia;
            return Build();
        }

        public Registro1030 ComValorIcmsCargaMedia(decimal valoricmscargamedia)
        {
            ValorIcmsCargaMedia = valoricmscargamedia;
            return Build();
        }

        public Registro1030 ComNumeroSerieEcfDocumentoDevolvido(string numeroserieecfdocumentodevolvido)
        {
            NumeroSerieEcfDocumentoDevolvido = numeroserieecfdocumentodevolvido;
            return Build();
        }

        /// <summary>
        /// A single value named for both PIS and COFINS. It fills one slot in the line, between
        /// NumeroSerieEcfDocumentoDevolvido and CodigoRecolhimentoPisNotaDevolvida.
        /// </summary>
        public Registro1030 ComPisCofinsPercentualReducaoBaseCalculo(decimal piscofinspercentualreducaobasecalculo)
        {
            PisCofinsPercentualReducaoBaseCalculo = piscofinspercentualreducaobasecalculo;
            return Build();
        }

        public Registro1030 ComCodigoRecolhimentoPisNotaDevolvida(string codigorecolhimentopisnotadevolvida)
        {
            CodigoRecolhimentoPisNotaDevolvida = codigorecolhimentopisnotadevolvida;
            return Build();
        }

        public Registro1030 ComCodigoRecolhimentoCofinsNotaDevolvida(string codigorecolhimentocofinsnotadevolvida)
        {
            CodigoRecolhimentoCofinsNotaDevolvida = codigorecolhimentocofinsnotadevolvida;
            return Build();
        }

        public Registro1030 ComCodigoRecolhimentoPis(string codigorecolhimentopis)
        {
            CodigoRecolhimentoPis = codigorecolhimentopis;
            return Build();
        }

        public Registro1030 ComCodigoRecolhimentoCofins(string codigorecolhimentocofins)
        {
            CodigoRecolhimentoCofins = codigorecolhimentocofins;
            return Build();
        }

        public Registro1030 ComCreditoPresumidoPis(decimal creditopresumidopis)
        {
            CreditoPresumidoPis = creditopresumidopis;
            return Build();
        }

        public Registro1030 ComCreditoPresumidoCofins(decimal creditopresumidocofins)
        {
            CreditoPresumidoCofins = creditopresumidocofins;
            return Build();
        }

        public Registro1030 ComIcmsStAntecipacaoTotalBaseCalculo(decimal icmsstantecipacaototalbasecalculo)
        {
            IcmsStAntecipacaoTotalBaseCalculo = icmsstantecipacaototalbasecalculo;
            return Build();
        }

        public Registro1030 ComIcmsStAntecipacaoTotalAliquota(decimal icmsstantecipacaototalaliquota)
        {
            IcmsStAntecipacaoTotalAliquota = icmsstantecipacaototalaliquota;
            return Build();
        }

        public Registro1030 ComIcmsStAntecipacaoTotalValor(decimal icmsstantecipacaototalvalor)
        {
            IcmsStAntecipacaoTotalValor = icmsstantecipacaototalvalor;
            return Build();
        }

        public Registro1030 ComCodigoRecolhimentoIpi(string codigorecolhimentoipi)
        {
            CodigoRecolhimentoIpi = codigorecolhimentoipi;
            return Build();
        }

        /// <summary>
        /// Last value in the constructor, Build and ObterLinha sequences. In ObterLinha, only
        /// Formatos.Delimitador follows it.
        /// </summary>
        public Registro1030 ComCodigoCEST(string codigocest)
        {
            CodigoCEST = codigocest;
            return Build();
        }

        /// <summary>
        /// Serializes the record by concatenating formatted values in one fixed sequence. The order
        /// of the terms is the layout of the line, so reordering them shifts every later field for
        /// whatever reads the file. Strings, codes and the derived S/N and base-credit values go
        /// through FormatarAlfanumerico with 0. Decimal amounts go through FormatarNumerico with 2,
        /// integer codes through FormatarNumerico with 0, and dates through FormatarData with a
        /// day/month/four-digit-year pattern.
        /// </summary>
        public string ObterLinha()
        {
            // Tipo is the first term, so every line begins with the record tag, and
            // Formatos.Delimitador closes it. The line is rebuilt from the current state on every
            // call: MovimentacaoFisicaProduto and BaseCredito are evaluated here. Calling this on
            // an instance that a later Com call has changed gives a different result.
            return Formatos.FormatarAlfanumerico(Tipo, 0) +
                   Formatos.FormatarAlfanumerico(CodigoProduto, 0) +
                   Formatos.FormatarNumerico(Quantidade, 2) +
                   Formatos.FormatarNumerico(ValorTotal, 2) +
                   Formatos.FormatarNumerico(ValorIpi, 2) +
                   Formatos.FormatarNumerico(BaseCalculo, 2) +
                   Formatos.FormatarNumerico(TipoLancamento, 0) +
                   Formatos.FormatarData(Data, "dd/MM/yyyy") +
                   Formatos.FormatarAlfanumerico(NumeroDI, 0) +
                   Formatos.FormatarAlfanumerico(CodigoSituacaoTributaria, 0) +
                   Formatos.FormatarNumerico(ValorBrutoProduto, 2) +
                   Formatos.FormatarNumerico(ValorDesconto, 2) +
                   Formatos.FormatarNumerico(BaseCalculoIcms, 2) +
                   Formatos.FormatarNumerico(BaseCalculoIcmsST, 2) +
                   Formatos.FormatarNumerico(AliquotaIcms, 2) +
                   Formatos.FormatarAlfanumerico(ProdutoIncentivado, 0) +
                   Formatos.FormatarAlfanumerico(CodigoApuracao, 0) +
                   Formatos.FormatarNumerico(ValorFrete, 2) +
                   Formatos.FormatarNumerico(ValorSeguro, 2) +
                   Formatos.FormatarNumerico(ValorDespesasAcessorias, 2) +
                   Formatos.FormatarNumerico(QuantidadeGasolina, 2) +
                   Formatos.FormatarNumerico(ValorIcms, 2) +
                   Formatos.FormatarNumerico(ValorSubtri, 2) +
                   Formatos.FormatarNumerico(ValorIsentasIpi, 2) +
                   Formatos.FormatarNumerico(ValorOutrasIpi, 2) +
                   Formatos.FormatarNumerico(IcmsNfp, 2) +
                   Formatos.FormatarNumerico(ValorUnitario, 2) +
                   Formatos.FormatarNumerico(AliquotaSubstituicaoTributaria, 2) +
                   Formatos.FormatarAlfanumerico(CodigoTributacaoIpi, 0) +
                   Formatos.FormatarNumerico(AliquotaIpi, 2) +
                   Formatos.FormatarNumerico(BaseCalculoIssqn, 2) +
                   Formatos.FormatarNumerico(AliquotaIssqn, 2) +
                   Formatos.FormatarNumerico(ValorIssqn, 2) +
                   Formatos.FormatarNumerico(Cfop, 0) +
                   Formatos.FormatarAlfanumerico(SerieFabricacaoEcf, 0) +
                   Formatos.FormatarNumerico(AliquotaPis, 2) +
                   Formatos.FormatarNumerico(ValorPis, 2) +
                   Formatos.FormatarNumerico(AliquotaCofins, 2) +
                   Formatos.FormatarNumerico(ValorCofins, 2) +
                   Formatos.FormatarNumerico(CustoTotalProduto, 2) +
                   Formatos.FormatarNumerico(CstPis, 0) +
                   Formatos.FormatarNumerico(BaseCalculoPis, 2) +
                   Formatos.FormatarNumerico(CstCofins, 0) +
                   Formatos.FormatarNumerico(BaseCalculoCofins, 2) +
                   Formatos.FormatarAlfanumerico(ChassiVeiculo, 0) +
                   Formatos.FormatarAlfanumerico(TipoOperacaoVeiculo, 0) +
                   Formatos.FormatarAlfanumerico(LoteMedicamento, 0) +
                   Formatos.FormatarNumerico(QuantidadeLoteMedicamento, 2) +
                   Formatos.FormatarData(DataValidadeMedicamento, "dd/MM/yyyy") +
                   Formatos.FormatarData(DataFabricacaoMedicamento, "dd/MM/yyyy") +
                   Formatos.FormatarAlfanumerico(ReferenciaBaseCalculo, 0) +
                   Formatos.FormatarNumerico(ValorTabeladoMaximo, 2) +
                   Formatos.FormatarAlfanumerico(NumeroSerieArma, 0) +
                   Formatos.FormatarAlfanumerico(NumeroSerieCano, 0) +
                   Formatos.FormatarAlfanumerico(EnquadramentoIpi, 0) +
                   Formatos.FormatarAlfanumerico(MovimentacaoFisicaProduto, 0) +
                   Formatos.FormatarAlfanumerico(UnidadeComercializada, 0) +
                   Formatos.FormatarAlfanumerico(ComplementoCfop, 0) +
                   Formatos.FormatarAlfanumerico(TanqueCombustivel, 0) +
                   Formatos.FormatarNumerico(ValorContabil, 2) +
                   Formatos.FormatarNumerico(QuantidadeTributavelPisPorUnidadeMedida, 2) +
                   Formatos.FormatarNumerico(ValorUnidadePisPorUnidadeMedida, 2) +
                   Formatos.FormatarNumerico(ValorPisUnidadeMedida, 2) +
                   Formatos.FormatarNumerico(QuantidadeTributavelCofinsPorUnidadeMedida, 2) +
                   Formatos.FormatarNumerico(ValorUnidadeCofinsPorUnidadeMedida, 2) +
                   Formatos.FormatarNumerico(ValorCofinsPorUnidadeMedida, 2) +
                   Formatos.FormatarAlfanumerico(BaseCredito, 0) +
                   Formatos.FormatarAlfanumerico(NumeroNotaReducaoZCupomFiscalDevolvido, 0) +
                   Formatos.FormatarAlfanumerico(DescricaoComplementar, 0) +
                   Formatos.FormatarAlfanumerico(NotaDevolvidaCstPis, 0) +
                   Formatos.FormatarAlfanumerico(NotaDevolvidaCstCofins, 0) +
                   Formatos.FormatarAlfanumerico(NotaDevolvidaVinculoCreditoCofins, 0) +
                   Formatos.FormatarNumerico(ExclusaoPis, 2) +
                   Formatos.FormatarNumerico(ExclusaoCofins, 2) +
                   Formatos.FormatarNumerico(BaseCalculoIcmsCargaMedia, 2) +
                   Formatos.FormatarNumerico(AliquotaIcmsCargaMedia, 2) +
                   Formatos.FormatarNumerico(ValorIcmsCargaMedia, 2) +
                   Formatos.FormatarAlfanumerico(NumeroSerieEcfDocumentoDevolvido, 0) +
                   Formatos.FormatarNumerico(PisCofinsPercentualReducaoBaseCalculo, 2) +
                   Formatos.FormatarAlfanumerico(CodigoRecolhimentoPisNotaDevolvida, 0) +
                   Formatos.FormatarAlfanumerico(CodigoRecolhimentoCofinsNotaDevolvida, 0) +
                   Formatos.FormatarAlfanumerico(CodigoRecolhimentoPis, 0) +
                   Formatos.FormatarAlfanumerico(CodigoRecolhimentoCofins, 0) +
                   Formatos.FormatarNumerico(CreditoPresumidoPis, 2) +
                   Formatos.FormatarNumerico(CreditoPresumidoCofins, 2) +
                   Formatos.FormatarNumerico(IcmsStAntecipacaoTotalBaseCalculo, 2) +
                   Formatos.FormatarNumerico(IcmsStAntecipacaoTotalAliquota, 2) +
                   Formatos.FormatarNumerico(IcmsStAntecipacaoTotalValor, 2) +
                   Formatos.FormatarAlfanumerico(CodigoRecolhimentoIpi, 0) +
                   Formatos.FormatarAlfanumerico(CodigoCEST, 0) +
                   Formatos.Delimitador;
        }
    }
}
