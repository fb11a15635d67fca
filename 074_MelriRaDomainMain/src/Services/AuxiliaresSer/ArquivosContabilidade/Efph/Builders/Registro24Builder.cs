/*
 * Builds a Registro24 daily summary for one ECF day from PAF-ECF R02 and R03 records and that
 * day's fiscal coupons. A caller starts from Criar, supplies the reference coupon, the record list
 * and the coupon list through the fluent Com methods, then calls CriarRegistro24. Each Com method
 * stores its value on the current instance and returns a new instance carrying all three values,
 * so chained calls keep earlier settings. The reference coupon's date picks the R02 record, and
 * that record's date then filters the R03 totalizers and the coupons that are summed.
 */
using System.Collections.Generic;
using System.Linq;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.RegistrosPafEcf;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Saidas;
using MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.PhSoftwares.Classes;
using MelriRa.Infrastructure.Crosscutting.File;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.RegistrosPafEcf.Classes;

namespace MelriRa.Domain.Main.Services.AuxiliaresSer.ArquivosContabilidade.Efph.Builders
{
    public class Registro24Builder
    {
        #region Propriedades

        /// <summary>
        /// Reference coupon whose movement date selects the day; when null, CriarRegistro24 returns
        /// null.
        /// </summary>
        public virtual CupomFiscal CupomFiscal { get; protected set; }

        /// <summary>
        /// Coupons from which only those dated on the R02 movement day are summed into the
        /// cash-sale value.
        /// </summary>
        public virtual IEnumerable<CupomFiscal> CuponsFiscais { get; protected set; }

        /// <summary>
        /// Wrapped records; each Obter result is type-tested, so the list may mix R02, R03 and
        /// other record kinds.
        /// </summary>
        public virtual IEnumerable<RegistroPafEcf> RegistrosPafEcf { get; protected set; }

        #endregion //Propriedades

        #region Construtores

        private Registro24Builder()
        {
        }

        private Registro24Builder(CupomFiscal cupomfiscal, IEnumerable<RegistroPafEcf> registrosPafEcf, IEnumerable<CupomFiscal> cuponsFiscais)
        {
            CupomFiscal = cupomfiscal;
            RegistrosPafEcf = registrosPafEcf;
            CuponsFiscais = cuponsFiscais;
        }

        #endregion //Construtores

        #region Métodos

        /// <summary>
        /// Copies the three current values into a fresh instance, which each Com method returns
        /// after setting its own value.
        /// </summary>
        protected virtual Registro24Builder Build()
        {
            return new Registro24Builder(CupomFiscal, RegistrosPafEcf, CuponsFiscais);
        }

        public static Registro24Builder Criar()
        {
            return new Registro24Builder();
        }

        public virtual Registro24Builder ComCupomFiscal(CupomFiscal cupomfiscal)
        {
            CupomFiscal = cupomfiscal;
            return Build();
        }

        public virtual Registro24Builder ComRegistrosPafEcf(IEnumerable<RegistroPafEcf> registrosPafEcf)
        {
            RegistrosPafEcf = registrosPafEcf;
            return Build();
        }

        public virtual Registro24Builder ComCuponsFiscais(IEnumerable<CupomFiscal> cuponsFiscais)
        {
            CuponsFiscais = cuponsFiscais;
            return Build();
        }

        /// <summary>
        /// Both collections must be set before this runs when CupomFiscal is set, since LINQ throws
        /// on a null source.
        /// </summary>
        public virtual Registro24 CriarRegistro24()
        {
            if (CupomFiscal == null)
                return null;

            // The first R02 whose movement date (time ignored) equals the coupon's is used; any
            // later R02 for the same day is skipped.
            var registroR02 = RegistrosPafEcf.Select(x => x.Obter()).OfType<RegistroR02>().FirstOrDefault(MesmaDataDoCupomFiscal);

            if (registroR02 == null)
                return null;

            // Groups on the full totalizer name and only then strips digits, so names such as F1
            // and F2 become two entries both keyed F; the Where/Sum calls below add them together.
            // The query is deferred and reruns for every Sum.
            var totalizadoresRegistroR03 = RegistrosPafEcf.Select(x => x.Obter()).OfType<RegistroR03>().Where(a => a.DataDoMovimento.Equals(registroR02.DataDoMovimento)).GroupBy(a => new {a.TotalizadorParcial}).Select(group => new {Totalizador = group.Key.TotalizadorParcial.RemoverNumeros(), ValorAcumulado = group.Sum(totalizador => totalizador.ValorAcumulado)});

            // Time of day is ignored on both sides, so all coupons on the R02 calendar day count.
            var cuponsFiscaisDia = CuponsFiscais.Where(cf => cf.DataMovimento.Date.Equals(registroR02.DataDoMovimento.Date));

            // Gross sales fill both the gross and the end-of-day totals; each R03-based value is
            // the sum for one stripped totalizer name, and it is 0 when no entry matches.
            return Registro24.Criar()
                .ComNumeroEquipamento(registroR02.NumeroDeOrdemSequencialDeEquipamento)
                .ComNumeroSerie(registroR02.NumeroDeFabricacao)
                .ComContadorReducaoZ(registroR02.CRZ)
                .ComVendaBruta(registroR02.VendaBrutaDiaria)
                .ComContadorReinicioOperacao(registroR02.CRO)
                .ComValorTotalFinalDia(registroR02.VendaBrutaDiaria)
                .ComOperacoesSubstituicaoTributaria(totalizadoresRegistroR03.Where(totalizador => totalizador.Totalizador.Equals("F")).Sum(totalizador => totalizador.ValorAcumulado))
                .ComOperacoesSubstituicaoTributaria(totalizadoresRegistroR03.Where(totalizador => totalizador.Totalizador.Equals("I")).Sum(totalizador => totalizador.ValorAcumulado))
                .ComOperacoesSubstituicaoTributaria(totalizadoresRegistroR03.Where(totalizador => totalizador.Totalizador.Equals("N")).Sum(totalizador => totalizador.ValorAcumulado))
                .ComCancelamentos(totalizadoresRegistroR03.Where(totalizador => totalizador.Totalizador.Equals("Cant-T")).Sum(totalizador => totalizador.ValorAcumulado))
                .ComDescontos(totalizadoresRegistroR03.Where(totalizador => totalizador.Totalizador.Equals("DT")).Sum(totalizador => totalizador.ValorAcumulado))
                .ComIssqn(totalizadoresRegistroR03.Where(totalizador => totalizador.Totalizador.Equals("S")).Sum(totalizador => totalizador.ValorAcumulado))
                .ComNumeroInicial(registroR02.NumeroCooInicial)
                .ComNumeroFinal(registroR02.NumeroCooFinal)
                .ComValorAVista(cuponsFiscaisDia.Sum(cf => cf.ValorAVista))
                .ComModeloEquipamento(registroR02.ModeloDoEcf)
                .ComDescontos(totalizadoresRegistroR03.Where(totalizador => totalizador.Totalizador.Equals("AT")).Sum(totalizador => totalizador.ValorAcumulado))
                .ComCancelamentosIss(totalizadoresRegistroR03.Where(totalizador => totalizador.Totalizador.Equals("Can-S")).Sum(totalizador => totalizador.ValorAcumulado))
                .ComAcrescimosIss(totalizadoresRegistroR03.Where(totalizador => totalizador.Totalizador.Equals("AS")).Sum(totalizador => totalizador.ValorAcumulado))
                .ComOperacoesNaoFiscais(totalizadoresRegistroR03.Where(totalizador => totalizador.Totalizador.Equals("OPNF")).Sum(totalizador => totalizador.ValorAcumulado))
                .ComDescontosNaoFiscais(0)
                .ComAcrescimosNaoFiscais(0)
                .ComIof(0);
        }

        #region Eventos auxiliares

        /// <summary>
        /// Compares calendar dates only; it reads CupomFiscal, which CriarRegistro24 has already
        /// checked for null.
        /// </summary>
        private bool MesmaDataDoCupomFiscal(RegistroR02 a)
        {
            return a.DataDoMovimento.Date == CupomFiscal.DataMovimento.Date;
        }

        #endregion

        #endregion //Métodos
    }
}
