/*
 * Reads a fixed-name text file whose last line is a hash of the lines above it, checks that hash,
 * and looks up serials among the remaining lines. Both private readers load the file through the
 * file wrapper, while Validar hands the joined body and last line to the hash wrapper. Salvar
 * writes the file under that same name.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using MelriRa.Infrastructure.Crosscutting.Criptografia;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Wrapper;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg
{
    public class BlackList
    {
        private readonly IFileIoWrapper _fileIoWrapper;
        private readonly IHashWrapper _hashWrapper;

        public virtual String Nome
        {
            get
            {
                return "e5fa2a3319687684d891c0b3e906315c.blk";
            }
        }


        public BlackList(IFileIoWrapper fileIoWrapper, IHashWrapper hashWrapper)
        {
            _fileIoWrapper = fileIoWrapper;
            _hashWrapper = hashWrapper;
        }

        public BlackList()
        {
        }

        public virtual Boolean Validar()
        {
            string hash, linhaComHash;
            // Splits the file into the joined body, which is all lines but the last, and that last
            // line, which the hash wrapper must match.
            ReadFromFile(out hash, out linhaComHash);

            return _hashWrapper.ValidarHash(hash, linhaComHash);
        }

        public virtual Boolean ValidarSerial(String serial)
        {
            IList<String> listaHash;
            string linhaComHash;
            ReadSerialFromFile(out listaHash, out linhaComHash);

            // The serial's hash string must equal a listed line exactly to count as present.
            var codigo = Hash.CalcularMd5Informacao(serial, true).ToString();
            return listaHash.Contains(codigo);
        }

        private void ReadFromFile(out string hash, out string linhaComHash)
        {
            var conteudo = _fileIoWrapper.ReadTxt(Nome, Encoding.Default);

            linhaComHash = conteudo.LastOrDefault();
            conteudo.Remove(linhaComHash);
            hash = HelperString.LinhasParaTexto(conteudo.ToArray());
        }

        private void ReadSerialFromFile(out IList<String> hash, out string linhaComHash)
        {
            var conteudo = _fileIoWrapper.ReadTxt(Nome, Encoding.Default);

            hash = conteudo.ToArray().ToList();
            linhaComHash = conteudo.LastOrDefault();

            // Keeps the trailing hash line from matching as a serial.
            hash.Remove(linhaComHash);
        }

        public virtual void Salvar(String result)
        {
            _fileIoWrapper.Save(Nome, result);
        }
    }
}
