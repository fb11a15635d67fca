/*
 * Turns a set of fiscal coupons into Fcf records, one per coupon, each carrying its coupon's
 * titles built from the same receipt installments. Callers get the single shared builder from
 * GetInstance, set the coupons and receipts with the chained Com methods, then call Build. The
 * collections stay on the shared instance between calls.
 */
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PagamentosRecebimentos.Parcelas.Recebimentos;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Saidas;
using MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.FortesFiscal.Classes.CuponsFiscais;

namespace MelriRa.Domain.Main.Services.AuxiliaresSer.ArquivosContabilidade.FortesFiscal.Builders.DocumentosFiscais.CuponsFiscais
{
    public class FaturasCuponsFiscaisBuilder
    {
        /// <summary>
        /// Created on the first GetInstance call and returned to every later caller, so values set
        /// by one caller persist until another overwrites them.
        /// </summary>
        private static FaturasCuponsFiscaisBuilder instance;
        /// <summary>
        /// Must be set before Build runs. A null value makes the foreach in Build throw.
        /// </summary>
        private IEnumerable<CupomFiscal> cuponsFiscais;
        private IEnumerable<ParcelaRecebimento> recebimentos;

        [MethodImpl(MethodImplOptions.NoInlining)]
        private FaturasCuponsFiscaisBuilder()
        {
        }

        public virtual IEnumerable<CupomFiscal> CuponsFiscais
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return cuponsFiscais;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            protected set
            {
                cuponsFiscais = value;
            }
        }

        public virtual IEnumerable<ParcelaRecebimento> Recebimentos
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return recebimentos;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            protected set
            {
                recebimentos = value;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static FaturasCuponsFiscaisBuilder GetInstance()
        {
            return instance ?? (instance = new FaturasCuponsFiscaisBuilder());
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual FaturasCuponsFiscaisBuilder ComCuponsFiscais(IEnumerable<CupomFiscal> cuponsFiscais)
        {
            this.CuponsFiscais = cuponsFiscais;
            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual FaturasCuponsFiscaisBuilder ComRecebimentos(IEnumerable<ParcelaRecebimento> recebimentos)
        {
            Recebimentos = recebimentos;
            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual IEnumerable<Fcf> Build()
        {
            // An empty coupon collection yields an empty list. Output keeps the enumeration order
            // of CuponsFiscais.
            var list = new List<Fcf>();
            foreach (CupomFiscal current in CuponsFiscais)
            {
                // Invoice number is the coupon Numero as text, value is its Total, and discount is
                // always zero. The whole Recebimentos collection is passed unchanged to the title
                // builder for every coupon.
                Fcf fcf = Fcf.Criar().ComNumeroFatura(current.Numero.ToString()).ComValorFatura(current.Total)
                    .ComValorDesconto(decimal.Zero).ComTcf(TitulosCupomFiscalBuilder.GetInstance()
                        .ComCupomFiscal(current).ComRecebimentos(Recebimentos).Build());
                list.Add(fcf);
            }
            return list;
        }
    }
}
