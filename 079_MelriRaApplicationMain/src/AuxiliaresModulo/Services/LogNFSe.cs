/*
 * Appends timestamped text lines to a log file named after the batch number. Criar must run first:
 * GerarLog does nothing while the shared static Log is null.
 */
using System;
using System.IO;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Application.Main.AuxiliaresModulo.Services
{
	public class LogNFSe
	{
		public LogNFSe(string pastaLog, long numeroLote)
		{
			Arquivo = Path.Combine(pastaLog, $"{numeroLote}_log.txt");

			// A file reused for the same batch gets a line break before the new entries.
			if (File.Exists(Arquivo))
			{
				File.AppendAllText(Arquivo, Environment.NewLine);
			}
		}

		public static void Criar(string pastaLog, long numeroLote)
		{
			Log = new LogNFSe(pastaLog, numeroLote);
		}

		public string Arquivo { get; }

		public static LogNFSe Log { get; private set; }

		public static void GerarLog(string texto)
		{
			if (HelperObject.IsNull(Log)) return;

			string log = $"{Environment.NewLine}" +
						$"{DateTime.Now:dd/MM/yyyy HH:mm:ss}   " +
						$"{texto}";

			File.AppendAllText(Log.Arquivo, log);
		}
	}
}
