/*
 * Builds one Registro4000 per reduction record (IRegistroR02) and hands the list to the shared
 * ArquivoDominioBuilder file. The three source sequences are set through the fluent Com* methods
 * and must all be set before CriarRegistro4000 runs. For each reduction it gathers the R03 records
 * and fiscal coupons from the same calendar day and passes them to the 4010 and 4700 builders.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Saidas;
using MelriRa.Domain.Main.Services.AuxiliaresSer.ArquivosContabilidade.Dominio.Builders;
using MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.Dominio.Classes;
using MelriRa.Infrastructure.Crosscutting.Extensions;
using MelriRa.Infrastructure.Crosscutting.Model.SituacoesMovimentacao;
using MelriRa.Infrastructure.Crosscutting.RegistrosPafEcf.Interfaces;

namespace MelriRa.Domain.Main.Services.AuxiliaresSer.ArquivosContabilidade.Dominio.Builders
{
    public class Registro4000Builder
    {
        public virtual IEnumerable<IRegistroR02> RegistrosR02 { get; protected set; }

        public virtual IEnumerable<IRegistroR03> RegistrosR03 { get; protected set; }

        public virtual IEnumerable<CupomFiscal> CuponsFiscais { get; protected set; }

        /// <summary>
        /// Instances start with all three sequences null; Criar is the only public way in.
        /// </summary>
        private Registro4000Builder() { }

        private Registro4000Builder(
            IEnumerable<IRegistroR02> registrosr02,
            IEnumerable<IRegistroR03> registrosr03,
            IEnumerable<CupomFiscal> cuponsfiscais)
        {
            RegistrosR02 = registrosr02;
            RegistrosR03 = registrosr03;
            CuponsFiscais = cuponsfiscais;
        }

        /// <summary>
        /// Copies the three references into a new builder. The Com* methods set the property on the
        /// current instance before calling this, so both the receiver and the returned builder hold
        /// the new value.
        /// </summary>
        protected virtual Registro4000Builder Build() =>
            new Registro4000Builder(RegistrosR02, RegistrosR03, CuponsFiscais);

        public static Registro4000Builder Criar() => new Registro4000Builder();


        public virtual Registro4000Builder ComRegistrosR02(IEnumerable<IRegistroR02> registrosr02)
        {
            RegistrosR02 = registrosr02;
            return Build();
        }

        public virtual Registro4000Builder ComRegistrosR03(IEnumerable<IRegistroR03> registrosr03)
        {
            RegistrosR03 = registrosr03;
            return Build();
        }
        public virtual Registro4000Builder ComCuponsFiscais(IEnumerable<CupomFiscal> cuponsfiscais)
        {
            CuponsFiscais = cuponsfiscais;
            return Build();
        }

        /// <summary>
        /// Finds the previous reduction of the same device: among R02 records with the same
        /// NumeroDeFabricacao and an earlier DataDoMovimento, the descending sort makes
        /// FirstOrDefault pick the latest one. Returns null when none exists.
        /// </summary>
        private IRegistroR02 RegistroAtual(IRegistroR02 r02)
        {
           return RegistrosR02.OrderByDescending(t => t.DataDoMovimento).FirstOrDefault(
                        r => r.NumeroDeFabricacao.Equals(r02.NumeroDeFabricacao) && r.DataDoMovimento < r02.DataDoMovimento);
        }

        public virtual void CriarRegistro4000()
        {
            List<Registro4000> registros4000x = null;
            registros4000x = new List<Registro4000>();
            // Reductions are processed in ascending movement date, so the output list follows that
            // order.
            using (var registrosr02 = RegistrosR02.OrderBy(r => r.DataDoMovimento).GetEnumerator())
            {
                while (registrosr02.MoveNext())
                {
                    var r02 = registrosr02.Current;

                    // R03 records and coupons are matched by calendar day only, ignoring the time
                    // of day.
                    var r03s = RegistrosR03.Where(r03 => r03.DataDoMovimento.Date.Equals(r02.DataDoMovimento.Date));
                    var cfs =
                        CuponsFiscais.Where(
                            cf => cf.DataMovimento.Date.Equals(r02.DataDoMovimento.Date));

                    // The mapa resumo number joins day, month and two-digit year with no padding.
                    // For 5 March 2021 that gives "5" + "3" + "21" = 5321, and for 15 December
                    // 2021 it gives 151221.
                    var registro4000 = Registro4000.Criar()
                        .ComNumeroSerieEcf(r02.NumeroDeFabricacao)
                        .ComContadorReinicio(r02.Contador)
                        .ComDataReducaoZ(r02.DataHoraDeEmissao)
                        .ComContadorReducaoZ(r02.CRZ)
                        .ComContadorOrdemOperacaoInicial(r02.NumeroCooInicial)
                        .ComContadorOrdemOperacaoFinal(r02.NumeroCooFinal)
                        .ComQuantidadeCuponsCancelados(cfs.Count(cf => cf.Situacao is Cancelado))
                        .ComNumeroCaixa(r02.NumeroDeOrdemSequencialDeEquipamento)
                        .ComNumeroMapaResumo(
                            Convert.ToInt32(string.Format("{0}{1}{2:yy}", r02.DataDoMovimento.Day,
                                r02.DataDoMovimento.Month, r02.DataDoMovimento)));
                    // The previous grand total comes from the earlier reduction of the same
                    // device. It falls back to 0 when that reduction is the device's first.
                    var r02Atual = RegistroAtual(r02);
                    registro4000 = registro4000.ComGrandeTotalAnterior(r02Atual?.GtFinal ?? 0)
                        .ComGrandeTotalAtual(r02.GtFinal).ComObservacao(null)
                        .ComRegistro4010(Registro4010Builder.Criar().ComRegistrosR03(r03s).CriarRegistro4010())
                        .ComRegistro4700(Registro4700Builder.Criar().ComCuponsFiscais(cfs).CriarRegistro4700());
                    registros4000x.Add(registro4000);
                }
            }

            // Stores the result in the singleton's file, so nothing is returned to the caller.
            ArquivoDominioBuilder.GetInstance().GetArquivo().ComRegistro4000(registros4000x);
        }
    }
}
