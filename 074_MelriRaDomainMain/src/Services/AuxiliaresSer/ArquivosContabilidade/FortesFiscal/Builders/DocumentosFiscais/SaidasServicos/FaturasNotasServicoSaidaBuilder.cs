/*
 * Turns a fiscal document and its receipts into an Fds invoice record. Callers set both on the
 * shared instance with ComDocumentoFiscal and ComRecebimentos, then call Build, which nests the
 * Tds that TitulosNotasServicoSaidaBuilder makes from the same inputs.
 */
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PagamentosRecebimentos.Parcelas;

#region [ USING ]
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg;
using MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.FortesFiscal.Classes.SaidasServicos;
using System.Collections.Generic;
using System.Linq;
#endregion

namespace MelriRa.Domain.Main.Services.AuxiliaresSer.ArquivosContabilidade.FortesFiscal.Builders.DocumentosFiscais.SaidasServicos
{
	public class FaturasNotasServicoSaidaBuilder
	{
		private static FaturasNotasServicoSaidaBuilder BuilderInternal;

		private FaturasNotasServicoSaidaBuilder()
		{
		}

		/// <summary>
		/// Kept on the shared instance across callers until replaced; Build reads it without a
		/// check, so set it first.
		/// </summary>
		public virtual DocumentoFiscal DocumentoFiscal { get; protected set; }

		public virtual IEnumerable<MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PagamentosRecebimentos.Parcelas.Recebimentos.ParcelaRecebimento> Recebimentos { get; protected set; }

		public static FaturasNotasServicoSaidaBuilder GetInstance() => BuilderInternal ?? (BuilderInternal = new FaturasNotasServicoSaidaBuilder());

		public virtual FaturasNotasServicoSaidaBuilder ComDocumentoFiscal(DocumentoFiscal documentoFiscal)
		{
			this.DocumentoFiscal = documentoFiscal;
			return (this);
		}

		public virtual FaturasNotasServicoSaidaBuilder ComRecebimentos(IEnumerable<MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PagamentosRecebimentos.Parcelas.Recebimentos.ParcelaRecebimento> recebimentos)
		{
			this.Recebimentos = recebimentos;
			return (this);
		}

		/// <summary>
		/// The invoice value sums the parcel values, e.g. 100 and 50 give 150, and no parcels give
		/// 0; the discount is always zero.
		/// </summary>
		public virtual Fds Build() => Fds.Criar().ComNumeroFatura(this.DocumentoFiscal.Numero.ToString()).ComValorFatura(this.DocumentoFiscal.PagamentoRecebimento.Parcelas.Sum(x => x.Valor)).ComValorDesconto(decimal.Zero).ComTds(TitulosNotasServicoSaidaBuilder.GetInstance().ComDocumentoFiscal(this.DocumentoFiscal).ComRecebimentos(this.Recebimentos).Build());
	}
}
