/*
 * Models a record of type 4030 that carries forty-one values keyed by CodigoProduto. These are
 * quantities, the unit, the unit, gross, discount, cancellation and net amounts, and the tax
 * situation and Cfop. They also include base, rate and value groups for ICMS, PIS and COFINS,
 * further ICMS and DF amounts, per-unit PIS and COFINS figures, and NumeroBico and NumeroTanque.
 * As in the other records, Criar returns an empty instance, each Com method sets one property on
 * the receiver and returns a copy from Build, and ObterLinha writes every field in one fixed order
 * followed by Formatos.Delimitador. Nothing in the class derives one value from another.
 */
using MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.Dominio.Interfaces;

namespace MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.Dominio.Classes
{
    public class Registro4030 : IRegistro
    {
        #region Construtores

        /// <summary>
        /// Private, so Criar is the only way in from outside. Until set, strings are null and
        /// numbers are 0, and ObterLinha passes those defaults to Formatos unchanged.
        /// </summary>
        private Registro4030() { }

        /// <summary>
        /// Called only from Build, which must list its arguments in this same order. Long runs of
        /// parameters share the type decimal, such as the three ICMS and three PIS values, so a
        /// swapped pair would compile and quietly exchange amounts. A new field has to be added to
        /// this list, its assignment, Build and ObterLinha together.
        /// </summary>
        private Registro4030(string codigoproduto, decimal quantidade, decimal quantidadecancelada, string unidademedidacomercializada, decimal valorunitario, decimal valortotalbruto, decimal valordescontosobrecupom, decimal valorcancelamentos, decimal valorliquido, string situacaotributaria, int cfop, int csticms, decimal basecalculoicms, decimal aliquotaicms, decimal valorimpostoicms, decimal basecalculopis, decimal aliquotapis, decimal valorimpostopis, decimal basecalculocofins, decimal aliquotacofins, decimal valorimpostocofins, decimal valoracrescimos, decimal valorisentosicms, decimal valornaoincidenciaicms, decimal valoradquiridasubtridf, decimal valorissqndf, int cstpis, int cstcofins, int numerobico, decimal quantidadetributadapisporunidademedida, decimal valorunidadepisporunidademedida, decimal quantidadetributadacofinsporunidademedida, decimal valorunidadecofinsporunidademedida, decimal valorcofinsporunidademedida, int naturezareceitapis, int naturezareceitacofins, decimal exclusaocooperativa, int numerotanque, decimal percentualreducaobasecalculopiscofins, string codigorecolhimentopis, string codigorecolhimentocofins)
        {
            CodigoProduto = codigoproduto;
            Quantidade = quantidade;
            QuantidadeCancelada = quantidadecancelada;
            UnidadeMedidaComercializada = unidademedidacomercializada;
            ValorUnitario = valorunitario;
            ValorTotalBruto = valortotalbruto;
            ValorDescontoSobreCupom = valordescontosobrecupom;
            ValorCancelamentos = valorcancelamentos;
            // ValorLiquido is taken as given. It is not recomputed from ValorTotalBruto,
            // ValorDescontoSobreCupom or ValorCancelamentos, so any relation between them is up to
            // the caller.
            ValorLiquido = valorliquido;
            SituacaoTributaria = situacaotributaria;
            Cfop = cfop;
            CstIcms = csticms;
            BaseCalculoIcms = basecalculoicms;
            AliquotaIcms = aliquotaicms;
            ValorImpostoIcms = valorimpostoicms;
            BaseCalculoPis = basecalculopis;
            AliquotaPis = aliquotapis;
            ValorImpostoPis = valorimpostopis;
            BaseCalculoCofins = basecalculocofins;
            AliquotaCofins = aliquotacofins;
            ValorImpostoCofins = valorimpostocofins;
            ValorAcrescimos = valoracrescimos;
            ValorIsentosIcms = valorisentosicms;
            ValorNaoIncidenciaIcms = valornaoincidenciaicms;
            ValorAdquiridaSubtriDF = valoradquiridasubtridf;
            ValorIssqnDF = valorissqndf;
            CstPis = cstpis;
            CstCofins = cstcofins;
            NumeroBico = numerobico;
            QuantidadeTributadaPisPorUnidadeMedida = quantidadetributadapisporunidademedida;
            ValorUnidadePisPorUnidadeMedida = valorunidadepisporunidademedida;
            QuantidadeTributadaCofinsPorUnidadeMedida = quantidadetributadacofinsporunidademedida;
            ValorUnidadeCofinsPorUnidadeMedida = valorunidadecofinsporunidademedida;
            ValorCofinsPorUnidadeMedida = valorcofinsporunidademedida;
            NaturezaReceitaPis = naturezareceitapis;
            NaturezaReceitaCofins = naturezareceitacofins;
            ExclusaoCooperativa = exclusaocooperativa;
            NumeroTanque = numerotanque;
            PercentualReducaoBaseCalculoPisCofins = percentualreducaobasecalculopiscofins;
            CodigoRecolhimentoPis = codigorecolhimentopis;
            CodigoRecolhimentoCofins = codigorecolhimentocofins;
        }

        #endregion

        #region Propriedades

        /// <summary>
        /// Fixed code, written first in ObterLinha and not carried through Build.
        /// </summary>
        public string Tipo { get { return "4030"; } }
        public string CodigoProduto { get; protected set; }
        /// <summary>
        /// Quantities are decimals and are written with 3 as the second argument of
        /// FormatarNumerico, while the monetary values use 2.
        /// </summary>
        public decimal Quantidade { get; protected set; }
        public decimal QuantidadeCancelada { get; protected set; }
        public string UnidadeMedidaComercializada { get; protected set; }
        public decimal ValorUnitario { get; protected set; }
        public decimal ValorTotalBruto { get; protected set; }
        public decimal ValorDescontoSobreCupom { get; protected set; }
        public decimal ValorCancelamentos { get; protected set; }
        public decimal ValorLiquido { get; protected set; }
        public string SituacaoTributaria { get; protected set; }
        /// <summary>
        /// Cfop and the Cst codes are ints, which hold no leading zeros. Any padding they get in
        /// the line comes only from FormatarNumerico with 0.
        /// </summary>
        public int Cfop { get; protected set; }
        public int CstIcms { get; protected set; }
        /// <summary>
        /// Each tax comes as a base, rate and value triple: ICMS here, then PIS and COFINS. The
        /// value is stored as set and is not compared with base times rate. For example, base 100,
        /// rate 18 and value 17 are written as 100, 18 and 17.
        /// </summary>
        public decimal BaseCalculoIcms { get; protected set; }
        public decimal AliquotaIcms { get; protected set; }
        public decimal ValorImpostoIcms { get; protected set; }
        public decimal BaseCalculoPis { get; protected set; }
        public decimal AliquotaPis { get; protected set; }
        public decimal ValorImpostoPis { get; protected set; }
        public decimal BaseCalculoCofins { get; protected set; }
        public decimal AliquotaCofins { get; protected set; }
        public decimal ValorImpostoCofins { get; protected set; }
        public decimal ValorAcrescimos { get; protected set; }
        public decimal ValorIsentosIcms { get; protected set; }
        public decimal ValorNaoIncidenciaIcms { get; protected set; }
        public decimal ValorAdquiridaSubtriDF { get; protected set; }
        public decimal ValorIssqnDF { get; protected set; }
        public int CstPis { get; protected set; }
        /// <summary>
        /// CstPis and CstCofins sit apart from CstIcms in both the constructor and the line, after
        /// the DF amounts, and they are written with 0.
        /// </summary>
        public int CstCofins { get; protected set; }
        public int NumeroBico { get; protected set; }
        /// <summary>
        /// The per-unit PIS and COFINS quantities are written with 2 like the amounts, not with 3
        /// like Quantidade and QuantidadeCancelada.
        /// </summary>
        public decimal QuantidadeTributadaPisPorUnidadeMedida { get; protected set; }
        public decimal ValorUnidadePisPorUnidadeMedida { get; protected set; }
        public decimal QuantidadeTributadaCofinsPorUnidadeMedida { get; protected set; }
        public decimal ValorUnidadeCofinsPorUnidadeMedida { get; protected set; }
        public decimal ValorCofinsPorUnidadeMedida { get; protected set; }
        /// <summary>
        /// NaturezaReceitaPis and NaturezaReceitaCofins are ints written with 0. They follow
        /// ValorCofinsPorUnidadeMedida in the line.
        /// </summary>
        public int NaturezaReceitaPis { get; protected set; }
        public int NaturezaReceitaCofins { get; protected set; }
        public decimal ExclusaoCooperativa { get; protected set; }
        public int NumeroTanque { get; protected set; }
        public decimal PercentualReducaoBaseCalculoPisCofins { get; protected set; }
        /// <summary>
        /// The two Recolhimento codes are strings and go through FormatarAlfanumerico as the last
        /// two fields before the delimiter.
        /// </summary>
        public string CodigoRecolhimentoPis { get; protected set; }
        public string CodigoRecolhimentoCofins { get; protected set; }

        #endregion

        #region Métodos

        /// <summary>
        /// Start of a chain. Each Com step creates a new forty-one-field object, so filling every
        /// field this way allocates one object per call.
        /// </summary>
        public static Registro4030 Criar()
        {
            return new Registro4030();
        }

        /// <summary>
        /// Copies the receiver's current values into a new instance, and the receiver keeps the
        /// change made by the calling Com method. With r = Criar(), s = r.ComCfop(1) leaves both
        /// r.Cfop and s.Cfop at 1. A later s.ComCfop(2) changes only s.
        /// </summary>
        protected Registro4030 Build()
        {
            return new Registro4030(CodigoProduto, Quantidade, QuantidadeCancelada, UnidadeMedidaComercializada, ValorUnitario, ValorTotalBruto, ValorDescontoSobreCupom, ValorCancelamentos, ValorLiquido, SituacaoTributaria, Cfop, CstIcms, BaseCalculoIcms, AliquotaIcms, ValorImpostoIcms, BaseCalculoPis, AliquotaPis, ValorImpostoPis, BaseCalculoCofins, AliquotaCofins, ValorImpostoCofins, ValorAcrescimos, ValorIsentosIcms, ValorNaoIncidenciaIcms, ValorAdquiridaSubtriDF, ValorIssqnDF, CstPis, CstCofins, NumeroBico, QuantidadeTributadaPisPorUnidadeMedida, ValorUnidadePisPorUnidadeMedida, QuantidadeTributadaCofinsPorUnidadeMedida, ValorUnidadeCofinsPorUnidadeMedida, ValorCofinsPorUnidadeMedida, NaturezaReceitaPis, NaturezaReceitaCofins, ExclusaoCooperativa, NumeroTanque, PercentualReducaoBaseCalculoPisCofins, CodigoRecolhimentoPis, CodigoRecolhimentoCofins);
        }

        /// <summary>
        /// Every Com method sets one property and returns Build(). They may be called in any order
        /// and any number of times, and the last value set on a receiver wins.
        /// </summary>
        public Registro4030 ComCodigoProduto(string codigoproduto)
        {
            CodigoProduto = codigoproduto;

            return Build();
        }

        public Registro4030 ComQuantidade(decimal quantidade)
        {
            Quantidade = quantidade;

            return Build();
        }

        public Registro4030 ComQuantidadeCancelada(decimal quantidadecancelada)
        {
            QuantidadeCancelada = quantidadecancelada;

            return Build();
        }

        public Registro4030 ComUnidadeMedidaComercializada(string unidademedidacomercializada)
        {
            UnidadeMedidaComercializada = unidademedidacomercializada;

            return Build();
        }

        public Registro4030 ComValorUnitario(decimal valorunitario)
        {
            ValorUnitario = valorunitario;

            return Build();
        }

        public Registro4030 ComValorTotalBruto(decimal valortotalbruto)
        {
            ValorTotalBruto = valortotalbruto;

            return Build();
        }

        public Registro4030 ComValorDescontoSobreCupom(decimal valordescontosobrecupom)
        {
            ValorDescontoSobreCupom = valordescontosobrecupom;

            return Build();
        }

        public Registro4030 ComValorCancelamentos(decimal valorcancelamentos)
        {
            ValorCancelamentos = valorcancelamentos;

            return Build();
        }

        public Registro4030 ComValorLiquido(decimal valorliquido)
        {
            ValorLiquido = valorliquido;

            return Build();
        }

        /// <summary>
        /// SituacaoTributaria is only stored and written here. Unlike Registro4010, no getter in
        /// this class masks amounts by it.
        /// </summary>
        public Registro4030 ComSituacaoTributaria(string situacaotributaria)
        {
            SituacaoTributaria = situacaotributaria;

            return Build();
        }

        public Registro4030 ComCfop(int cfop)
        {
            Cfop = cfop;

            return Build();
        }

        public Registro4030 ComCstIcms(int csticms)
        {
            CstIcms = csticms;

            return Build();
        }

        public Registro4030 ComBaseCalculoIcms(decimal basecalculoicms)
        {
            BaseCalculoIcms = basecalculoicms;

            return Build();
        }

        public Registro4030 ComAliquotaIcms(decimal aliquotaicms)
        {
            AliquotaIcms = aliquotaicms;

            return Build();
        }

        public Registro4030 ComValorImpostoIcms(decimal valorimpostoicms)
        {
            ValorImpostoIcms = valorimpostoicms;

            return Build();
        }

        public Registro4030 ComBaseCalculoPis(decimal basecalculopis)
        {
            BaseCalculoPis = basecalculopis;

            return Build();
        }

        public Registro4030 ComAliquotaPis(decimal aliquotapis)
        {
            AliquotaPis = aliquotapis;

            return Build();
        }

        public Registro4030 ComValorImpostoPis(decimal valorimpostopis)
        {
            ValorImpostoPis = valorimpostopis;

            return Build();
        }

        public Registro4030 ComBaseCalculoCofins(decimal basecalculocofins)
        {
            BaseCalculoCofins = basecalculocofins;

            return Build();
        }

        public Registro4030 ComAliquotaCofins(decimal aliquotacofins)
        {
            AliquotaCofins = aliquotacofins;

            return Build();
        }

        public Registro4030 ComValorImpostoCofins(decimal valorimpostocofins)
        {
            ValorImpostoCofins = valorimpostocofins;

            return Build();
        }

        public Registro4030 ComValorAcrescimos(decimal valoracrescimos)
        {
            ValorAcrescimos = valoracrescimos;

            return Build();
        }

        public Registro4030 ComValorIsentosIcms(decimal valorisentosicms)
        {
            ValorIsentosIcms = valorisentosicms;

            return Build();
        }

        public Registro4030 ComValorNaoIncidenciaIcms(decimal valornaoincidenciaicms)
        {
            ValorNaoIncidenciaIcms = valornaoincidenciaicms;

            return Build();
        }

        public Registro4030 ComValorAdquiridaSubtriDF(decimal valoradquiridasubtridf)
        {
            ValorAdquiridaSubtriDF = valoradquiridasubtridf;

            return Build();
        }

        public Registro4030 ComValorIssqnDF(decimal valorissqndf)
        {
            ValorIssqnDF = valorissqndf;

            return Build();
        }

        public Registro4030 ComCstPis(int cstpis)
        {
            CstPis = cstpis;

            return Build();
        }

        public Registro4030 ComCstCofins(int cstcofins)
        {
            CstCofins = cstcofins;

            return Build();
        }

        /// <summary>
        /// NumeroBico and NumeroTanque are plain ints written with 0, so an unset one goes to
        /// FormatarNumerico as 0.
        /// </summary>
        public Registro4030 ComNumeroBico(int numerobico)
        {
            NumeroBico = numerobico;

            return Build();
        }

        public Registro4030 ComQuantidadeTributadaPisPorUnidadeMedida(decimal quantidadetributadapisporunidademedida)
        {
            QuantidadeTributadaPisPorUnidadeMedida = quantidadetributadapisporunidademedida;

            return Build();
        }

        public Registro4030 ComValorUnidadePisPorUnidadeMedida(decimal valorunidadepisporunidademedida)
        {
            ValorUnidadePisPorUnidadeMedida = valorunidadepisporunidademedida;

            return Build();
        }

        public Registro4030 ComQuantidadeTributadaCofinsPorUnidadeMedida(decimal quantidadetributadacofinsporunidademedida)
        {
            QuantidadeTributadaCofinsPorUnidadeMedida = quantidadetributadacofinsporunidademedida;

            return Build();
        }

        public Registro4030 ComValorUnidadeCofinsPorUnidadeMedida(decimal valorunidadecofinsporunidademedida)
        {
            ValorUnidadeCofinsPorUnidadeMedida = valorunidadecofinsporunidademedida;

            return Build();
        }

        public Registro4030 ComValorCofinsPorUnidadeMedida(decimal valorcofinsporunidademedida)
        {
            ValorCofinsPorUnidadeMedida = valorcofinsporunidademedida;

            return Build();
        }

        public Registro4030 ComNaturezaReceitaPis(int naturezareceitapis)
        {
            NaturezaReceitaPis = naturezareceitapis;

            return Build();
        }

        public Registro4030 ComNaturezaReceitaCofins(int naturezareceitacofins)
        {
            NaturezaReceitaCofins = naturezareceitacofins;

            return Build();
        }

        /// <summary>
        /// ExclusaoCooperativa and PercentualReducaoBaseCalculoPisCofins are written with 2. The
        /// percentage is passed as stored, so 12.5 reaches FormatarNumerico as 12.5, not 0.125.
        /// </summary>
        public Registro4030 ComExclusaoCooperativa(decimal exclusaocooperativa)
        {
            ExclusaoCooperativa = exclusaocooperativa;

            return Build();
        }

        public Registro4030 ComNumeroTanque(int numerotanque)
        {
            NumeroTanque = numerotanque;

            return Build();
        }

        public Registro4030 ComPercentualReducaoBaseCalculoPisCofins(decimal percentualreducaobasecalculopiscofins)
        {
            PercentualReducaoBaseCalculoPisCofins = percentualreducaobasecalculopiscofins;

            return Build();
        }

        public Registro4030 ComCodigoRecolhimentoPis(string codigorecolhimentopis)
        {
            CodigoRecolhimentoPis = codigorecolhimentopis;

            return Build();
        }

        public Registro4030 ComCodigoRecolhimentoCofins(string codigorecolhimentocofins)
        {
            CodigoRecolhimentoCofins = codigorecolhimentocofins;

            return Build();
        }
        /// <summary>
        /// The order of these terms is the layout of the 4030 line and follows the constructor
        /// order, with Tipo added first; reordering them changes the output. The second argument is
        /// 3 for the two quantities, 0 for text and int fields, and 2 for every other decimal.
        /// </summary>
        public string ObterLinha()
        {
            return Formatos.FormatarAlfanumerico(Tipo, 0) + 
                Formatos.FormatarAlfanumerico(CodigoProduto, 0) + 
                Formatos.FormatarNumerico(Quantidade, 3) + 
                Formatos.FormatarNumerico(QuantidadeCancelada, 3) + 
                Formatos.FormatarAlfanumerico(UnidadeMedidaComercializada, 0) + 
                Formatos.FormatarNumerico(ValorUnitario, 2) + 
                Formatos.FormatarNumerico(ValorTotalBruto, 2) + 
                Formatos.FormatarNumerico(ValorDescontoSobreCupom, 2) + 
                Formatos.FormatarNumerico(ValorCancelamentos, 2) + 
                Formatos.FormatarNumerico(ValorLiquido, 2) + 
                Formatos.FormatarAlfanumerico(SituacaoTributaria, 0) + 
                Formatos.FormatarNumerico(Cfop, 0) + 
                Formatos.FormatarNumerico(CstIcms, 0) + 
                Formatos.FormatarNumerico(BaseCalculoIcms, 2) + 
                Formatos.FormatarNumerico(AliquotaIcms, 2) + 
                Formatos.FormatarNumerico(ValorImpostoIcms, 2) + 
                Formatos.FormatarNumerico(BaseCalculoPis, 2) + 
                Formatos.FormatarNumerico(AliquotaPis, 2) + 
                Formatos.FormatarNumerico(ValorImpostoPis, 2) + 
                Formatos.FormatarNumerico(BaseCalculoCofins, 2) + 
                Formatos.FormatarNumerico(AliquotaCofins, 2) + 
                Formatos.FormatarNumerico(ValorImpostoCofins, 2) + 
                Formatos.FormatarNumerico(ValorAcrescimos, 2) + 
                Formatos.FormatarNumerico(ValorIsentosIcms, 2) + 
                Formatos.FormatarNumerico(ValorNaoIncidenciaIcms, 2) + 
                Formatos.FormatarNumerico(ValorAdquiridaSubtriDF, 2) + 
                Formatos.FormatarNumerico(ValorIssqnDF, 2) + 
                Formatos.FormatarNumerico(CstPis, 0) + 
                Formatos.FormatarNumerico(CstCofins, 0) + 
                Formatos.FormatarNumerico(NumeroBico, 0) + 
                Formatos.FormatarNumerico(QuantidadeTributadaPisPorUnidadeMedida, 2) + 
                Formatos.FormatarNumerico(ValorUnidadePisPorUnidadeMedida, 2) + 
                Formatos.FormatarNumerico(QuantidadeTributadaCofinsPorUnidadeMedida, 2) + 
                Formatos.FormatarNumerico(ValorUnidadeCofinsPorUnidadeMedida, 2) + 
                Formatos.FormatarNumerico(ValorCofinsPorUnidadeMedida, 2) + 
                Formatos.FormatarNumerico(NaturezaReceitaPis, 0) + 
                Formatos.FormatarNumerico(NaturezaReceitaCofins, 0) + 
                Formatos.FormatarNumerico(ExclusaoCooperativa, 2) + 
                Formatos.FormatarNumerico(NumeroTanque, 0) + 
                Formatos.FormatarNumerico(PercentualReducaoBaseCalculoPisCofins, 2) + 
                Formatos.FormatarAlfanumerico(CodigoRecolhimentoPis, 0) + 
                Formatos.FormatarAlfanumerico(CodigoRecolhimentoCofins, 0) + 
                Formatos.Delimitador;
        }
        #endregion
    }
}
