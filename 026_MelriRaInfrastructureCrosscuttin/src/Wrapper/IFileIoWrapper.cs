using System;
using System.Collections.Generic;
using System.Text;

namespace MelriRa.Infrastructure.Crosscutting.Wrapper
{
    /// <summary>
    /// File access behind an interface, so that the fiscal-file rules can be run without disk.
    /// </summary>
    public interface IFileIoWrapper
    {
        bool Exists(string nomeArquivo);

        IList<string> ReadTxt(string nomeArquivo, Encoding codificacao);

        object ReadXml(string nomeArquivo, Type type);

        T ReadXml<T>(Type[] tipos, string nomeCompleto);

        string BuildXml<T>(T dados);

        void BuildAndSaveXml<T>(T dados, Type[] tipos, string nomeCompleto);

        void Save(string nomeArquivo, string conteudo);

        IEnumerable<string> GetFileNames(string caminho, string filtro);

        void Delete(string nomeArquivo);
    }
}
