/*
 * Holds a summary record with counters, a COO range, sales, addition, cancellation and discount
 * totals, and a list of rate entries, built through a fluent chain. Criar returns a blank
 * instance. Each Com method writes its value onto the instance it is called on, then Build returns
 * a fresh copy carrying every current value. The copy's constructor filters the rate entries, so
 * only instances produced by Build are guaranteed free of zero-percentage Icmsparceiro and Issqna
 * entries. Atualizar differs: it changes the instance in place and copies only the Id.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Impostos.Tributacoes;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PagamentosRecebimentos.EspeciesAgg;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PagamentosRecebimentos.PagamentoRecebimentoAgg;
using MelriRa.Domain.Main.Entities;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Data.Core.Interfaces;
using MongoDB.Bson;

namespace Otus.Modulo.PontoDeVendas.Aggregates
{
    public class MapaResumoLocal : IEntity<ObjectId>
    {
        public IReadOnlyCollection<string> InformacoesPesquisa { get; } = new List<string>();
        /// <summary>
        /// The initializer also runs for the private parameterless constructor, so this list is
        /// empty rather than null on a blank instance.
        /// </summary>
        public List<MapaResumoAliquotaLocal> MapaResumoAliquotas { get; protected set; } = new List<MapaResumoAliquotaLocal>();

        public ObjectId Id { get; protected set; }
        public string NumeroFabricacao { get; protected set; }
        public DateTime DataMovimento { get; protected set; }
        public int ContadorReinicioOperacao { get; protected set; }
        public int ContadorReducaoZ { get; protected set; }
        public int NumeroCooInicial { get; protected set; }
        public int NumeroCooFinal { get; protected set; }
        public decimal VendaBruta { get; protected set; }
        public decimal ValorInicioDia { get; protected set; }
        public decimal ValorFinalDia { get; protected set; }
        public decimal AcrescimoIcms { get; protected set; }
        public decimal AcrescimoIss { get; protected set; }
        public decimal AcrescimoNf { get; protected set; }
        public decimal CancelamentoIcms { get; protected set; }
        public decimal CancelamentoIss { get; protected set; }
        public decimal CancelamentoNf { get; protected set; }
        public int Ccd { get; protected set; }
        public int Ccf { get; protected set; }
        public decimal DescontoIcms { get; protected set; }
        public decimal DescontoIss { get; protected set; }
        public decimal DescontoNf { get; protected set; }
        public int Gnf { get; protected set; }
        public int Grg { get; protected set; }

        /// <summary>
        /// Reached only through Criar, so every value starts at its default, such as ObjectId.Empty
        /// for Id and zero for the counters and totals.
        /// </summary>
        private MapaResumoLocal() { }

        /// <summary>
        /// Called only by Build, which passes the caller's own list. The new instance fills its
        /// separate list, so later changes to one instance's rates do not reach the other.
        /// </summary>
        private MapaResumoLocal(ObjectId id, string numeroFabricacao, DateTime dataMovimento, int contadorReinicioOperacao, int contadorReducaoZ,
                                int numeroCooInicial, int numeroCooFinal, decimal vendaBruta, decimal valorInicioDia, decimal valorFinalDia,
                                decimal acrescimoIcms, decimal acrescimoIss, decimal acrescimoNf, decimal cancelamentoIcms, decimal cancelamentoIss,
                                decimal cancelamentoNf, int ccd, int ccf, decimal descontoIcms, decimal descontoIss, decimal descontoNf,
                                int gnf, int grg, IEnumerable<MapaResumoAliquotaLocal> mapaResumoAliquotas)


        {
            Id = id;
            NumeroFabricacao = numeroFabricacao;
            DataMovimento = dataMovimento;
            ContadorReinicioOperacao = contadorReinicioOperacao;
            ContadorReducaoZ = contadorReducaoZ;
            NumeroCooInicial = numeroCooInicial;
            NumeroCooFinal = numeroCooFinal;
            VendaBruta = vendaBruta;
            ValorInicioDia = valorInicioDia;
            ValorFinalDia = valorFinalDia;
            AcrescimoIcms = acrescimoIcms;
            AcrescimoIss = acrescimoIss;
            AcrescimoNf = acrescimoNf;
            CancelamentoIcms = cancelamentoIcms;
            CancelamentoIss = cancelamentoIss;
            CancelamentoNf = cancelamentoNf;
            Ccd = ccd;
            Ccf = ccf;
            DescontoIcms = descontoIcms;
            DescontoIss = descontoIss;
            DescontoNf = descontoNf;
            Gnf = gnf;
            Grg = grg;

            // An entry is dropped only when it is Icmsparceiro or Issqna with a zero percentage.
            // For example, Icmsparceiro at 0 and Issqna at 0 are removed, while Icmsparceiro at 18
            // and any other tributação at 0 are kept. ToList finishes the enumeration before
            // AddRange appends to this instance's list.
            MapaResumoAliquotas.AddRange(mapaResumoAliquotas.Where(a => (a.Tributacao != Tributacao.Icmsparceiro || a.Percentual != decimal.Zero)
                                                                  && (a.Tributacao != Tributacao.Issqna || a.Percentual != decimal.Zero)).ToList());
        }

        /// <summary>
        /// Copies only the Id, and only when the argument is not null, so a record loaded elsewhere
        /// can take over its stored Id. It returns this instance rather than a copy, so the
        /// filtering step does not run.
        /// </summary>
        public MapaResumoLocal Atualizar(MapaResumoLocal mapaResumoLocal)
        {
            if (mapaResumoLocal.IsNotNull())
                Id = mapaResumoLocal.Id;

            return this;
        }

        #region Construtores

        /// <summary>
        /// Starting point of the chain. The blank instance it returns is the one the first Com call
        /// mutates.
        /// </summary>
        public static MapaResumoLocal Criar()
        {
            return new MapaResumoLocal();
        }

        /// <summary>
        /// ObjectId.Parse throws a FormatException when the text is not a valid ObjectId, so a bad
        /// id aborts the chain here.
        /// </summary>
        public MapaResumoLocal ComId(string id)
        {
            Id = ObjectId.Parse(id);
            return Build();
        }

        public MapaResumoLocal ComNumeroFabricacao(string numeroFabricacao)
        {
            NumeroFabricacao = numeroFabricacao;
            return Build();
        }

        public MapaResumoLocal ComDataMovimento(DateTime dataMovimento)
        {
            DataMovimento = dataMovimento;
            return Build();
        }

        public MapaResumoLocal ComContadorReinicioOperacao(int contadorReinicioOperacao)
        {
            ContadorReinicioOperacao = contadorReinicioOperacao;
            return Build();
        }

        public MapaResumoLocal ComContadorReducaoZ(int contadorReducaoZ)
        {
            ContadorReducaoZ = contadorReducaoZ;
            return Build();
        }

        public MapaResumoLocal ComNumeroCooInicial(int numeroCooInicial)
        {
            NumeroCooInicial = numeroCooInicial;
            return Build();
        }

        public MapaResumoLocal ComNumeroCooFinal(int numeroCooFinal)
        {
            NumeroCooFinal = numeroCooFinal;
            return Build();
        }

        public MapaResumoLocal ComVendaBruta(decimal vendaBruta)
        {
            VendaBruta = vendaBruta;
            return Build();
        }

        public MapaResumoLocal ComValorInicioDia(decimal valorInicioDia)
        {
            ValorInicioDia = valorInicioDia;
            return Build();
        }

        public MapaResumoLocal ComValorFinalDia(decimal valorFinalDia)
        {
            ValorFinalDia = valorFinalDia;
            return Build();
        }

        public MapaResumoLocal ComAcrescimoIcms(decimal acrescimoIcms)
        {
            AcrescimoIcms = acrescimoIcms;
            return Build();
        }

        public MapaResumoLocal ComAcrescimoIss(decimal acrescimoIss)
        {
            AcrescimoIss = acrescimoIss;
            return Build();
        }

        public MapaResumoLocal ComAcrescimoNf(decimal acrescimoNf)
        {
            AcrescimoNf = acrescimoNf;
            return Build();
        }

        public MapaResumoLocal ComCancelamentoIcms(decimal cancelamentoIcms)
        {
            CancelamentoIcms = cancelamentoIcms;
            return Build();
        }

        public MapaResumoLocal ComCancelamentoIss(decimal cancelamentoIss)
        {
            CancelamentoIss = cancelamentoIss;
            return Build();
        }

        public MapaResumoLocal ComCancelamentoNf(decimal cancelamentoNf)
        {
            CancelamentoNf = cancelamentoNf;
            return Build();
        }

        public MapaResumoLocal ComCcd(int ccd)
        {
            Ccd = ccd;
            return Build();
        }

        public MapaResumoLocal ComCcf(int ccf)
        {
            Ccf = ccf;
            return Build();
        }

        public MapaResumoLocal ComDescontoIcms(decimal descontoIcms)
        {
            DescontoIcms = descontoIcms;
            return Build();
        }

        public MapaResumoLocal ComDescontoIss(decimal descontoIss)
        {
            DescontoIss = descontoIss;
            return Build();
        }

        public MapaResumoLocal ComDescontoNf(decimal descontoNf)
        {
            DescontoNf = descontoNf;
            return Build();
        }

        public MapaResumoLocal ComGnf(int gnf)
        {
            Gnf = gnf;
            return Build();
        }

        public MapaResumoLocal ComGrg(int grg)
        {
            Grg = grg;
            return Build();
        }

        /// <summary>
        /// Replaces this instance's list with the given entries unfiltered. Only the copy returned
        /// by Build has the zero-percentage entries removed. Passing no arguments clears the list.
        /// </summary>
        public MapaResumoLocal ComMapaResumoAliquotas(params MapaResumoAliquotaLocal[] mapaResumoAliquotas)
        {
            MapaResumoAliquotas.Clear();
            MapaResumoAliquotas.AddRange(mapaResumoAliquotas);
            return Build();
        }

        /// <summary>
        /// Every Com method ends here, so each step of the chain allocates a new instance. The
        /// returned copy must be used for the next call, or later values land on an older instance.
        /// </summary>
        private MapaResumoLocal Build()
        {
            return new MapaResumoLocal(Id, NumeroFabricacao, DataMovimento, ContadorReinicioOperacao, ContadorReducaoZ, NumeroCooInicial,
                                        NumeroCooFinal, VendaBruta, ValorInicioDia, ValorFinalDia, AcrescimoIcms, AcrescimoIss, AcrescimoNf, CancelamentoIcms,
                                        CancelamentoIss, CancelamentoNf, Ccd, Ccf, DescontoIcms, DescontoIss, DescontoNf, Gnf, Grg, MapaResumoAliquotas);
        }

        #endregion
    }
}
