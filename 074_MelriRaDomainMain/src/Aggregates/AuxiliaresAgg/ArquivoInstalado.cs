/*
 * Represents an installed file by its name and exposes its MD5 hash, which is recomputed through
 * the injected hash wrapper on every read of Hash.
 */
using MelriRa.Infrastructure.Crosscutting.Wrapper;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg
{
    public class ArquivoInstalado
    {
        private readonly IHashWrapper _hashWrapper;
        private readonly string _nome;

        public virtual string Nome
        {
            get { return this._nome; }
        }

        public virtual string Hash
        {
            // BitConverter.ToString gives uppercase pairs such as "4A-0F", and removing the dashes
            // leaves "4A0F".
            get { return System.BitConverter.ToString(this._hashWrapper.CalcularHashMd5DeArquivo(this.Nome)).Replace("-", ""); }
        }

        public ArquivoInstalado(IHashWrapper hashWrapper, string nome)
        {
            this._hashWrapper = hashWrapper;
            this._nome = nome;
        }

        public ArquivoInstalado()
        {
        }
    }
}
