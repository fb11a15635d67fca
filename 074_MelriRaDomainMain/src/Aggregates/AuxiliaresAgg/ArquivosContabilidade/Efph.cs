/*
 * Accounting-file settings with Codigo 4: entry and exit history identifiers, an inventory switch
 * with its date, reason and valuation choice, and the output file type. No constructor is declared
 * and every setter is protected, so nothing shown here assigns these values.
 */
using System;
using MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade;
using MelriRa.Infrastructure.Crosscutting.Enum;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.ArquivosContabilidade
{
	public class Efph : ArquivoContabilidade
	{
		public virtual string HistoricoIdentificadorEntrada { get; protected set; }
		public virtual string HistoricoIdentificadorSaida { get; protected set; }
		public virtual bool GerarInventario { get; protected set; }
		public virtual DateTime DataInventario { get; protected set; }
		public virtual MotivoInventarioSpedFiscal MotivoInventario { get; protected set; }
		public virtual ValorEscriturarInventario ValorEscriturarInventario { get; protected set; }
		public virtual TipoArquivoEfph TipoArquivo { get; protected set; }
		public override int Codigo => 4;
	}
}
