/*
 * Turns the documents referenced by a nota fiscal into Registro1081 entries. Criar gives an empty
 * builder, and ComNotaFiscal returns a new builder holding the note. CriarRegistro1081 then
 * resolves each referenced id through the shared ArquivoDominioBuilder instance and keeps only the
 * results that are a DocumentoFiscal.
 */
using System.Collections.Generic;

using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Entradas;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.MovimentacoesReferenciadas;
using MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.Dominio.Classes;
using MelriRa.Infrastructure.Crosscutting.Enums;
using MelriRa.Infrastructure.Crosscutting.Exceptions;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Structs;

namespace MelriRa.Domain.Main.Services.AuxiliaresSer.ArquivosContabilidade.Dominio.Builders
{
	public class Registro1081Builder
	{
		public virtual NotaFiscal NotaFiscal { get; protected set; }

		private Registro1081Builder()
		{
		}

		private Registro1081Builder(NotaFiscal notafiscal)
		{
			this.NotaFiscal = notafiscal;
		}

		protected virtual Registro1081Builder Build()
		{
			return new Registro1081Builder(this.NotaFiscal);
		}

		public static Registro1081Builder Criar()
		{
			return new Registro1081Builder();
		}

		public virtual Registro1081Builder ComNotaFiscal(NotaFiscal notafiscal)
		{
			this.NotaFiscal = notafiscal;
			// Build copies only NotaFiscal into a new instance, so the returned builder is a
			// separate object, though both hold the same note.
			return this.Build();
		}

		public virtual IEnumerable<Registro1081> CriarRegistro1081()
		{
			var items = new List<Registro1081>();

			foreach (MovimentacaoReferenciada notaReferenciada in this.NotaFiscal.ObterNotasReferenciadas())
			{
				// The as cast gives null when the lookup returns anything other than a
				// DocumentoFiscal, and such references are skipped by the check below.
				var doc = ArquivoDominioBuilder.GetInstance().ActionObterMovimentacaoPorId(notaReferenciada.MovimentacaoReferencia) as DocumentoFiscal;

				if (!doc.IsNull())
				{
					// Only a NotaFiscalCompra supplies a subserie and is flagged as not own
					// emission; the entry flag comes from the document implementing
					// IMovimentacaoEntrada.
					items.Add(Registro1081.Criar()
						.ComEntrada(doc.Is<IMovimentacaoEntrada>())
						.ComDocumento(doc.Numero)
						.ComClienteFornecedor(doc.Pessoa.CpfCnpj.RemoveCaracteresAlfanumerico())
						.ComModelo(doc.Modelo.Modelo)
						.ComDataEmissao(doc.DataHoraEmissao)
						.ComSerie(doc.Serie)
						.ComSubSerie(doc.To<NotaFiscalCompra>()?.SubSerie)
						.ComEmissaoPropria(doc.IsNot<NotaFiscalCompra>())
						.ComChaveAcesso(doc.ObterChaveAcesso()));
				}
			}

			return items;
		}
	}
}
