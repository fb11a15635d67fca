/*
 * Serialises a record tree into lines. Salvar walks the object's public properties by reflection,
 * descending into blocks, single records and enumerables of records, and hands each record it
 * meets to Arquivar. Arquivar appends each ordinary record's layout to ConteudoDoArquivo and logs
 * its REG code. Records 9900, 9990 and 9999 are instead formatted from those logged codes and the
 * running total, so they must be reached after all other records for their counts to be complete.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.File;
using MelriRa.Infrastructure.Crosscutting.NetFramework.File;

namespace MelriRa.Infrastructure.Crosscutting.EfdContribuicao.Classes
{
	public class EfdContribuicaoDefault : ArquivoDefault
	{
		#region Fields
		private readonly IList<string> _registrosBloco9;

		private int _totalRegistros;
		#endregion

		public EfdContribuicaoDefault()
		{
			_totalRegistros = 0;
			_registrosBloco9 = new List<string>();
			ConteudoDoArquivo = new List<string>();
		}

		public override void Salvar()
		{
			VarrerObjeto(this);
		}

		/// <summary>
		/// A value can match both IRegistro and IEnumerable; in that case it is archived once as a
		/// record, and any records it yields are archived as well.
		/// </summary>
		public override void VarrerObjeto(object value)
		{
			foreach (PropertyInfo item in value.GetType().GetProperties())
			{
				object valor = item.GetValue(value, null);

				if (valor is IBloco bloco)
				{
					VarrerObjeto(bloco);
				}

				if (valor is IRegistro registro)
				{
					Arquivar(registro);
					VarrerObjeto(registro);
				}

				if (!(valor is IEnumerable registros))
					continue;

				foreach (object item1 in registros)
				{
					if (!(item1 is IRegistro registro1))
						continue;

					Arquivar(registro1);
					VarrerObjeto(item1);
				}
			}
		}

		public override void Arquivar(IRegistro registro)
		{
			// Every REG reached is logged before the switch, including the closing codes
			// themselves.
			_registrosBloco9.Add(registro.REG);

			switch (registro.REG)
			{
				default:
					++_totalRegistros;
					ConteudoDoArquivo.Add(registro.Layout());
					break;

				case "9900":
					// Layout() serves as a format string. Two fixed lines for 9990 and 9999 are
					// written, then one line per distinct logged code, most frequent first. The
					// 9900 entry gets numeroRegistro instead of its count, i.e. 2 plus its
					// position in that list.
					var qtdRegistros900 = _registrosBloco9
						.GroupBy(x => x)
						.Select(g => new { g, count = g.Count()})
						.OrderByDescending(g => g.count)
						.Select(g => new { Value = g.g.Key, Count = g.count });

					ConteudoDoArquivo.Add(string.Format(registro.Layout(), "9990", "1"));
					++_totalRegistros;
					ConteudoDoArquivo.Add(string.Format(registro.Layout(), "9999", "1"));
					++_totalRegistros;
					int numeroRegistro = 2;
					foreach (var valor in qtdRegistros900)
					{
						++_totalRegistros;
						++numeroRegistro;
						ConteudoDoArquivo.Add(valor.Value == registro.REG ? string.Format(registro.Layout(), valor.Value, numeroRegistro) : string.Format(registro.Layout(), valor.Value, valor.Count));
					}
					break;

				case "9990":
					var qtdRegistros = _registrosBloco9
						.GroupBy(x => x)
						.Select(g => new { g, count = g.Count()})
						.OrderByDescending(g => g.count)
						.Select(g => new { Value = g.g.Key, Count = g.count });

					// With 10 distinct codes logged, the value written is 14.
					ConteudoDoArquivo.Add(string.Format(registro.Layout(), qtdRegistros.Count() + 4));
					break;

				case "9999":
					// _totalRegistros rises once here and once inside the format call, so the
					// written total is the prior count plus 2.
					++_totalRegistros;
					ConteudoDoArquivo.Add(string.Format(registro.Layout(), ++_totalRegistros));
					break;
			}
		}
	}
}
