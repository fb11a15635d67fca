/*
 * Base class for files that ArquivoDefault writes and that are then signed. Salvar first lets the
 * base class save the file, then computes a signature from ChavePrivada over the file at
 * CaminhoDoArquivo combined with Nome and adds it to that same file. ChavePrivada must therefore
 * be set before Salvar is called.
 */
using System;
using System.IO;
using MelriRa.Infrastructure.Crosscutting.NetFramework.Signature;
using System.Runtime.CompilerServices;

namespace MelriRa.Infrastructure.Crosscutting.NetFramework.File
{
    public abstract class PafEcfDefault : ArquivoDefault
    {
        private string _ChavePrivada;

        #region Propriedades

        public override int Buffer
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return 1000000;
            }
        }

        public string ChavePrivada
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _ChavePrivada; }

            [MethodImpl(MethodImplOptions.NoInlining)]
            set { _ChavePrivada = value; }
        }
        #endregion

        #region Metodos

        [MethodImpl(MethodImplOptions.NoInlining)]
        public string ObterCaminhoCompleto()
        {
            return Path.Combine(CaminhoDoArquivo, Nome);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void Salvar()
        {
            base.Salvar();
            // Signing must come after base.Salvar, because the signature is calculated from the
            // file already on disk.
            this.AssinarPafEcf();
        }

        private void AssinarPafEcf()
        {
            // A null or blank key throws only after the base class has written the file, so that
            // file is left unsigned.
            if (string.IsNullOrWhiteSpace(this.ChavePrivada))
                throw new NullReferenceException("Chave privada não definida");

            Assinaturas.AdicionarAssinaturaPafEcfArquivo(Assinaturas.CalcularAssinaturaPafecfArquivo(this.ChavePrivada, Path.Combine(this.CaminhoDoArquivo, this.Nome)), Path.Combine(this.CaminhoDoArquivo, this.Nome));
        }

        #endregion
    }
}
