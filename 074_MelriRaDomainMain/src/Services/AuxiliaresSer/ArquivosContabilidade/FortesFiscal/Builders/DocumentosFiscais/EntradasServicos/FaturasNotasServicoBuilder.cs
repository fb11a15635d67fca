/*
 * Turns a fiscal document and its payment installments into a Fes record for a Fortes Fiscal
 * service-entry file. Callers take the shared instance, set inputs through the chained Com
 * methods, then call Build, which passes the same inputs to TitulosNotasServicoBuilder for the
 * nested Tes record.
 */
using System.Linq;

namespace MelriRa.Domain.Main.Services.AuxiliaresSer.ArquivosContabilidade.FortesFiscal.Builders.DocumentosFiscais.EntradasServicos {
    public class FaturasNotasServicoBuilder {
        /// <summary>
        /// Created on the first GetInstance call and then reused, so values set by one caller stay
        /// until they are overwritten.
        /// </summary>
        private static FaturasNotasServicoBuilder instance;

        private FaturasNotasServicoBuilder() {

        }

        public virtual Aggregates.MovimentacoesAgg.DocumentoFiscal DocumentoFiscal { get; protected set; }

        public virtual System.Collections.Generic.IEnumerable<Aggregates.FinanceirosAgg.PagamentosRecebimentos.Parcelas.Pagamentos.ParcelaPagamento> Pagamentos { get; protected set; }

        public static FaturasNotasServicoBuilder GetInstance() {
            return instance ?? (instance = new FaturasNotasServicoBuilder());
        }

        public virtual FaturasNotasServicoBuilder ComDocumentoFiscal(Aggregates.MovimentacoesAgg.DocumentoFiscal documentoFiscal) {
            DocumentoFiscal = documentoFiscal;

            return this;
        }

        public virtual FaturasNotasServicoBuilder ComPagamentos(System.Collections.Generic.IEnumerable<Aggregates.FinanceirosAgg.PagamentosRecebimentos.Parcelas.Pagamentos.ParcelaPagamento> pagamentos)
        {
            Pagamentos = pagamentos;

            return this;
        }

        /// <summary>
        /// Needs ComDocumentoFiscal first. The invoice value is the sum of the document's
        /// installment values, so 100 and 50 give 150, and no installments give 0. The discount is
        /// always 0 and Des is null.
        /// </summary>
        public virtual Infrastructure.Crosscutting.ArquivoContabilidade.FortesFiscal.Classes.EntradasServicos.Fes Build() {
            return Infrastructure.Crosscutting.ArquivoContabilidade.FortesFiscal.Classes.EntradasServicos.Fes.Criar()
                .ComNumeroFatura(DocumentoFiscal.Numero.ToString())
                .ComValorFatura(DocumentoFiscal.PagamentoRecebimento.Parcelas.Sum(x => x.Valor))
                .ComValorDesconto(0)
                .ComTes(TitulosNotasServicoBuilder.GetInstance()
                .ComDocumentoFiscal(DocumentoFiscal)
                .ComPagamentos(Pagamentos)
                .Build())
                .ComDes(null);
        }
    }
}
