/*
 * Builds one text line for record type 2030, which holds a single item's product code, quantities,
 * tax bases, rates, amounts and related codes, and exposes it through the IRegistro contract.
 * Callers start from Criar, which yields an instance with every property at its default, then
 * chain Com methods. Each Com method assigns one value to the instance it is called on and returns
 * a fresh copy made by Build through the private all-fields constructor. ObterLinha then reads
 * every property in a fixed order, formats each through Formatos by type, and appends a trailing
 * delimiter. Tipo, TipoLancamento and MovimentacaoFisicaProduto are computed on read rather than
 * stored.
 */
using MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.Dominio.Interfaces;
using System;

namespace MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.Dominio.Classes
{
    /// <summary>
    /// The setters are protected and both constructors are private, so values enter only through
    /// the Com methods, which carry the whole set forward on every call. Adding a field means
    /// changing six places together: the property, the constructor parameter, the constructor
    /// assignment, the Build argument, a Com method and an ObterLinha term. If the constructor
    /// leaves a property unassigned, every Com call drops that value from the copy it returns.
    /// </summary>
    public class Registro2030 : IRegistro
    {
        /// <summary>
        /// Backing value for MovimentacaoFisicaProduto, kept as a bool and turned into a letter
        /// only when the line is written. It defaults to false, so a record never given
        /// ComMovimentouEstoque writes "N".
        /// </summary>
        private bool _movimentouEstoque;

        /// <summary>
        /// Reached only through Criar. It leaves every string null, every number zero and every
        /// DateTime at DateTime.MinValue, and ObterLinha passes those defaults to Formatos like any
        /// other value.
        /// </summary>
        private Registro2030() { }

        /// <summary>
        /// Takes every stored value by position, in the same order Build passes them. Most
        /// parameters are decimal or string, so swapping two neighbours still compiles and silently
        /// moves a value into the wrong property. This list and the one in Build must be edited
        /// together.
        /// </summary>
        private Registro2030(string codigoproduto, decimal quantidade, decimal valortotal, decimal valoripi, decimal basecalculo, DateTime data, string codigosituacaotributaria, decimal valorbrutoproduto, decimal valordesconto, decimal basecalculoicms, decimal basecalculoicmsst, decimal aliquotaicms, string codigochassiveiculo, string produtoincentivado, string codigoapuracao, string situacaotributariaecf, decimal valorfrete, decimal valorseguro, decimal valordespesasacessorias, decimal quantidadegasolina, decimal valoricms, decimal valorsubtri, decimal valorisentasipi, decimal valoroutrasipi, decimal valorunitario, decimal aliquotasubstituicaotributaria, string codigotributacaoipi, decimal aliquotaipi, decimal basecalculoissqn, decimal aliquotaissqn, decimal valorissqn, string lotemedicamento, DateTime datavalidademedicamento, string referenciabasecalculo, decimal valortabeladomaximo, string numeroseriearma, string numeroseriecano, string tipooperacaoveiculo, decimal quantidadecancelada, decimal valorcancelamento, decimal isentasicms, decimal naoincidenciaicms, decimal valoracumuladoadquiridost, DateTime datafabricacaomedicamento, string seriefabricacaoecf, int cstpis, decimal basecalculopis, decimal aliquotapis, decimal valorpis, int cstcofins, decimal basecalculocofins, decimal aliquotacofins, decimal valorcofins, decimal quantidadelotemedicamento, string enquadramentoipi, decimal quantidade5decimais, bool movimentouEstoque, string unidadecomercializada, int numerobico, decimal valorcontabil, decimal quantidadetributavelpisporunidademedida, decimal valorunidadepisporunidademedida, decimal valorpisunidademedida, decimal quantidadetributavelcofinsporunidademedida, decimal valorunidadecofinsporunidademedida, decimal valorcofinsporunidademedida, string notadevolvidanotaentradanumero, string descricaocomplementar, string naturezareceitapis, string naturezareceitacofins, decimal exclusaocooperativa, string notadevolvidacstpis, string notadevolvidacstcofins, string notadevolvidadata, string vinculocreditopis, string vinculocreditocofins, decimal basecalculofretepis, decimal impostofretepis, decimal basecalculoseguropis, decimal impostoseguropis, decimal basecalculodespesasacessoriaspis, decimal impostodespesasacessoriaspis, decimal basecalculofretecofins, decimal impostofretecofins, decimal basecalculosegurocofins, decimal impostosegurocofins, decimal basecalculodespesasacessoriascofins, decimal impostodespesasacessoriascofins, string tanquecombustivel, decimal basecalculoicmscargamedia, decimal aliquotaicmscargamedia, decimal valoricmscargamedia, decimal piscofinspercentualreducaobasecalculo, decimal icmsdifalbasecalculo, decimal icmsdifalaliquota, decimal icmsdifalvaloruforigem, decimal icmsdifalvalorufdestino, decimal icmsdifalvalorfcp, string codigorecolhimentopisnotadevolvida, string codigorecolhimentocofinsnotadevolvida, string codigorecolhimentopis, string codigorecolhimentocofins, string codigorecolhimentoipi, string codigocest, string prcodigobeneficio)
        {
            CodigoProduto = codigoproduto;
            Quantidade = quantidade;
            ValorTotal = valortotal;
            ValorIpi = valoripi;
            BaseCalculo = basecalculo;
            Data = data;
            CodigoSituacaoTributaria = codigosituacaotributaria;
            ValorBrutoProduto = valorbrutoproduto;
            ValorDesconto = valordesconto;
            BaseCalculoIcms = basecalculoicms;
            BaseCalculoIcmsST = basecalculoicmsst;
            AliquotaIcms = aliquotaicms;
            CodigoChassiVeiculo = codigochassiveiculo;
            ProdutoIncentivado = produtoincentivado;
            CodigoApuracao = codigoapuracao;
            SituacaoTributariaEcf = situacaotributariaecf;
            ValorFrete = valorfrete;
            ValorSeguro = valorseguro;
            ValorDespesasAcessorias = valordespesasacessorias;
            QuantidadeGasolina = quantidadegasolina;
            ValorIcms = valoricms;
            ValorSubtri = valorsubtri;
            ValorIsentasIpi = valorisentasipi;
            ValorOutrasIpi = valoroutrasipi;
            ValorUnitario = valorunitario;
            AliquotaSubstituicaoTributaria = aliquotasubstituicaotributaria;
            CodigoTributacaoIpi = codigotributacaoipi;
            AliquotaIpi = aliquotaipi;
            BaseCalculoIssqn = basecalculoissqn;
            AliquotaIssqn = aliquotaissqn;
            ValorIssqn = valorissqn;
            LoteMedicamento = lotemedicamento;
            DataValidadeMedicamento = datavalidademedicamento;
            ReferenciaBaseCalculo = referenciabasecalculo;
            ValorTabeladoMaximo = valortabeladomaximo;
            NumeroSerieArma = numeroseriearma;
            NumeroSerieCano = numeroseriecano;
            TipoOperacaoVeiculo = tipooperacaoveiculo;
            QuantidadeCancelada = quantidadecancelada;
            ValorCancelamento = valorcancelamento;
            IsentasIcms = isentasicms;
            NaoIncidenciaIcms = naoincidenciaicms;
            ValorAcumuladoAdquiridoST = valoracumuladoadquiridost;
            DataFabricacaoMedicamento = datafabricacaomedicamento;
            SerieFabricacaoEcf = seriefabricacaoecf;
            CstPis = cstpis;
            BaseCalculoPis = basecalculopis;
            AliquotaPis = aliquotapis;
            ValorPis = valorpis;
            CstCofins = cstcofins;
            BaseCalculoCofins = basecalculocofins;
            AliquotaCofins = aliquotacofins;
            ValorCofins = valorcofins;
            QuantidadeLoteMedicamento = quantidadelotemedicamento;
            EnquadramentoIpi = enquadramentoipi;
            Quantidade5Decimais = quantidade5decimais;


            // The stock flag has no settable property of its own, so it goes straight into the
            // field that MovimentacaoFisicaProduto reads.
            _movimentouEstoque = movimentouEstoque;
            UnidadeComercializada = unidadecomercializada;
            NumeroBico = numerobico;
            ValorContabil = valorcontabil;
            QuantidadeTributavelPisPorUnidadeMedida = quantidadetributavelpisporunidademedida;
            ValorUnidadePisPorUnidadeMedida = valorunidadepisporunidademedida;
            ValorPisUnidadeMedida = valorpisunidademedida;
            QuantidadeTributavelCofinsPorUnidadeMedida = quantidadetributavelcofinsporunidademedida;
            ValorUnidadeCofinsPorUnidadeMedida = valorunidadecofinsporunidademedida;
            ValorCofinsPorUnidadeMedida = valorcofinsporunidademedida;
            NotaDevolvidaNotaEntradaNumero = notadevolvidanotaentradanumero;
            DescricaoComplementar = descricaocomplementar;
            NaturezaReceitaPis = naturezareceitapis;
            NaturezaReceitaCofins = naturezareceitacofins;
            ExclusaoCooperativa = exclusaocooperativa;
            NotaDevolvidaCstPis = notadevolvidacstpis;
            NotaDevolvidaCstCofins = notadevolvidacstcofins;
            NotaDevolvidaData = notadevolvidadata;
            VinculoCreditoPis = vinculocreditopis;
            VinculoCreditoCofins = vinculocreditocofins;
            BaseCalculoFretePis = basecalculofretepis;
            ImpostoFretePis = impostofretepis;
            BaseCalculoSeguroPis = basecalculoseguropis;
            ImpostoSeguroPis = impostoseguropis;
            BaseCalculoDespesasAcessoriasPis = basecalculodespesasacessoriaspis;
            ImpostoDespesasAcessoriasPis = impostodespesasacessoriaspis;
            BaseCalculoFreteCofins = basecalculofretecofins;
            ImpostoFreteCofins = impostofretecofins;
            BaseCalculoSeguroCofins = basecalculosegurocofins;
            ImpostoSeguroCofins = impostosegurocofins;
            BaseCalculoDespesasAcessoriasCofins = basecalculodespesasacessoriascofins;
            ImpostoDespesasAcessoriasCofins = impostodespesasacessoriascofins;
            TanqueCombustivel = tanquecombustivel;
            BaseCalculoIcmsCargaMedia = basecalculoicmscargamedia;
            AliquotaIcmsCargaMedia = aliquotaicmscargamedia;
            ValorIcmsCargaMedia = valoricmscargamedia;
            PisCofinsPercentualReducaoBaseCalculo = piscofinspercentualreducaobasecalculo;
            IcmsDifalBaseCalculo = icmsdifalbasecalculo;
            IcmsDifalAliquota = icmsdifalaliquota;
            IcmsDifalValorUfOrigem = icmsdifalvaloruforigem;
            IcmsDifalValorUfDestino = icmsdifalvalorufdestino;
            IcmsDifalValorFcp = icmsdifalvalorfcp;
            CodigoRecolhimentoPisNotaDevolvida = codigorecolhimentopisnotadevolvida;
            CodigoRecolhimentoCofinsNotaDevolvida = codigorecolhimentocofinsnotadevolvida;
            CodigoRecolhimentoPis = codigorecolhimentopis;
            CodigoRecolhimentoCofins = codigorecolhimentocofins;
            CodigoRecolhimentoIpi = codigorecolhimentoipi;
            CodigoCEST = codigocest;
            PrCodigoBeneficio = prcodigobeneficio;
        }

        /// <summary>
        /// Record code written as the first field of every line. Because it is constant, it is
        /// neither a constructor parameter nor part of what Build copies.
        /// </summary>
        public string Tipo
        {
            get { return "2030"; }
        }

        /// <summary>
        /// First data field after Tipo. It stays null until ComCodigoProduto is called.
        /// </summary>
        public string CodigoProduto { get; protected set; }

        public decimal Quantidade { get; protected set; }

        public decimal ValorTotal { get; protected set; }

        public decimal ValorIpi { get; protected set; }

        /// <summary>
        /// Separate from BaseCalculoIcms, BaseCalculoPis, BaseCalculoCofins and the other bases.
        /// Each is set on its own, and nothing here derives one from another.
        /// </summary>
        public decimal BaseCalculo { get; protected set; }

        /// <summary>
        /// Always 1 for this record type. ObterLinha writes it as the seventh field, between
        /// BaseCalculo and Data.
        /// </summary>
        public int TipoLancamento
        {
            get { return 1; }
        }

        /// <summary>
        /// ObterLinha passes the full DateTime to Formatos.FormatarData with the pattern
        /// dd/MM/yyyy.
        /// </summary>
        public DateTime Data { get; protected set; }

        /// <summary>
        /// Held as a string, unlike CstPis and CstCofins, which are int. It is written through
        /// FormatarAlfanumerico.
        /// </summary>
        public string CodigoSituacaoTributaria { get; protected set; }

        public decimal ValorBrutoProduto { get; protected set; }

        public decimal ValorDesconto { get; protected set; }

        public decimal BaseCalculoIcms { get; protected set; }

        public decimal BaseCalculoIcmsST { get; protected set; }

        public decimal AliquotaIcms { get; protected set; }

        public string CodigoChassiVeiculo { get; protected set; }

        public string ProdutoIncentivado { get; protected set; }

        public string CodigoApuracao { get; protected set; }

        public string SituacaoTributariaEcf { get; protected set; }

        public decimal ValorFrete { get; protected set; }

        public decimal ValorSeguro { get; protected set; }

        public decimal ValorDespesasAcessorias { get; protected set; }

        public decimal QuantidadeGasolina { get; protected set; }
        /// <summary>
        /// From here to Quantidade5Decimais the properties follow the same pattern without blank
        /// lines. Their order still matches the constructor, Build and ObterLinha.
        /// </summary>
        public decimal ValorIcms { get; protected set; }
        public decimal ValorSubtri { get; protected set; }
        public decimal ValorIsentasIpi { get; protected set; }
        public decimal ValorOutrasIpi { get; protected set; }
        public decimal ValorUnitario { get; protected set; }
        public decimal AliquotaSubstituicaoTributaria { get; protected set; }
        public string CodigoTributacaoIpi { get; protected set; }
        public decimal AliquotaIpi { get; protected set; }
        public decimal BaseCalculoIssqn { get; protected set; }
        public decimal AliquotaIssqn { get; protected set; }
        public decimal ValorIssqn { get; protected set; }
        public string LoteMedicamento { get; protected set; }
        /// <summary>
        /// Not nullable, so a record that never calls ComDataValidadeMedicamento still carries
        /// DateTime.MinValue here. ObterLinha formats that value rather than skipping the field.
        /// </summary>
        public DateTime DataValidadeMedicamento { get; protected set; }
        public string ReferenciaBaseCalculo { get; protected set; }
        /// <summary>
        /// Stored and written with two decimals like the other amounts. No other value here is
        /// checked against it.
        /// </summary>
        public decimal ValorTabeladoMaximo { get; protected set; }
        public string NumeroSerieArma { get; protected set; }
        public string NumeroSerieCano { get; protected set; }
        public string TipoOperacaoVeiculo { get; protected set; }
        public decimal QuantidadeCancelada { get; protected set; }
        public decimal ValorCancelamento { get; protected set; }
        /// <summary>
        /// This and NaoIncidenciaIcms are plain decimals written one after the other with two
        /// decimals. Neither is subtracted from any base here.
        /// </summary>
        public decimal IsentasIcms { get; protected set; }
        public decimal NaoIncidenciaIcms { get; protected set; }
        public decimal ValorAcumuladoAdquiridoST { get; protected set; }
        /// <summary>
        /// Like DataValidadeMedicamento, it defaults to DateTime.MinValue and is written with the
        /// same dd/MM/yyyy pattern.
        /// </summary>
        public DateTime DataFabricacaoMedicamento { get; protected set; }
        public string SerieFabricacaoEcf { get; protected set; }
        /// <summary>
        /// Held as int, unlike the string CST fields for returned notes further down. ObterLinha
        /// writes it with zero decimal places.
        /// </summary>
        public int CstPis { get; protected set; }
        public decimal BaseCalculoPis { get; protected set; }
        /// <summary>
        /// AliquotaPis and AliquotaCofins are the only values written with four decimal places.
        /// Other rates such as AliquotaIcms and AliquotaIpi use two.
        /// </summary>
        public decimal AliquotaPis { get; protected set; }
        public decimal ValorPis { get; protected set; }
        public int CstCofins { get; protected set; }
        public decimal BaseCalculoCofins { get; protected set; }
        public decimal AliquotaCofins { get; protected set; }
        public decimal ValorCofins { get; protected set; }
        public decimal QuantidadeLoteMedicamento { get; protected set; }
        public string EnquadramentoIpi { get; protected set; }
        /// <summary>
        /// The only value written with five decimal places. It is set independently of Quantidade,
        /// which uses two, and nothing here keeps the two in agreement.
        /// </summary>
        public decimal Quantidade5Decimais { get; protected set; }


        /// <summary>
        /// Derived on every read: "S" when the stock flag is true, "N" otherwise, including when
        /// the flag was never set. ObterLinha writes it directly after Quantidade5Decimais.
        /// </summary>
        public string MovimentacaoFisicaProduto
        {
            get
            {
                if (_movimentouEstoque == false)
                    return "N";
                else
                    return "S";
            }
        }

        public string UnidadeComercializada { get; protected set; }

        /// <summary>
        /// Integer, written with zero decimals. It is 0 when never set.
        /// </summary>
        public int NumeroBico { get; protected set; }

        public decimal ValorContabil { get; protected set; }

        /// <summary>
        /// This and the five properties after it hold the per-measure quantity, unit value and
        /// amount for PIS and then COFINS. All six are written with two decimal places, in
        /// declaration order.
        /// </summary>
        public decimal QuantidadeTributavelPisPorUnidadeMedida { get; protected set; }



        public decimal ValorUnidadePisPorUnidadeMedida { get; protected set; }


        public decimal ValorPisUnidadeMedida { get; protected set; }


        public decimal QuantidadeTributavelCofinsPorUnidadeMedida { get; protected set; }


        public decimal ValorUnidadeCofinsPorUnidadeMedida { get; protected set; }


        public decimal ValorCofinsPorUnidadeMedida { get; protected set; }


        public string NotaDevolvidaNotaEntradaNumero { get; protected set; }

        public string DescricaoComplementar { get; protected set; }

        public string NaturezaReceitaPis { get; protected set; }

        public string NaturezaReceitaCofins { get; protected set; }

        /// <summary>
        /// Decimal written with two places among the otherwise textual fields that surround it in
        /// the line.
        /// </summary>
        public decimal ExclusaoCooperativa { get; protected set; }

        public string NotaDevolvidaCstPis { get; protected set; }

        public string NotaDevolvidaCstCofins { get; protected set; }

        /// <summary>
        /// Kept as a string rather than a DateTime, so ObterLinha passes it through
        /// FormatarAlfanumerico as given. Its textual form is up to the caller, not the dd/MM/yyyy
        /// pattern used for the other dates.
        /// </summary>
        public string NotaDevolvidaData { get; protected set; }

        public string VinculoCreditoPis { get; protected set; }

        public string VinculoCreditoCofins { get; protected set; }

        /// <summary>
        /// Frete, Seguro and DespesasAcessorias each get a base and a tax amount for PIS here, then
        /// the same three pairs for COFINS below. ObterLinha writes these twelve decimals back to
        /// back in exactly this order.
        /// </summary>
        public decimal BaseCalculoFretePis { get; protected set; }

        public decimal ImpostoFretePis { get; protected set; }

        public decimal BaseCalculoSeguroPis { get; protected set; }

        public decimal ImpostoSeguroPis { get; protected set; }

        public decimal BaseCalculoDespesasAcessoriasPis { get; protected set; }

        public decimal ImpostoDespesasAcessoriasPis { get; protected set; }

        public decimal BaseCalculoFreteCofins { get; protected set; }

        public decimal ImpostoFreteCofins { get; protected set; }

        public decimal BaseCalculoSeguroCofins { get; protected set; }

        public decimal ImpostoSeguroCofins { get; protected set; }

        public decimal BaseCalculoDespesasAcessoriasCofins { get; protected set; }

        public decimal ImpostoDespesasAcessoriasCofins { get; protected set; }

        /// <summary>
        /// Free text written through FormatarAlfanumerico. It is unrelated to NumeroBico, which is
        /// an int.
        /// </summary>
        public string TanqueCombustivel { get; protected set; }

        /// <summary>
        /// This base, rate and amount form one group. Each is stored as given and written with two
        /// decimals, with no calculation linking them.
        /// </summary>
        public decimal BaseCalculoIcmsCargaMedia { get; protected set; }

        public decimal AliquotaIcmsCargaMedia { get; protected set; }

        public decimal ValorIcmsCargaMedia { get; protected set; }

        /// <summary>
        /// A single percentage shared by PIS and COFINS. It is only stored and written; no base in
        /// this class is reduced by it.
        /// </summary>
        public decimal PisCofinsPercentualReducaoBaseCalculo { get; protected set; }

        /// <summary>
        /// This and the next four values are written consecutively with two decimals each, in the
        /// declared order.
        /// </summary>
        public decimal IcmsDifalBaseCalculo { get; protected set; }

        public decimal IcmsDifalAliquota { get; protected set; }

        public decimal IcmsDifalValorUfOrigem { get; protected set; }

        public decimal IcmsDifalValorUfDestino { get; protected set; }

        public decimal IcmsDifalValorFcp { get; protected set; }

        /// <summary>
        /// Five collection codes follow: PIS and COFINS for returned notes, then PIS, COFINS and
        /// IPI. All five are strings written through FormatarAlfanumerico.
        /// </summary>
        public string CodigoRecolhimentoPisNotaDevolvida { get; protected set; }

        public string CodigoRecolhimentoCofinsNotaDevolvida { get; protected set; }

        public string CodigoRecolhimentoPis { get; protected set; }

        public string CodigoRecolhimentoCofins { get; protected set; }

        public string CodigoRecolhimentoIpi { get; protected set; }

        /// <summary>
        /// Text code written next to last, before PrCodigoBeneficio.
        /// </summary>
        public string CodigoCEST { get; protected set; }

        public string PrCodigoBeneficio { get; protected set; }


        /// <summary>
        /// Entry point for building a record, since both constructors are private. The blank
        /// instance it returns can be passed to Com methods or to ObterLinha directly.
        /// </summary>
        public static Registro2030 Criar()
        {
            return new Registro2030();
        }

        /// <summary>
        /// Snapshots every stored value, including the private stock flag, into a new instance
        /// through the full constructor. Trace for Criar().ComCodigoProduto("A").ComQuantidade(2m):
        /// Criar gives R0. The first call sets R0.CodigoProduto to "A" and returns R1 carrying "A".
        /// The second call sets R1.Quantidade to 2 and returns R2 carrying both. R0 ends with "A"
        /// and quantity 0, while R1 also ends with both values, because each Com call changes its
        /// receiver before copying.
        /// </summary>
        protected Registro2030 Build()
        {
            // Arguments match the constructor's parameters one for one. Tipo, TipoLancamento and
            // MovimentacaoFisicaProduto are absent because they are computed, and
            // _movimentouEstoque stands in the slot the constructor names movimentouEstoque.
            return new Registro2030(CodigoProduto, Quantidade, ValorTotal, ValorIpi, BaseCalculo, Data, CodigoSituacaoTributaria, ValorBrutoProduto, ValorDesconto, BaseCalculoIcms, BaseCalculoIcmsST, AliquotaIcms, CodigoChassiVeiculo, ProdutoIncentivado, CodigoApuracao, SituacaoTributariaEcf, ValorFrete, ValorSeguro, ValorDespesasAcessorias, QuantidadeGasolina, ValorIcms, ValorSubtri, ValorIsentasIpi, ValorOutrasIpi, ValorUnitario, AliquotaSubstituicaoTributaria, CodigoTributacaoIpi, AliquotaIpi, BaseCalculoIssqn, AliquotaIssqn, ValorIssqn, LoteMedicamento, DataValidadeMedicamento, ReferenciaBaseCalculo, ValorTabeladoMaximo, NumeroSerieArma, NumeroSerieCano, TipoOperacaoVeiculo, QuantidadeCancelada, ValorCancelamento, IsentasIcms, NaoIncidenciaIcms, ValorAcumuladoAdquiridoST, DataFabricacaoMedicamento, SerieFabricacaoEcf, CstPis, BaseCalculoPis, AliquotaPis, ValorPis, CstCofins, BaseCalculoCofins, AliquotaCofins, ValorCofins, QuantidadeLoteMedicamento, EnquadramentoIpi, Quantidade5Decimais, _movimentouEstoque, UnidadeComercializada, NumeroBico, ValorContabil, QuantidadeTributavelPisPorUnidadeMedida, ValorUnidadePisPorUnidadeMedida, ValorPisUnidadeMedida, QuantidadeTributavelCofinsPorUnidadeMedida, ValorUnidadeCofinsPorUnidadeMedida, ValorCofinsPorUnidadeMedida, NotaDevolvidaNotaEntradaNumero, DescricaoComplementar, NaturezaReceitaPis, NaturezaReceitaCofins, ExclusaoCooperativa, NotaDevolvidaCstPis, NotaDevolvidaCstCofins, NotaDevolvidaData, VinculoCreditoPis, VinculoCreditoCofins, BaseCalculoFretePis, ImpostoFretePis, BaseCalculoSeguroPis, ImpostoSeguroPis, BaseCalculoDespesasAcessoriasPis, ImpostoDespesasAcessoriasPis, BaseCalculoFreteCofins, ImpostoFreteCofins, BaseCalculoSeguroCofins, ImpostoSeguroCofins, BaseCalculoDespesasAcessoriasCofins, ImpostoDespesasAcessoriasCofins, TanqueCombustivel, BaseCalculoIcmsCargaMedia, AliquotaIcmsCargaMedia, ValorIcmsCargaMedia, PisCofinsPercentualReducaoBaseCalculo, IcmsDifalBaseCalculo, IcmsDifalAliquota, IcmsDifalValorUfOrigem, IcmsDifalValorUfDestino, IcmsDifalValorFcp, CodigoRecolhimentoPisNotaDevolvida, CodigoRecolhimentoCofinsNotaDevolvida, CodigoRecolhimentoPis, CodigoRecolhimentoCofins, CodigoRecolhimentoIpi, CodigoCEST, PrCodigoBeneficio);
        }


        /// <summary>
        /// Every Com method has the same shape: assign the value to this instance, then return a
        /// new copy from Build. A chain continues on the returned copy. The receiver also keeps the
        /// new value, so earlier references to it see this change but none made afterwards on the
        /// copy.
        /// </summary>
        public Registro2030 ComCodigoProduto(string codigoproduto)
        {
            CodigoProduto = codigoproduto;
            return Build();
        }
        /// <summary>
        /// Sets only Quantidade. Quantidade5Decimais is a separate property and keeps whatever it
        /// held.
        /// </summary>
        public Registro2030 ComQuantidade(decimal quantidade)
        {
            Quantidade = quantidade;
            return Build();
        }
        public Registro2030 ComValorTotal(decimal valortotal)
        {
            ValorTotal = valortotal;
            return Build();
        }
        public Registro2030 ComValorIpi(decimal valoripi)
        {
            ValorIpi = valoripi;
            return Build();
        }
        public Registro2030 ComBaseCalculo(decimal basecalculo)
        {
            BaseCalculo = basecalculo;
            return Build();
        }
        /// <summary>
        /// Stores the full DateTime. Formatting with dd/MM/yyyy happens only in ObterLinha.
        /// </summary>
        public Registro2030 ComData(DateTime data)
        {
            Data = data;
            return Build();
        }
        public Registro2030 ComCodigoSituacaoTributaria(string codigosituacaotributaria)
        {
            CodigoSituacaoTributaria = codigosituacaotributaria;
            return Build();
        }
        public Registro2030 ComValorBrutoProduto(decimal valorbrutoproduto)
        {
            ValorBrutoProduto = valorbrutoproduto;
            return Build();
        }
        public Registro2030 ComValorDesconto(decimal valordesconto)
        {
            ValorDesconto = valordesconto;
            return Build();
        }
        public Registro2030 ComBaseCalculoIcms(decimal basecalculoicms)
        {
            BaseCalculoIcms = basecalculoicms;
            return Build();
        }
        public Registro2030 ComBaseCalculoIcmsST(decimal basecalculoicmsst)
        {
            BaseCalculoIcmsST = basecalculoicmsst;
            return Build();
        }
        /// <summary>
        /// The rate is stored as given. ObterLinha writes it with two decimals, unlike the PIS and
        /// COFINS rates.
        /// </summary>
        public Registro2030 ComAliquotaIcms(decimal aliquotaicms)
        {
            AliquotaIcms = aliquotaicms;
            return Build();
        }
        public Registro2030 ComCodigoChassiVeiculo(string codigochassiveiculo)
        {
            CodigoChassiVeiculo = codigochassiveiculo;
            return Build();
        }
        public Registro2030 ComProdutoIncentivado(string produtoincentivado)
        {
            ProdutoIncentivado = produtoincentivado;
            return Build();
        }
        public Registro2030 ComCodigoApuracao(string codigoapuracao)
        {
            CodigoApuracao = codigoapuracao;
            return Build();
        }
        public Registro2030 ComSituacaoTributariaEcf(string situacaotributariaecf)
        {
            SituacaoTributariaEcf = situacaotributariaecf;
            return Build();
        }
        /// <summary>
        /// Sets only the freight value. The freight base and tax for PIS and COFINS have their own
        /// Com methods and are not derived from this one.
        /// </summary>
        public Registro2030 ComValorFrete(decimal valorfrete)
        {
            ValorFrete = valorfrete;
            return Build();
        }
        public Registro2030 ComValorSeguro(decimal valorseguro)
        {
            ValorSeguro = valorseguro;
            return Build();
        }
        public Registro2030 ComValorDespesasAcessorias(decimal valordespesasacessorias)
        {
            ValorDespesasAcessorias = valordespesasacessorias;
            return Build();
        }
        public Registro2030 ComQuantidadeGasolina(decimal quantidadegasolina)
        {
            QuantidadeGasolina = quantidadegasolina;
            return Build();
        }
        /// <summary>
        /// Nothing links this amount to BaseCalculoIcms and AliquotaIcms. With a base of 100 and a
        /// rate of 18, this value stays 0 until it is set here.
        /// </summary>
        public Registro2030 ComValorIcms(decimal valoricms)
        {
            ValorIcms = valoricms;
            return Build();
        }
        public Registro2030 ComValorSubtri(decimal valorsubtri)
        {
            ValorSubtri = valorsubtri;
            return Build();
        }
        public Registro2030 ComValorIsentasIpi(decimal valorisentasipi)
        {
            ValorIsentasIpi = valorisentasipi;
            return Build();
        }
        public Registro2030 ComValorOutrasIpi(decimal valoroutrasipi)
        {
            ValorOutrasIpi = valoroutrasipi;
            return Build();
        }
        public Registro2030 ComValorUnitario(decimal valorunitario)
        {
            ValorUnitario = valorunitario;
            return Build();
        }
        public Registro2030 ComAliquotaSubstituicaoTributaria(decimal aliquotasubstituicaotributaria)
        {
            AliquotaSubstituicaoTributaria = aliquotasubstituicaotributaria;
            return Build();
        }
        public Registro2030 ComCodigoTributacaoIpi(string codigotributacaoipi)
        {
            CodigoTributacaoIpi = codigotributacaoipi;
            return Build();
        }
        public Registro2030 ComAliquotaIpi(decimal aliquotaipi)
        {
            AliquotaIpi = aliquotaipi;
            return Build();
        }
        public Registro2030 ComBaseCalculoIssqn(decimal basecalculoissqn)
        {
            BaseCalculoIssqn = basecalculoissqn;
            return Build();
        }
        public Registro2030 ComAliquotaIssqn(decimal aliquotaissqn)
        {
            AliquotaIssqn = aliquotaissqn;
            return Build();
        }
        public Registro2030 ComValorIssqn(decimal valorissqn)
        {
            ValorIssqn = valorissqn;
            return Build();
        }
        public Registro2030 ComLoteMedicamento(string lotemedicamento)
        {
            LoteMedicamento = lotemedicamento;
            return Build();
        }
        /// <summary>
        /// Overwrites the DateTime.MinValue default. Without this call, the default is what
        /// ObterLinha formats.
        /// </summary>
        public Registro2030 ComDataValidadeMedicamento(DateTime datavalidademedicamento)
        {
            DataValidadeMedicamento = datavalidademedicamento;
            return Build();
        }
        public Registro2030 ComReferenciaBaseCalculo(string referenciabasecalculo)
        {
            ReferenciaBaseCalculo = referenciabasecalculo;
            return Build();
        }
        public Registro2030 ComValorTabeladoMaximo(decimal valortabeladomaximo)
        {
            ValorTabeladoMaximo = valortabeladomaximo;
            return Build();
        }
        public Registro2030 ComNumeroSerieArma(string numeroseriearma)
        {
            NumeroSerieArma = numeroseriearma;
            return Build();
        }
        public Registro2030 ComNumeroSerieCano(string numeroseriecano)
        {
            NumeroSerieCano = numeroseriecano;
            return Build();
        }
        public Registro2030 ComTipoOperacaoVeiculo(string tipooperacaoveiculo)
        {
            TipoOperacaoVeiculo = tipooperacaoveiculo;
            return Build();
        }
        public Registro2030 ComQuantidadeCancelada(decimal quantidadecancelada)
        {
            QuantidadeCancelada = quantidadecancelada;
            return Build();
        }
        public Registro2030 ComValorCancelamento(decimal valorcancelamento)
        {
            ValorCancelamento = valorcancelamento;
            return Build();
        }
        public Registro2030 ComIsentasIcms(decimal isentasicms)
        {
            IsentasIcms = isentasicms;
            return Build();
        }
        public Registro2030 ComNaoIncidenciaIcms(decimal naoincidenciaicms)
        {
            NaoIncidenciaIcms = naoincidenciaicms;
            return Build();
        }
        public Registro2030 ComValorAcumuladoAdquiridoST(decimal valoracumuladoadquiridost)
        {
            ValorAcumuladoAdquiridoST = valoracumuladoadquiridost;
            return Build();
        }
        /// <summary>
        /// Same rule as the expiry date: the DateTime.MinValue default stands unless this is
        /// called.
        /// </summary>
        public Registro2030 ComDataFabricacaoMedicamento(DateTime datafabricacaomedicamento)
        {
            DataFabricacaoMedicamento = datafabricacaomedicamento;
            return Build();
        }
        public Registro2030 ComSerieFabricacaoEcf(string seriefabricacaoecf)
        {
            SerieFabricacaoEcf = seriefabricacaoecf;
            return Build();
        }
        /// <summary>
        /// Takes an int, so a code held as text elsewhere has to be converted before this call.
        /// ObterLinha writes it with zero decimals.
        /// </summary>
        public Registro2030 ComCstPis(int cstpis)
        {
            CstPis = cstpis;
            return Build();
        }
        public Registro2030 ComBaseCalculoPis(decimal basecalculopis)
        {
            BaseCalculoPis = basecalculopis;
            return Build();
        }
        /// <summary>
        /// Written later with four decimal places, so a value such as 1.65 keeps two more places of
        /// precision than the other rates.
        /// </summary>
        public Registro2030 ComAliquotaPis(decimal aliquotapis)
        {
            AliquotaPis = aliquotapis;
            return Build();
        }
        /// <summary>
        /// Not computed from BaseCalculoPis and AliquotaPis. Base 1000 and rate 1.65 leave this at
        /// 0 until the caller supplies the amount.
        /// </summary>
        public Registro2030 ComValorPis(decimal valorpis)
        {
            ValorPis = valorpis;
            return Build();
        }
        /// <summary>
        /// Same int handling as ComCstPis.
        /// </summary>
        public Registro2030 ComCstCofins(int cstcofins)
        {
            CstCofins = cstcofins;
            return Build();
        }
        public Registro2030 ComBaseCalculoCofins(decimal basecalculocofins)
        {
            BaseCalculoCofins = basecalculocofins;
            return Build();
        }
        /// <summary>
        /// Written with four decimal places, like AliquotaPis.
        /// </summary>
        public Registro2030 ComAliquotaCofins(decimal aliquotacofins)
        {
            AliquotaCofins = aliquotacofins;
            return Build();
        }
        public Registro2030 ComValorCofins(decimal valorcofins)
        {
            ValorCofins = valorcofins;
            return Build();
        }
        public Registro2030 ComQuantidadeLoteMedicamento(decimal quantidadelotemedicamento)
        {
            QuantidadeLoteMedicamento = quantidadelotemedicamento;
            return Build();
        }
        public Registro2030 ComEnquadramentoIpi(string enquadramentoipi)
        {
            EnquadramentoIpi = enquadramentoipi;
            return Build();
        }
        /// <summary>
        /// Independent of ComQuantidade. Callers that need both fields filled call both methods.
        /// </summary>
        public Registro2030 ComQuantidade5Decimais(decimal quantidade5decimais)
        {
            Quantidade5Decimais = quantidade5decimais;
            return Build();
        }

        /// <summary>
        /// The only Com method that writes a field rather than a property. Passing true makes
        /// MovimentacaoFisicaProduto return "S" on this instance and on every copy built from it
        /// afterwards.
        /// </summary>
        public Registro2030 ComMovimentouEstoque(bool movimentouEstoque)
        {
            _movimentouEstoque = movimentouEstoque;
            return Build();
        }

        public Registro2030 ComUnidadeComercializada(string unidadecomercializada)
        {
            UnidadeComercializada = unidadecomercializada;
            return Build();
        }

        /// <summary>
        /// Integer value written with zero decimals.
        /// </summary>
        public Registro2030 ComNumeroBico(int numerobico)
        {
            NumeroBico = numerobico;
            return Build();
        }

        public Registro2030 ComValorContabil(decimal valorcontabil)
        {
            ValorContabil = valorcontabil;
            return Build();
        }

        /// <summary>
        /// First of six per-measure setters for PIS and COFINS. Each changes one value and none
        /// recomputes the others.
        /// </summary>
        public Registro2030 ComQuantidadeTributavelPisPorUnidadeMedida(decimal quantidadetributavelpisporunidademedida)
        {
            QuantidadeTributavelPisPorUnidadeMedida = quantidadetributavelpisporunidademedida;
            return Build();
        }

        public Registro2030 ComValorUnidadePisPorUnidadeMedida(decimal valorunidadepisporunidademedida)
        {
            ValorUnidadePisPorUnidadeMedida = valorunidadepisporunidademedida;
            return Build();
        }

        public Registro2030 ComValorPisUnidadeMedida(decimal valorpisunidademedida)
        {
            ValorPisUnidadeMedida = valorpisunidademedida;
            return Build();
        }

        public Registro2030 ComQuantidadeTributavelCofinsPorUnidadeMedida(decimal quantidadetributavelcofinsporunidademedida)
        {
            QuantidadeTributavelCofinsPorUnidadeMedida = quantidadetributavelcofinsporunidademedida;
            return Build();
        }

        public Registro2030 ComValorUnidadeCofinsPorUnidadeMedida(decimal valorunidadecofinsporunidademedida)
        {
            ValorUnidadeCofinsPorUnidadeMedida = valorunidadecofinsporunidademedida;
            return Build();
        }

        public Registro2030 ComValorCofinsPorUnidadeMedida(decimal valorcofinsporunidademedida)
        {
            ValorCofinsPorUnidadeMedida = valorcofinsporunidademedida;
            return Build();
        }

        /// <summary>
        /// Stores the text as given. The returned-note fields that follow are strings too and are
        /// written unchanged.
        /// </summary>
        public Registro2030 ComNotaDevolvidaNotaEntradaNumero(string notadevolvidanotaentradanumero)
        {
            NotaDevolvidaNotaEntradaNumero = notadevolvidanotaentradanumero;
            return Build();
        }

        public Registro2030 ComDescricaoComplementar(string descricaocomplementar)
        {
            DescricaoComplementar = descricaocomplementar;
            return Build();
        }

        public Registro2030 ComNaturezaReceitaPis(string naturezareceitapis)
        {
            NaturezaReceitaPis = naturezareceitapis;
            return Build();
        }

        public Registro2030 ComNaturezaReceitaCofins(string naturezareceitacofins)
        {
            NaturezaReceitaCofins = naturezareceitacofins;
            return Build();
        }

        public Registro2030 ComExclusaoCooperativa(decimal exclusaocooperativa)
        {
            ExclusaoCooperativa = exclusaocooperativa;
            return Build();
        }

        public Registro2030 ComNotaDevolvidaCstPis(string notadevolvidacstpis)
        {
            NotaDevolvidaCstPis = notadevolvidacstpis;
            return Build();
        }

        public Registro2030 ComNotaDevolvidaCstCofins(string notadevolvidacstcofins)
        {
            NotaDevolvidaCstCofins = notadevolvidacstcofins;
            return Build();
        }

        /// <summary>
        /// Accepts text, not a DateTime. The caller picks its format, because ObterLinha applies no
        /// date pattern to it.
        /// </summary>
        public Registro2030 ComNotaDevolvidaData(string notadevolvidadata)
        {
            NotaDevolvidaData = notadevolvidadata;
            return Build();
        }

        public Registro2030 ComVinculoCreditoPis(string vinculocreditopis)
        {
            VinculoCreditoPis = vinculocreditopis;
            return Build();
        }

        public Registro2030 ComVinculoCreditoCofins(string vinculocreditocofins)
        {
            VinculoCreditoCofins = vinculocreditocofins;
            return Build();
        }

        /// <summary>
        /// Each of the twelve freight, insurance and expense base and tax setters stores one value.
        /// None is derived from ValorFrete, ValorSeguro or ValorDespesasAcessorias.
        /// </summary>
        public Registro2030 ComBaseCalculoFretePis(decimal basecalculofretepis)
        {
            BaseCalculoFretePis = basecalculofretepis;
            return Build();
        }

        public Registro2030 ComImpostoFretePis(decimal impostofretepis)
        {
            ImpostoFretePis = impostofretepis;
            return Build();
        }

        public Registro2030 ComBaseCalculoSeguroPis(decimal basecalculoseguropis)
        {
            BaseCalculoSeguroPis = basecalculoseguropis;
            return Build();
        }

        public Registro2030 ComImpostoSeguroPis(decimal impostoseguropis)
        {
            ImpostoSeguroPis = impostoseguropis;
            return Build();
        }

        public Registro2030 ComBaseCalculoDespesasAcessoriasPis(decimal basecalculodespesasacessoriaspis)
        {
            BaseCalculoDespesasAcessoriasPis = basecalculodespesasacessoriaspis;
            return Build();
        }

        public Registro2030 ComImpostoDespesasAcessoriasPis(decimal impostodespesasacessoriaspis)
        {
            ImpostoDespesasAcessoriasPis = impostodespesasacessoriaspis;
            return Build();
        }

        public Registro2030 ComBaseCalculoFreteCofins(decimal basecalculofretecofins)
        {
            BaseCalculoFreteCofins = basecalculofretecofins;
            return Build();
        }

        public Registro2030 ComImpostoFreteCofins(decimal impostofretecofins)
        {
            ImpostoFreteCofins = impostofretecofins;
            return Build();
        }

        public Registro2030 ComBaseCalculoSeguroCofins(decimal basecalculosegurocofins)
        {
            BaseCalculoSeguroCofins = basecalculosegurocofins;
            return Build();
        }

        public Registro2030 ComImpostoSeguroCofins(decimal impostosegurocofins)
        {
            ImpostoSeguroCofins = impostosegurocofins;
            return Build();
        }

        public Registro2030 ComBaseCalculoDespesasAcessoriasCofins(decimal basecalculodespesasacessoriascofins)
        {
            BaseCalculoDespesasAcessoriasCofins = basecalculodespesasacessoriascofins;
            return Build();
        }

        public Registro2030 ComImpostoDespesasAcessoriasCofins(decimal impostodespesasacessoriascofins)
        {
            ImpostoDespesasAcessoriasCofins = impostodespesasacessoriascofins;
            return Build();
        }

        public Registro2030 ComTanqueCombustivel(string tanquecombustivel)
        {
            TanqueCombustivel = tanquecombustivel;
            return Build();
        }

        /// <summary>
        /// This base, the rate and the amount below are set separately. Nothing multiplies the base
        /// by the rate.
        /// </summary>
        public Registro2030 ComBaseCalculoIcmsCargaMedia(decimal basecalculoicmscargamedia)
        {
            BaseCalculoIcmsCargaMedia = basecalculoicmscargamedia;
            return Build();
        }

        public Registro2030 ComAliquotaIcmsCargaMedia(decimal aliquotaicmscargamedia)
        {
            AliquotaIcmsCargaMedia = aliquotaicmscargamedia;
            return Build();
        }

        public Registro2030 ComValorIcmsCargaMedia(decimal valoricmscargamedia)
        {
            ValorIcmsCargaMedia = valoricmscargamedia;
            return Build();
        }

        /// <summary>
        /// One percentage for both PIS and COFINS. Setting it changes no stored base.
        /// </summary>
        public Registro2030 ComPisCofinsPercentualReducaoBaseCalculo(decimal piscofinspercentualreducaobasecalculo)
        {
            PisCofinsPercentualReducaoBaseCalculo = piscofinspercentualreducaobasecalculo;
            return Build();
        }

        /// <summary>
        /// First of five setters for the group ObterLinha writes consecutively. Each sets one
        /// value.
        /// </summary>
        public Registro2030 ComIcmsDifalBaseCalculo(decimal icmsdifalbasecalculo)
        {
            IcmsDifalBaseCalculo = icmsdifalbasecalculo;
            return Build();
        }

        public Registro2030 ComIcmsDifalAliquota(decimal icmsdifalaliquota)
        {
            IcmsDifalAliquota = icmsdifalaliquota;
            return Build();
        }

        public Registro2030 ComIcmsDifalValorUfOrigem(decimal icmsdifalvaloruforigem)
        {
            IcmsDifalValorUfOrigem = icmsdifalvaloruforigem;
            return Build();
        }

        public Registro2030 ComIcmsDifalValorUfDestino(decimal icmsdifalvalorufdestino)
        {
            IcmsDifalValorUfDestino = icmsdifalvalorufdestino;
            return Build();
        }

        public Registro2030 ComIcmsDifalValorFcp(decimal icmsdifalvalorfcp)
        {
            IcmsDifalValorFcp = icmsdifalvalorfcp;
            return Build();
        }

        /// <summary>
        /// Five string setters for collection codes follow. Each stores its text unchanged.
        /// </summary>
        public Registro2030 ComCodigoRecolhimentoPisNotaDevolvida(string codigorecolhimentopisnotadevolvida)
        {
            CodigoRecolhimentoPisNotaDevolvida = codigorecolhimentopisnotadevolvida;
            return Build();
        }

        public Registro2030 ComCodigoRecolhimentoCofinsNotaDevolvida(string codigorecolhimentocofinsnotadevolvida)
        {
            CodigoRecolhimentoCofinsNotaDevolvida = codigorecolhimentocofinsnotadevolvida;
            return Build();
        }

        public Registro2030 ComCodigoRecolhimentoPis(string codigorecolhimentopis)
        {
            CodigoRecolhimentoPis = codigorecolhimentopis;
            return Build();
        }

        public Registro2030 ComCodigoRecolhimentoCofins(string codigorecolhimentocofins)
        {
            CodigoRecolhimentoCofins = codigorecolhimentocofins;
            return Build();
        }

        public Registro2030 ComCodigoRecolhimentoIpi(string codigorecolhimentoipi)
        {
            CodigoRecolhimentoIpi = codigorecolhimentoipi;
            return Build();
        }

        /// <summary>
        /// Stores the code as text, written through FormatarAlfanumerico.
        /// </summary>
        public Registro2030 ComCodigoCEST(string codigocest)
        {
            CodigoCEST = codigocest;
            return Build();
        }

        /// <summary>
        /// Sets the last stored value, which is also the last field ObterLinha writes before the
        /// delimiter.
        /// </summary>
        public Registro2030 ComPrCodigoBeneficio(string prcodigobeneficio)
        {
            PrCodigoBeneficio = prcodigobeneficio;
            return Build();
        }


        /// <summary>
        /// Produces the record's text by concatenating every field in a fixed order, so the
        /// sequence of terms defines the layout and moving one shifts every later field. Text and
        /// codes go through FormatarAlfanumerico, numbers through FormatarNumerico with a decimal
        /// count, and dates through FormatarData with dd/MM/yyyy. It only reads state, so it can be
        /// called on any instance along a Com chain.
        /// </summary>
        public string ObterLinha()
        {
            // Decimal counts passed: 2 for most amounts, bases, quantities and rates; 4 for
            // AliquotaPis and AliquotaCofins; 5 for Quantidade5Decimais; 0 for TipoLancamento,
            // CstPis, CstCofins and NumeroBico, and for every alphanumeric field. No separator is
            // added between terms here, only one Formatos.Delimitador after the final field.
            return Formatos.FormatarAlfanumerico(this.Tipo, 0)
                 + Formatos.FormatarAlfanumerico(this.CodigoProduto, 0)
                 + Formatos.FormatarNumerico(this.Quantidade, 2)
                 + Formatos.FormatarNumerico(this.ValorTotal, 2)
                 + Formatos.FormatarNumerico(this.ValorIpi, 2)
                 + Formatos.FormatarNumerico(this.BaseCalculo, 2)
                 + Formatos.FormatarNumerico(this.TipoLancamento, 0)
                 + Formatos.FormatarData(this.Data, "dd/MM/yyyy")
                 + Formatos.FormatarAlfanumerico(this.CodigoSituacaoTributaria, 0)
                 + Formatos.FormatarNumerico(this.ValorBrutoProduto, 2)
                 + Formatos.FormatarNumerico(this.ValorDesconto, 2)
                 + Formatos.FormatarNumerico(this.BaseCalculoIcms, 2)
                 + Formatos.FormatarNumerico(this.BaseCalculoIcmsST, 2)
                 + Formatos.FormatarNumerico(this.AliquotaIcms, 2)
                 + Formatos.FormatarAlfanumerico(this.CodigoChassiVeiculo, 0)
                 + Formatos.FormatarAlfanumerico(this.ProdutoIncentivado, 0)
                 + Formatos.FormatarAlfanumerico(this.CodigoApuracao, 0)
                 + Formatos.FormatarAlfanumerico(this.SituacaoTributariaEcf, 0)
                 + Formatos.FormatarNumerico(this.ValorFrete, 2)
                 + Formatos.FormatarNumerico(this.ValorSeguro, 2)
                 + Formatos.FormatarNumerico(this.ValorDespesasAcessorias, 2)
                 + Formatos.FormatarNumerico(this.QuantidadeGasolina, 2)
                 + Formatos.FormatarNumerico(this.ValorIcms, 2)
                 + Formatos.FormatarNumerico(this.ValorSubtri, 2)
                 + Formatos.FormatarNumerico(this.ValorIsentasIpi, 2)
                 + Formatos.FormatarNumerico(this.ValorOutrasIpi, 2)
                 + Formatos.FormatarNumerico(this.ValorUnitario, 2)
                 + Formatos.FormatarNumerico(this.AliquotaSubstituicaoTributaria, 2)
                 + Formatos.FormatarAlfanumerico(this.CodigoTributacaoIpi, 0)
                 + Formatos.FormatarNumerico(this.AliquotaIpi, 2)
                 + Formatos.FormatarNumerico(this.BaseCalculoIssqn, 2)
                 + Formatos.FormatarNumerico(this.AliquotaIssqn, 2)
                 + Formatos.FormatarNumerico(this.ValorIssqn, 2)
                 + Formatos.FormatarAlfanumerico(this.LoteMedicamento, 0)
                 + Formatos.FormatarData(this.DataValidadeMedicamento, "dd/MM/yyyy")
                 + Formatos.FormatarAlfanumerico(this.ReferenciaBaseCalculo, 0)
                 + Formatos.FormatarNumerico(this.ValorTabeladoMaximo, 2)
                 + Formatos.FormatarAlfanumerico(this.NumeroSerieArma, 0)
                 + Formatos.FormatarAlfanumerico(this.NumeroSerieCano, 0)
                 + Formatos.FormatarAlfanumerico(this.TipoOperacaoVeiculo, 0)
                 + Formatos.FormatarNumerico(this.QuantidadeCancelada, 2)
                 + Formatos.FormatarNumerico(this.ValorCancelamento, 2)
                 + Formatos.FormatarNumerico(this.IsentasIcms, 2)
                 + Formatos.FormatarNumerico(this.NaoIncidenciaIcms, 2)
                 + Formatos.FormatarNumerico(this.ValorAcumuladoAdquiridoST, 2)
                 + Formatos.FormatarData(this.DataFabricacaoMedicamento, "dd/MM/yyyy")
                 + Formatos.FormatarAlfanumerico(this.SerieFabricacaoEcf, 0)
                 + Formatos.FormatarNumerico(this.CstPis, 0)
                 + Formatos.FormatarNumerico(this.BaseCalculoPis, 2)
                 + Formatos.FormatarNumerico(this.AliquotaPis, 4)
                 + Formatos.FormatarNumerico(this.ValorPis, 2)
                 + Formatos.FormatarNumerico(this.CstCofins, 0)
                 + Formatos.FormatarNumerico(this.BaseCalculoCofins, 2)
                 + Formatos.FormatarNumerico(this.AliquotaCofins, 4)
                 + Formatos.FormatarNumerico(this.ValorCofins, 2)
                 + Formatos.FormatarNumerico(this.QuantidadeLoteMedicamento, 2)
                 + Formatos.FormatarAlfanumerico(this.EnquadramentoIpi, 0)
                 + Formatos.FormatarNumerico(this.Quantidade5Decimais, 5)
                 + Formatos.FormatarAlfanumerico(this.MovimentacaoFisicaProduto, 0)
                 + Formatos.FormatarAlfanumerico(this.UnidadeComercializada, 0)
                 + Formatos.FormatarNumerico(this.NumeroBico, 0)
                 + Formatos.FormatarNumerico(this.ValorContabil, 2)
                 + Formatos.FormatarNumerico(this.QuantidadeTributavelPisPorUnidadeMedida, 2)
                 + Formatos.FormatarNumerico(this.ValorUnidadePisPorUnidadeMedida, 2)
                 + Formatos.FormatarNumerico(this.ValorPisUnidadeMedida, 2)
                 + Formatos.FormatarNumerico(this.QuantidadeTributavelCofinsPorUnidadeMedida, 2)
                 + Formatos.FormatarNumerico(this.ValorUnidadeCofinsPorUnidadeMedida, 2)
                 + Formatos.FormatarNumerico(this.ValorCofinsPorUnidadeMedida, 2)
                 + Formatos.FormatarAlfanumerico(this.NotaDevolvidaNotaEntradaNumero, 0)
                 + Formatos.FormatarAlfanumerico(this.DescricaoComplementar, 0)
                 + Formatos.FormatarAlfanumerico(this.NaturezaReceitaPis, 0)
                 + Formatos.FormatarAlfanumerico(this.NaturezaReceitaCofins, 0)
                 + Formatos.FormatarNumerico(this.ExclusaoCooperativa, 2)
                 + Formatos.FormatarAlfanumerico(this.NotaDevolvidaCstPis, 0)
                 + Formatos.FormatarAlfanumerico(this.NotaDevolvidaCstCofins, 0)
                 + Formatos.FormatarAlfanumerico(this.NotaDevolvidaData, 0)
                 + Formatos.FormatarAlfanumerico(this.VinculoCreditoPis, 0)
                 + Formatos.FormatarAlfanumerico(this.VinculoCreditoCofins, 0)
                 + Formatos.FormatarNumerico(this.BaseCalculoFretePis, 2)
                 + Formatos.FormatarNumerico(this.ImpostoFretePis, 2)
                 + Formatos.FormatarNumerico(this.BaseCalculoSeguroPis, 2)
                 + Formatos.FormatarNumerico(this.ImpostoSeguroPis, 2)
                 + Formatos.FormatarNumerico(this.BaseCalculoDespesasAcessoriasPis, 2)
                 + Formatos.FormatarNumerico(this.ImpostoDespesasAcessoriasPis, 2)
                 + Formatos.FormatarNumerico(this.BaseCalculoFreteCofins, 2)
                 + Formatos.FormatarNumerico(this.ImpostoFreteCofins, 2)
                 + Formatos.FormatarNumerico(this.BaseCalculoSeguroCofins, 2)
                 + Formatos.FormatarNumerico(this.ImpostoSeguroCofins, 2)
                 + Formatos.FormatarNumerico(this.BaseCalculoDespesasAcessoriasCofins, 2)
                 + Formatos.FormatarNumerico(this.ImpostoDespesasAcessoriasCofins, 2)
                 + Formatos.FormatarAlfanumerico(this.TanqueCombustivel, 0)
                 + Formatos.FormatarNumerico(this.BaseCalculoIcmsCargaMedia, 2)
                 + Formatos.FormatarNumerico(this.AliquotaIcmsCargaMedia, 2)
                 + Formatos.FormatarNumerico(this.ValorIcmsCargaMedia, 2)
                 + Formatos.FormatarNumerico(this.PisCofinsPercentualReducaoBaseCalculo, 2)
                 + Formatos.FormatarNumerico(this.IcmsDifalBaseCalculo, 2)
                 + Formatos.FormatarNumerico(this.IcmsDifalAliquota, 2)
                 + Formatos.FormatarNumerico(this.IcmsDifalValorUfOrigem, 2)
                 + Formatos.FormatarNumerico(this.IcmsDifalValorUfDestino, 2)
                 + Formatos.FormatarNumerico(this.IcmsDifalValorFcp, 2)
                 + Formatos.FormatarAlfanumerico(this.CodigoRecolhimentoPisNotaDevolvida, 0)
                 + Formatos.FormatarAlfanumerico(this.CodigoRecolhimentoCofinsNotaDevolvida, 0)
                 + Formatos.FormatarAlfanumerico(this.CodigoRecolhimentoPis, 0)
                 + Formatos.FormatarAlfanumerico(this.CodigoRecolhimentoCofins, 0)
                 + Formatos.FormatarAlfanumerico(this.CodigoRecolhimentoIpi, 0)
                 + Formatos.FormatarAlfanumerico(this.CodigoCEST, 0)
                 + Formatos.FormatarAlfanumerico(this.PrCodigoBeneficio, 0)
                 + Formatos.Delimitador;
        }
    }
}
