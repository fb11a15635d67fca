/*
 * Static helpers for file checks, text and XML reads, saving, listing and deleting files, used by
 * the installer services. Reads split failures two ways: a missing or blank path throws
 * FileNotFoundException, while a failed read or parse returns null. XML is written with
 * XmlSerializer, with the xsd/xsi declarations stripped, and read back either through HelperXml or
 * through a DataContractSerializer given a list of known types.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.Serialization;
using System.Text;
using System.Xml;
using System.Xml.Linq;
using System.Xml.Serialization;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace LordeTia.Infraestrutura.Services
{
    public static class FileIoWrapper
    {
        public static bool Exists(string nomeArquivo)
        {
            // A null, empty or whitespace-only name returns false without touching the disk, so
            // every caller below treats such names as missing.
            return !string.IsNullOrWhiteSpace(nomeArquivo) && File.Exists(nomeArquivo);
        }

        public static IList<string> ReadTxt(string nomeArquivo)
        {
            // Only a missing file throws; any error while reading is caught below and turned into
            // null, so callers must handle both outcomes.
            if(!Exists(nomeArquivo))
                throw new FileNotFoundException("Arquivo inválido", nomeArquivo);

            try
            {
                // Lines are decoded with Encoding.Default, not an explicit UTF-8.
                return File.ReadAllLines(nomeArquivo, Encoding.Default).ToList();
            }
            catch (Exception)
            {
                return null;
            }
        }
        public static Object ReadXml(String nomeArquivo, Type type)
        {
            if (!Exists(nomeArquivo))
                throw new FileNotFoundException("Arquivo inválido", nomeArquivo);

            try
            {
                // Any exception from HelperXml.Ler becomes null, so a cast of the result, as in
                // ProcessoInstalacao.Desinstalar, yields null instead of failing here.
                return HelperXml.Ler(nomeArquivo, type);
            }
            catch (Exception)
            {
                return null;
            }
        }

        public static string BuildXml<T>(T dados)
        {
            return HelperXml.GerarArquivo(dados);
        }

        public static void Save(string nomeArquivo, string conteudo)
        {
             if(Exists(nomeArquivo))
                File.Delete(nomeArquivo);

            File.WriteAllText(nomeArquivo, conteudo);
        }

        public static IEnumerable<string> GetFileNames(string caminho, string filtro)
        {
            // Only the top directory is searched, and the result is copied into a list.
            return Directory.GetFiles(caminho, filtro, SearchOption.TopDirectoryOnly).ToList();
        }

        public static void Delete(string nomeArquivo)
        {
            if(Exists(nomeArquivo))
                File.Delete(nomeArquivo);
        }

        public static void BuildAndSaveXml<T>(T dados, Type[] tipos, string nomeCompleto)
        {
            _gerarXml(dados).Save(nomeCompleto, SaveOptions.DisableFormatting);
        }
        private static XElement _gerarXml<T>(T objeto)
        {
            XElement retorno;
            // The object is serialized into memory and parsed back so its attributes can be edited
            // before saving.
            var xmlSerializer = new XmlSerializer(typeof(T));
            using (var ms = new MemoryStream())
            using (TextReader tr = new StreamReader(ms, new UTF8Encoding()))
            {
                xmlSerializer.Serialize(ms, objeto);
                // Rewinding is required; without it the reader starts at the end of the stream and
                // XElement.Load finds no content.
                ms.Position = 0;
                retorno = XElement.Load(tr, LoadOptions.None);
                // Removes the xmlns:xsd and xmlns:xsi declarations XmlSerializer adds to the root,
                // matched by local name.
                retorno.Attributes()
                    .Where(x => x.Name.LocalName.Equals("xsd") || x.Name.LocalName.Equals("xsi"))
                    .Remove();
            }

            return retorno;
        }
        public static T ReadXml<T>(Type[] tipos, string nomeCompleto)
        {
            // Uses DataContractSerializer with tipos as known types, and unlike the HelperXml read
            // above, parse errors propagate to the caller.
            var dataContractSerializer = new DataContractSerializer(typeof(T), tipos);
            using (var reader = XmlReader.Create(nomeCompleto))
            {
                var retorno = dataContractSerializer.ReadObject(reader);
                reader.Close();
                return (T)retorno;
            }
        }
    }

}
