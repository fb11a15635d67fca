/*
 * Summarises the Simples Nacional ICMS credit of a nota fiscal into one Registro1200 per aliquota.
 * After ComNotaFiscal sets the note, CriarRegistro1200 takes the product items whose Percentual is
 * a PercentualTributadoSimplesNacional and groups them by PercentualSimplesNacional.
 */
using System.Collections.Generic;
using System.Linq;

using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesEstadual.Percentuais;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Itens;
using MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.Dominio.Classes;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Domain.Main.Services.AuxiliaresSer.ArquivosContabilidade.Dominio.Builders
{
	public class Registro1200Builder
	{
		public virtual NotaFiscal NotaFiscal { get; set; }

		private Registro1200Builder()
		{
		}

		private Registro1200Builder(NotaFiscal notafiscal)
		{
			this.NotaFiscal = notafiscal;
		}

		protected virtual Registro1200Builder Build()
		{
			return new Registro1200Builder(this.NotaFiscal);
		}

		public static Registro1200Builder Criar()
		{
			return new Registro1200Builder();
		}

		public virtual Registro1200Builder ComNotaFiscal(NotaFiscal notafiscal)
		{
			this.NotaFiscal = notafiscal;
			return this.Build();
		}

		public virtual IEnumerable<Registro1200> CriarRegistro1200()
		{
			// Non-product items and other percentual types are removed by the OfType steps. For
			// example, items at 2.5, 2.5 and 3.1 give two records, and the 2.5 record sums two
			// credit bases. When nothing matches, the result is an empty list.
			return this.NotaFiscal.Itens.OfType<IItemDocumentoFiscalProduto>()
				 .Select(item => item.Percentual)
				 .OfType<PercentualTributadoSimplesNacional>()
				 .GroupBy(percentual => percentual.PercentualSimplesNacional)
				 .Select(group => Registro1200.Criar()
					  .ComBaseCalculoIcmsSimplesNacional(group.Sum(percentual => percentual.ValorBaseCalculoCreditoSimplesNacional))
					  .ComAliquotaIcmsSimplesNacional(group.Key)
					  .ComValorIcmsSimplesNacional(group.Sum(percentual => percentual.ValorBaseCalculoCreditoSimplesNacional)))
				 .ToListEmptyWhenNull();
		}
	}
}
