/*
 * Stores a suite record and its products under a local-machine registry key, and adds or removes
 * the system's entry in the Windows uninstall list. GravarRegistro writes a SuiteZenrizo to a
 * "Produtos" subkey (one subkey per product) and a "Hash" subkey, and LerRegistro rebuilds the
 * object from them. The public operations never hold state between calls: each one reads the
 * registry again, changes the object in memory, and then writes it back. Adding a product creates
 * the record first when it is missing. Removing a product deletes the whole tree and rewrites it
 * only if some products remain.
 */
using System;
using System.Linq;
using Microsoft.Win32;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.RegistroSistema.Models;
using System.Runtime.CompilerServices;
using System.Security.AccessControl;
using ResourceStrings;

namespace MelriRa.Infrastructure.Crosscutting.RegistroSistema.Service
{
    public class RegistroWindowsService : IRegistroWindowsService
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void GravarRegistro(SuiteZenrizo suite)
        {
            // CreateSubKey opens the key if it exists, so writing merges into it: product subkeys
            // already stored stay unless RemoverRegistro deleted the tree first, which is why
            // CriarRegistro and RemoverSistemaDoRegistro delete before writing.
            RegistryKey chave = SuiteZenrizo.RegistroLocalMachine().CreateSubKey(SuiteZenrizo.RegistroNoWindows(), RegistryKeyPermissionCheck.ReadWriteSubTree);

            if (chave == null)
            {
                throw new ArgumentNullException(ErrorMessageResources.GetErrorCreatingRecord());
            }

            using (RegistryKey hash_chave = chave.CreateSubKey("Hash"))
            {
                #region produtos

                using (RegistryKey produtos = chave.CreateSubKey("Produtos"))
                {
                    if (suite.Produtos != null && suite.Produtos.Any())
                    {
                        foreach (Produto produto in suite.Produtos)
                        {
                            // Each product subkey is named after its Descricao, so two products
                            // with the same description end up in one subkey, and the last one
                            // written wins.
                            RegistryKey prod = produtos?.CreateSubKey(produto.Descricao);

                            if (prod != null)
                            {
                                prod.SetValue("Descricao", produto.Descricao);
                            }

                            if (prod != null)
                            {
                                prod.SetValue("Diretorio", produto.Diretorio);
                            }

                            if (prod != null)
                            {
                                prod.SetValue("Hash", produto.Hash);
                            }
                        }
                    }

                    if (produtos != null)
                    {
                        // The suite's VersaoPaf and Release live as values on the Produtos key
                        // itself rather than on the suite key, which is where LerRegistro reads
                        // them back.
                        produtos.SetValue("VersaoPaf", suite.VersaoPaf);
                    }

                    if (produtos != null)
                    {
                        produtos.SetValue("Release", suite.Release);
                    }

                    if (hash_chave != null)
                    {
                        // The suite hash is stored explicitly as a string in its own "Hash"
                        // subkey, separate from each product's Hash value.
                        hash_chave.SetValue("Hash", suite.HashCalculado, RegistryValueKind.String);
                    }
                }

                #endregion
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public SuiteZenrizo LerRegistro()
        {
            // The key is opened with write rights even though this method only reads.
            RegistryKey chave = SuiteZenrizo.RegistroLocalMachine().OpenSubKey(SuiteZenrizo.RegistroNoWindows(), RegistryKeyPermissionCheck.ReadWriteSubTree, RegistryRights.FullControl);

            if (chave == null)
            {
                // An absent record is not an error here; callers detect it through the
                // SuiteZenrizoNull type or Valido().
                return new SuiteZenrizoNull();
            }

            using (RegistryKey hash_chave = chave.OpenSubKey("Hash"))
            {
                using (RegistryKey produtos = chave.OpenSubKey("Produtos"))
                {
                    // A suite key that exists without its Produtos subkey is treated as a corrupt
                    // record and throws, instead of returning SuiteZenrizoNull.
                    if (produtos == null)
                    {
                        throw new ArgumentException(ErrorMessageResources.GetInvalidRecord());
                    }

                    // A missing Release value makes the ToString call throw, while a missing Hash
                    // subkey yields a null hash rather than an empty string.
                    SuiteZenrizo suite = SuiteZenrizo.Criar(produtos.GetValue("Release").ToString(),
                        HelperObject.ToInt(produtos.GetValue("VersaoPaf")),
                        hash_chave != null ? HelperObject.ToStringOrEmpty(hash_chave.GetValue("Hash")) : null);

                    // Each subkey under Produtos becomes one product, in the order GetSubKeyNames
                    // returns them; any subkey that cannot be opened is skipped.
                    string[] nomes_produtos = produtos.GetSubKeyNames();

                    for (int i = 0; i < nomes_produtos.Length; i++)
                    {
                        string nomeProduto = nomes_produtos[i];

                        RegistryKey produto_chave = produtos.OpenSubKey(nomeProduto);

                        if (produto_chave == null)
                        {
                            continue;
                        }

                        Produto produto = Produto.Criar(HelperObject.ToStringOrEmpty(produto_chave.GetValue("Descricao")),
                            HelperObject.ToStringOrEmpty(produto_chave.GetValue("Diretorio")), HelperObject.ToStringOrEmpty(produto_chave.GetValue("Hash")));

                        suite.AdicionarProduto(produto);
                    }

                    return suite;
                }
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public Produto RetornarDadosSistema(string sistema)
        {
            SuiteZenrizo suite = this.LerRegistro();

            // This throws when the record is invalid, but returns null when no product's
            // description matches; the == comparison is ordinal and case-sensitive.
            if (!suite.Valido())
            {
                throw new InvalidOperationException(ErrorMessageResources.GetInvalidRecord());
            }

            return suite.Produtos.FirstOrDefault(x => x.Descricao == sistema);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public Produto RetornarDadosSistemaSemValidacao(string sistema)
        {
            SuiteZenrizo suite = this.LerRegistro();

            // LerRegistro returns SuiteZenrizoNull rather than null when the key is missing, so
            // the lookup then runs against that object's products.
            if (suite == null)
            {
                return null;
            }

            return suite.Produtos.FirstOrDefault(x => x.Descricao == sistema);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool VerificarVersaoDoPaf(int versao)
        {
            SuiteZenrizo suite = this.LerRegistro();

            if (!suite.Valido())
            {
                throw new InvalidOperationException(ErrorMessageResources.GetInvalidRecord());
            }

            // The stored version must equal the argument exactly, with no range or ordering check.
            return suite.VersaoPaf == versao;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void RemoverRegistro()
        {
            // DeleteSubKeyTree throws when the key is absent; swallowing that makes removal a
            // no-op on a missing record, though any other failure is swallowed too.
            try
            {
                SuiteZenrizo.RegistroLocalMachine().DeleteSubKeyTree(SuiteZenrizo.RegistroNoWindows());
            }

            catch (Exception)
            {
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void CriarRegistro(string release, int versaoPaf)
        {
            // Deleting first ensures the new suite starts with no leftover product subkeys from an
            // earlier record.
            this.RemoverRegistro();

            SuiteZenrizo suite = SuiteZenrizo.Criar(release, versaoPaf);
            this.GravarRegistro(suite);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void AdicionarSistemaNoRegistro(string descricaoSistema, string diretorio, string hash, string release, int versaoPaf)
        {
            SuiteZenrizo suite = this.LerRegistro();

            // A missing suite key reads back as SuiteZenrizoNull rather than null, so the type is
            // checked instead of a null test.
            if (HelperObject.Is<SuiteZenrizoNull>(suite))
            {
                this.CriarRegistro(release, versaoPaf);
                // The suite is read back after creation so that the product is added to the object
                // as it was actually stored.
                suite = this.LerRegistro();
            }

            // GravarRegistro rewrites all the suite's products; the subkeys of those already
            // present are overwritten in place.
            suite.AdicionarProduto(Produto.Criar(descricaoSistema, diretorio, hash));
            this.GravarRegistro(suite);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void RemoverSistemaDoRegistro(string descricaoSistema)
        {
            try
            {
                SuiteZenrizo suite = this.LerRegistro();

                if (!suite.Valido())
                {
                    throw new Exception("Registro não encontrado");
                }

                // The order matters: the product is removed in memory, then the whole tree is
                // deleted, and the remaining products are written fresh, so the removed product's
                // subkey does not survive the CreateSubKey merge.
                suite.RemoverProduto(descricaoSistema);

                this.RemoverRegistro();

                // When no products remain the record stays deleted, so the next
                // AdicionarSistemaNoRegistro call recreates it through CriarRegistro.
                if (suite.Produtos.Any())
                {
                    this.GravarRegistro(suite);
                }
            }
            catch (Exception ex)
            {
                // Every failure, including the not-found exception thrown above, comes out as this
                // wrapper with the cause kept as the inner exception.
                throw new Exception("Registro inválido", ex);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void AdicionarNoPainelDeControle(string sistema, string caminhoExecutavelRemocao, string icone, string release, int tamanhoInstalado)
        {
            // This opens or creates the uninstall root path; the system's entry is a subkey of it
            // named painelDeControle.System.
            RegistryKey chave = SuiteZenrizo.RegistroLocalMachine().CreateSubKey(PainelDeControleWindows.RegistroNoWindows, RegistryKeyPermissionCheck.ReadWriteSubTree);

            if (chave == null)
            {
                throw new ArgumentNullException(ErrorMessageResources.GetErrorCreatingRecord());
            }

            PainelDeControleWindows painelDeControle = PainelDeControleWindows.Criar(sistema, caminhoExecutavelRemocao, icone, release, tamanhoInstalado);

            using (RegistryKey windows = chave.CreateSubKey(painelDeControle.System))
            {
                if (windows != null)
                {
                    // These are the values the Windows installed-programs list reads to show the
                    // entry and to run its uninstall command.
                    windows.SetValue("DisplayName", painelDeControle.DisplayName, RegistryValueKind.String);
                }

                if (windows != null)
                {
                    windows.SetValue("UninstallString", painelDeControle.UninstallString, RegistryValueKind.String);
                }

                if (windows != null)
                {
                    windows.SetValue("DisplayVersion", painelDeControle.DisplayVersion, RegistryValueKind.String);
                }

                if (windows != null)
                {
                    // NoRepair and NoModify are written as DWord so that Windows reads them as
                    // numeric flags.
                    windows.SetValue("NoRepair", painelDeControle.NoRepair, RegistryValueKind.DWord);
                }

                if (windows != null)
                {
                    windows.SetValue("NoModify", painelDeControle.NoModify, RegistryValueKind.DWord);
                }

                if (windows != null)
                {
                    windows.SetValue("URLInfoAbout", painelDeControle.URLInfoAbout);
                }

                if (windows != null)
                {
                    windows.SetValue("DisplayIcon", painelDeControle.DisplayIcon);
                }

                if (windows != null)
                {
                    windows.SetValue("Publisher", painelDeControle.Publisher);
                }

                if (windows != null)
                {
                    // EstimatedSize is also written as a DWord, taking whatever value
                    // PainelDeControleWindows.Criar derived from tamanhoInstalado.
                    windows.SetValue("EstimatedSize", painelDeControle.EstimatedSize, RegistryValueKind.DWord);
                }
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void RemoverDoPainelDeControle(string sistema)
        {
            if (string.IsNullOrEmpty(sistema))
            {
                throw new ArgumentNullException(nameof(sistema));
            }

            // The name is appended with no separator, so this relies on RegistroNoWindows already
            // ending in one.
            string caminho_sistema = PainelDeControleWindows.RegistroNoWindows + sistema;

            // Unlike RemoverRegistro, this call is not wrapped in a try, so removing an entry that
            // does not exist throws to the caller.
            SuiteZenrizo.RegistroLocalMachine().DeleteSubKeyTree(caminho_sistema);
        }
    }
}
