/*
 * Turns a fiscal coupon's payment installments into Tcf title records. Each Tcf carries the
 * settlement records built from the receipts that belong to its installment. A caller sets the
 * coupon and the receipts through the chained setters and then calls Build. Both values live on
 * one shared instance, so they stay in place for the next caller until they are replaced.
 */
using System.Collections.Generic;
using System.Linq;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PagamentosRecebimentos.Parcelas.Recebimentos;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Saidas;
using MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.FortesFiscal.Classes.CuponsFiscais;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Domain.Main.Services.AuxiliaresSer.ArquivosContabilidade.FortesFiscal.Builders.DocumentosFiscais.CuponsFiscais
{
    public class TitulosCupomFiscalBuilder
    {
        private static TitulosCupomFiscalBuilder _instance;

        private TitulosCupomFiscalBuilder()
        {
        }

        public virtual CupomFiscal CupomFiscal { get; protected set; }

        public virtual IEnumerable<ParcelaRecebimento> Recebimentos { get; protected set; }

        public static TitulosCupomFiscalBuilder GetInstance()
        {
            return _instance ?? (_instance = new TitulosCupomFiscalBuilder());
        }

        /// <summary>
        /// Returns the same shared instance, so this call can be chained with ComRecebimentos and
        /// Build.
        /// </summary>
        public virtual TitulosCupomFiscalBuilder ComCupomFiscal(CupomFiscal cupomFiscal)
        {
            this.CupomFiscal = cupomFiscal;
            return this;
        }

        public virtual TitulosCupomFiscalBuilder ComRecebimentos(IEnumerable<ParcelaRecebimento> recebimentos)
        {
            this.Recebimentos = recebimentos;
            return this;
        }

        public virtual IEnumerable<Tcf> Build()
        {
            // Each installment becomes one Tcf, and retained COFINS, PIS and CSL are fixed at
            // zero. Receipts are matched to an installment by equal Id, and the matches go to
            // BaixaTitulosCupomFiscalBuilder to build the Bcf list. Recebimentos must be set
            // before Build, because the filter reads it for every installment.
            return CupomFiscal.PagamentoRecebimento.Parcelas
                .Select(parcela => Tcf.Criar()
                    .ComTitulo(parcela.ObterTituloFortes())
                    .ComDataVencimento(parcela.Vencimento)
                    .ComValorTitulo(parcela.Valor)
                    .ComValorCofinsRetido(decimal.Zero)
                    .ComValorPisRetido(decimal.Zero)
                    .ComValorCslRetido(decimal.Zero)
                    .ComBcf(BaixaTitulosCupomFiscalBuilder.GetInstance()
                        .ComRecebimentos(Recebimentos.Where(recebimento => recebimento.Id.Equals(parcela.Id))).Build()))
                .ToListEmptyWhenNull();
        }
    }
}
