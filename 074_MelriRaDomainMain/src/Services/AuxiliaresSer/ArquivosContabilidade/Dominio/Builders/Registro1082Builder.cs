/*
 * Builds Registro1082 entries for the cupons referenced by a nota fiscal, using the same Criar,
 * then ComNotaFiscal, then CriarRegistro1082 sequence as the 1081 builder. Each referenced id is
 * resolved through the shared ArquivoDominioBuilder instance, and only documents that convert to
 * one of the two cupom types produce an entry.
 */
using System.Collections.Generic;

using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Entradas;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.MovimentacoesReferenciadas;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Saidas;
using MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.Dominio.Classes;
using MelriRa.Infrastructure.Crosscutting.Enums;
using MelriRa.Infrastructure.Crosscutting.Exceptions;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Structs;

namespace MelriRa.Domain.Main.Services.AuxiliaresSer.ArquivosContabilidade.Dominio.Builders
{
	public class Registro1082Builder
	{
		public virtual NotaFiscal NotaFiscal { get; protected set; }

		private Registro1082Builder()
		{
		}

		private Registro1082Builder(NotaFiscal notafiscal)
		{
			this.NotaFiscal = notafiscal;
		}

		protected virtual Registro1082Builder Build()
		{
			return new Registro1082Builder(this.NotaFiscal);
		}

		public static Registro1082Builder Criar()
		{
			return new Registro1082Builder();
		}

		public virtual Registro1082Builder ComNotaFiscal(NotaFiscal notafiscal)
		{
			this.NotaFiscal = notafiscal;
			return this.Build();
		}

		public virtual IEnumerable<Registro1082> CriarRegistro1082()
		{
			var items = new List<Registro1082>();

			foreach (MovimentacaoReferenciada cupomReferenciado in this.NotaFiscal.ObterCuponsReferenciados())
			{
				var doc = ArquivoDominioBuilder.GetInstance().ActionObterMovimentacaoPorId(cupomReferenciado.MovimentacaoReferencia) as DocumentoFiscal;

				if (!doc.IsNull())
				{
					// Both conversions are attempted, and the ?. uses below treat a conversion
					// that does not match as null, so these two values tell which kind of cupom
					// this is.
					var cupomFiscal = doc.To<CupomFiscal>();
					var cupomFiscalEletronico = doc.To<CupomFiscalEletronico>();

					// A document of any other type is dropped even though the lookup found it.
					if (!cupomFiscal.IsNull() || !cupomFiscalEletronico.IsNull())
					{
						// For an ECF cupom, the document number is the Ccf, the caixa is
						// NumeroSequencialEcf and the ECF serial is filled. For an electronic
						// cupom, the number comes from Numero, the caixa falls back to 0, and the
						// SAT serial and access key are filled instead.
						items.Add(Registro1082.Criar()
							.ComModelo(doc.Modelo.Modelo)
							.ComNumeroSerieEcf(cupomFiscal?.NumeroFabricacao)
							.ComNumeroCaixa(cupomFiscal?.NumeroSequencialEcf ?? 0)
							.ComDocumento(cupomFiscal?.Ccf ?? cupomFiscalEletronico.Numero)
							.ComEmissao(doc.DataHoraEmissao)
							.ComNumeroSerieSat(cupomFiscalEletronico?.NumeroFabricacaoSat)
							.ComChaveAcessoCfe(cupomFiscalEletronico?.ChaveAcesso));
					}
				}
			}

			return items;
		}
	}
}
