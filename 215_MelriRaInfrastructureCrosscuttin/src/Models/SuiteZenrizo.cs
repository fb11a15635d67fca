/*
 * Models a suite release (release name, PAF version and stored hash) together with its installed
 * products, kept unique by Descricao. HashCalculado builds a key string from the products in
 * Descricao order plus Release and VersaoPaf, and passes it to Assinaturas with the key from
 * Criptografia.Hash. Valido compares that result with the stored Hash, so adding or removing
 * products changes the outcome. Static helpers give registry paths and the 32-bit LocalMachine
 * view, and SuiteZenrizoNull reports itself invalid in every case.
 */
using System.Collections.Generic;
using System.Linq;
using MelriRa.Infrastructure.Crosscutting.Criptografia;
using MelriRa.Infrastructure.Crosscutting.NetFramework.Signature;
using Microsoft.Win32;

namespace MelriRa.Infrastructure.Crosscutting.RegistroSistema.Models
{
    public class SuiteZenrizo
    {
        /// <summary>
        /// Leaves Release and Hash null and VersaoPaf zero; SuiteZenrizoNull builds through this
        /// constructor.
        /// </summary>
        internal SuiteZenrizo()
        {
            this.produtos = new List<Produto>();
        }

        private SuiteZenrizo(string release, int versaoPaf, string hash)
        {
            this.Release = release;
            this.VersaoPaf = versaoPaf;
            this.produtos = new List<Produto>();
            this.Hash = hash;
        }

        public string Release { get; }

        public int VersaoPaf { get; }

        public string Hash { get; }

        public string HashCalculado
        {
            get
            {
                // Products come sorted by Descricao, so insertion order does not affect the key:
                // products B and A (dir C:\x, hash h1) give "AC:\xh1" followed by B's fields, then
                // Release "1.0" and VersaoPaf 5 append "1.05".
                var chaveOrigemHash =
                    this.Produtos.Aggregate(string.Empty, (current, produto) =>
                        current + (produto.Descricao + produto.Diretorio + produto.Hash));
                chaveOrigemHash = chaveOrigemHash + this.Release + this.VersaoPaf;
                return Assinaturas.HabilitacaoGerarAssinaturaComChavePrivada(Criptografia.Hash.RetornarChavePrivadaHabilitacaoDecifrada(), chaveOrigemHash);
            }
        }

        public IEnumerable<Produto> Produtos
        {
            get
            {
                if (!this.produtos.Any()) return this.produtos;
                return this.produtos.OrderBy(x => x.Descricao);
            }
        }

        public void AdicionarProduto(Produto produto)
        {
            if (produto == null)
                return;

            // Drops any product with the same Descricao first, so re-adding replaces it instead of
            // duplicating.
            RemoverProduto(produto.Descricao);

            this.produtos.Add(produto);
        }

        public void RemoverProduto(string descricao)
        {
            if (this.produtos.Any(x => x.Descricao == descricao))
            {
                this.produtos.Remove(this.produtos.FirstOrDefault(x => x.Descricao == descricao));
            }
        }

        public bool DiretorioInstalacaoValido(string sistema, string diretorio)
        {
            var produto = Produtos.FirstOrDefault(x => x.Descricao == sistema);
            if (produto == null)
                return false;

            // True only when the product's directory starts with the given path, ignoring case:
            // "C:\Suite\App" with "c:\suite" matches.
            return produto.Diretorio.IndexOf(diretorio, System.StringComparison.OrdinalIgnoreCase) == 0;
        }

        public virtual bool Valido()
        {
            return this.Hash == this.HashCalculado;
        }

        public static SuiteZenrizo Criar(string release, int versaoPaf)
        {
            return Criar(release, versaoPaf, string.Empty);
        }

        public static SuiteZenrizo Criar(string release, int versaoPaf, string hash)
        {
            return new SuiteZenrizo(release, versaoPaf, hash);
        }

        public static string RegistroNoWindows()
        {
            return @"SOFTWARE\SuiteZenrizoG6";
        }

        public static string RegistroTicksNoWindows()
        {
            return @"SOFTWARE\Ticks";
        }

        public static RegistryKey RegistroLocalMachine()
        {
            // Forces the 32-bit registry view, so the suite keys resolve the same way from 32- and
            // 64-bit processes.
            return RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry32);
        }

        private readonly IList<Produto> produtos;
    }

    public class SuiteZenrizoNull : SuiteZenrizo
    {
        public override bool Valido()
        {
            return false;
        }

        public SuiteZenrizoNull()
        {
        }
    }
}
