using System;
using System.Diagnostics;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Text;

namespace Unins
{
	public static class Program
	{

		private static void Descompactar(string arquivoOrigem, string diretorioDeInstalacao)
		{
			DecompressToDirectory(arquivoOrigem, diretorioDeInstalacao);
		}

		private static string GetTemporaryDirectory()
		{
			// Removing the dot from the random file name gives a plain folder name; the folder is
			// created here so extraction can write into it.
			string tempDirectory = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName().Replace(".", ""));
			Directory.CreateDirectory(tempDirectory);

			return tempDirectory;
		}

		public static void Main(string[] args)
		{
			try
			{

				// Only index 1 is read, so one argument alone is ignored and the name is looked up
				// below.
				string sAppName = args.Length > 1 ? args[1] : "";
				string pasta = AppDomain.CurrentDomain.BaseDirectory;

				if (string.IsNullOrEmpty(sAppName))
				{
					// Array Contains matches names exactly and case-sensitively; if no file
					// matches, sAppName becomes null.
					var fileInfo = Directory.GetFiles(pasta).Select(fls => new FileInfo(fls)).FirstOrDefault(x => TodosNomesExes().Contains(x.Name))?.Name;
					sAppName = fileInfo;
				}

				string arquivoOrigem = Path.Combine(pasta, "UNINS000.CAB");

				var arquivoCab = arquivoOrigem;

				string pastaTemp = GetTemporaryDirectory();
				Descompactar(arquivoCab, pastaTemp);

				ProcessStartInfo proParametros = new ProcessStartInfo();
				proParametros.FileName = Path.Combine(pastaTemp, "Uninstall.exe");

				proParametros.Arguments = sAppName;
				// The uninstaller is not waited on; Dispose only releases the process handle.
				Process.Start(proParametros)?.Dispose();

			}
			catch (Exception)
			{

			}
			finally
			{
				Environment.Exit(0);
			}
		}

		public static string[] TodosNomesExes()
		{

			string[] nomesPossiveis = {"ServidorG6.exe", "SistemaG6.exe", "ConsultaPrecoG6.exe","PostoG6.exe","MicroTerminalG6.exe","SatG6.exe","MfeG6.exe","mongod.exe",
				"PlugInBraiDRepeater.exe", "SincronizadorG6.exe","CardapioServiceG6.exe"};

			return nomesPossiveis;
		}

		public static bool DecompressFile(string sDir, GZipStream zipStream)
		{
			//get the 4 bytes for the filename string length
			// the first int32 will be the filename length.
			byte[] intBytes = new byte[4];
			// A short read here means the end of the stream, and returning false stops the loop in
			// DecompressToDirectory.
			if (zipStream.Read(intBytes, 0, 4) < 4) return false;

			var length = BitConverter.ToInt32(intBytes, 0);

			// use that length to read the filename string now
			var buffer = new byte[2]; // filenames are made of char which is 2 bytes

			var fileNameBuilder = new StringBuilder();

			// Each char takes two bytes, so a length of 3 reads six bytes.
			for (var i = 0; i < length; i++)
			{
				zipStream.Read(buffer, 0, 2);
				var c = BitConverter.ToChar(buffer, 0);
				fileNameBuilder.Append(c);
			}

			var sFileName = fileNameBuilder.ToString();

			// now read the length of the file
			intBytes = new byte[4];
			zipStream.Read(intBytes, 0, 4);
			var iFileLen = BitConverter.ToInt32(intBytes, 0);

			// ok now read the actual file
			var bytes = new byte[iFileLen];
			zipStream.Read(bytes, 0, bytes.Length);

			var baseDir = Path.GetFullPath(sDir);
			if (!baseDir.EndsWith(Path.DirectorySeparatorChar.ToString()))
			{
				baseDir += Path.DirectorySeparatorChar;
			}

			var filePathName = Path.GetFullPath(Path.Combine(baseDir, sFileName));

			// entries that would land outside the target folder are skipped
			if (!filePathName.StartsWith(baseDir, StringComparison.OrdinalIgnoreCase))
			{
				// Returning true skips only this entry; reading goes on with the next record.
				return true;
			}

			//if the folder don't exists, then create it
			var folder = Path.GetDirectoryName(filePathName);

			if (folder != null && !Directory.Exists(folder)) { Directory.CreateDirectory(folder); }

			// write bytes to file
			using (
				var fstream = new FileStream(filePathName, FileMode.Create, FileAccess.Write, FileShare.None))
			{
				fstream.Write(bytes, 0, iFileLen);
			}

			return true;
		}

		public static void DecompressToDirectory(string sCompressedFile, string sDir)
		{
			using (
				FileStream sourceFile = new FileStream(sCompressedFile, FileMode.Open, FileAccess.Read,
					FileShare.None))
			{
				// leaveOpen is true, so the outer using block closes the file stream.
				using (GZipStream zipStream = new GZipStream(sourceFile, CompressionMode.Decompress, true))
				{
					while (DecompressFile(sDir, zipStream)) ;
				}
			}
		}

	}
}
