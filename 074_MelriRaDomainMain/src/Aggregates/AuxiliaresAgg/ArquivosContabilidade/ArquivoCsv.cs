/*
 * CSV accounting-file settings with Codigo 1. They hold the field separator, whether a header row
 * is written, and the chosen PropriedadeCsv columns.
 */
using System.Collections.Generic;
using MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade;
using MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.ArquivoCsv.Classes;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.ArquivosContabilidade
{
	public class ArquivoCsv : ArquivoContabilidade
	{
		public ArquivoCsv(char separador, bool gerarCabecalho, IEnumerable<PropriedadeCsv> propriedadesSelecionadas)
		{
			Separador = separador;
			GerarCabecalho = gerarCabecalho;
			PropriedadesSelecionadas = propriedadesSelecionadas;
		}

		public virtual char Separador { get; protected set; }

		public virtual bool GerarCabecalho { get; protected set; }

		public virtual IEnumerable<PropriedadeCsv> PropriedadesSelecionadas { get; protected set; }
		public override int Codigo => 1;

		/// <summary>
		/// The parameterless constructor leaves the settings at their C# defaults: separator '\0',
		/// no header, and a null column sequence.
		/// </summary>
		public ArquivoCsv()
		{
		}
	}
}
