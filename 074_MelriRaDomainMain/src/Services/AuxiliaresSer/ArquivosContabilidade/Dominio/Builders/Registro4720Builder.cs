/*
 * Turns a fiscal coupon's payment installments into Registro4720 records. Callers start with
 * Criar, supply the coupon through ComCupomFiscal, then call CriarRegistro4720; calling it before
 * a coupon is set throws a NullReferenceException.
 */
using System.Collections.Generic;
using System.Linq;
using MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.Dominio.Classes;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Saidas;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PagamentosRecebimentos.Parcelas;

namespace MelriRa.Domain.Main.Services.AuxiliaresSer.ArquivosContabilidade.Dominio.Builders
{
    public class Registro4720Builder
    {
        #region "Construtores e cia..."
        private Registro4720Builder()
        {
        }

        private Registro4720Builder(CupomFiscal cupomfiscal)
        {
            this.CupomFiscal = cupomfiscal;
        }

        protected virtual Registro4720Builder Build()
        {
            // Copies only the coupon into a new builder, so ComCupomFiscal hands back a fresh
            // instance.
            return new Registro4720Builder((CupomFiscal)this.CupomFiscal);
        }

        public static Registro4720Builder Criar()
        {
            return new Registro4720Builder();
        }

        public virtual Registro4720Builder ComCupomFiscal(CupomFiscal cupomfiscal)
        {
            this.CupomFiscal = cupomfiscal;
            return (Registro4720Builder) this.Build();
        }
        #endregion

        public virtual CupomFiscal CupomFiscal { get; protected set; }

        public virtual IEnumerable<Registro4720> CriarRegistro4720()
        {
            // Builds one record per installment, with that installment's due date and value;
            // ToList builds them right away instead of on later enumeration.
            return this.CupomFiscal.PagamentoRecebimento.Parcelas.Select(parcela => (Registro4720)Registro4720.Criar().ComVencimento(parcela.Vencimento).ComValor(parcela.Valor)).ToList();
        }
    }
}
