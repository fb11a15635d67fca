using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.Serialization;
using System.Text;
using System.Xml;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Wrapper;

namespace MelriRa.Infrastructure.Crosscutting.NetFramework.Wrapper
{
	using File = System.IO.File;

	public class FileIoWrapper:IFileIoWrapper
	{
		public bool Exists(string nomeArquivo)
		{
			// A null, empty or whitespace name counts as missing without touching the disk.
			return !string.IsNullOrWhiteSpace(nomeArquivo) && File.Exists(nomeArquivo);
		}

		public IList<string> ReadTxt(string nomeArquivo, Encoding codificacao)
		{
			if (!Exists(nomeArquivo))
			{
				// A missing file throws an exception, but a failure while reading it returns null,
				// so callers must handle both.
				throw new FileNotFoundException("Arquivo inválido", nomeArquivo);
			}
			try
			{
				return File.ReadAllLines(nomeArquivo, codificacao)
					.ToList();
			}
			catch (Exception)
			{
				return null;
			}
		}

		public object ReadXml(string nomeArquivo, Type type)
		{
			if (!Exists(nomeArquivo))
			{
				throw new FileNotFoundException("Arquivo inválido", nomeArquivo);
			}
			try
			{
				return HelperXml.Ler(nomeArquivo, type);
			}
			catch (Exception)
			{
				return null;
			}
		}

		public string BuildXml<T>(T dados)
		{
			return HelperXml.GerarArquivo(dados);
		}

		public void Save(string nomeArquivo, string conteudo)
		{
			// The existing file is deleted first, through Delete, which clears its attributes so a
			// read-only file can still be replaced.
			Delete(nomeArquivo);
			File.WriteAllText(nomeArquivo, conteudo);
		}

		public IEnumerable<string> GetFileNames(string caminho, string filtro)
		{
			// Only the top folder is searched, and the full paths are returned.
			return Directory.GetFiles(caminho, filtro, SearchOption.TopDirectoryOnly)
				.ToList();
		}

		public void Delete(string nomeArquivo)
		{
			if (!Exists(nomeArquivo))
			{
				return;
			}
			// The read-only flag and other attributes are reset first so that File.Delete does not
			// fail on them.
			File.SetAttributes(nomeArquivo, FileAttributes.Normal);
			File.Delete(nomeArquivo);
		}

		public void BuildAndSaveXml<T>(T dados, Type[] tipos, string nomeCompleto)
		{
			// tipos lists the known types, the types that DataContractSerializer must accept in
			// place of T's members.
			var serializador = new DataContractSerializer(typeof (T), tipos);

			using (var writer = XmlWriter.Create(nomeCompleto))
			{
				serializador.WriteObject(writer, dados);
				writer.Close();
			}
		}

		public T ReadXml<T>(Type[] tipos, string nomeCompleto)
		{
			var serializador = new DataContractSerializer(typeof (T), tipos);

			using (var reader = XmlReader.Create(nomeCompleto))
			{
				var resultado = serializador.ReadObject(reader);
				reader.Close();

				// The cast throws if the XML's root type does not match T.
				return (T) resultado;
			}
		}
	}
}
