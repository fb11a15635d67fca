/*
 * Builds paths and file lists for staging installation packages. ProcessarArquivosDaInstalacao
 * walks a folder tree, clears the read-only attribute on each file it meets and returns trimmed
 * paths. The DiretorioTemporario* properties map each component path from ConfiguracaoService.Xml
 * to a same-named folder under a Temp directory beside the running application. The static members
 * rely on the static _arquivoService, so a Base must be constructed before they are used, and
 * ConfiguracaoService must be assigned before any per-component property is read.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using LordeTia.Infraestrutura.Interfaces;

namespace LordeTia.Infraestrutura.Services.GeradorInstalacao
{
    public class Base
    {
        /// <summary>
        /// Static but assigned by the instance constructor, so all Base instances share it and the
        /// most recently constructed instance's service is the one every caller uses.
        /// </summary>
        private static IArquivoService _arquivoService;
        /// <summary>
        /// Read by each per-component temporary-folder property through its Xml member; the
        /// constructor does not set it, so it stays null until the caller assigns it.
        /// </summary>
        public IConfiguracaoService ConfiguracaoService;
        public string DiretorioDestino;

        public Base(IArquivoService arquivoService)
        {
            _arquivoService = arquivoService;
        }

        /// <summary>
        /// Recursive: the current folder's files are listed first, then each subfolder's list is
        /// appended in the order Directory.GetDirectories returns them.
        /// </summary>
        public static List<string> ProcessarArquivosDaInstalacao(string diretorio)
        {
            string diretorioParametro = diretorio;
            // The separator is added only for building file paths; the trim below uses the length
            // of the argument as received. For example, with "C:\inst" (7 chars) the file
            // "C:\inst\a.txt" becomes "\a.txt", while with "C:\inst\" (8 chars) it becomes
            // "a.txt".
            diretorio = diretorio.EndsWith("\\") ? diretorio : diretorio + "\\";

            List<string> arquivos = new List<string>();

            foreach (var file in Directory.GetFiles(diretorio).Select(fls => new FileInfo(fls)))
            {
                FileAttributes fa = File.GetAttributes(file.FullName);
                // The cleared attribute is written back to the file on disk, so later steps can
                // overwrite or delete it.
                fa = _arquivoService.RemoveAtributo(fa, FileAttributes.ReadOnly);
                File.SetAttributes(file.FullName, fa);

                var pathTemp = Path.Combine(diretorio, file.Name);

                var tamanhoDiretorio = diretorioParametro.Length;
                // A subfolder's recursive call receives that subfolder's full path, so its entries
                // are trimmed by that length: "C:\inst\sub\b.txt" cut at 11 chars yields "\b.txt",
                // without the "sub" prefix.
                pathTemp = pathTemp.Substring(tamanhoDiretorio, pathTemp.Length - tamanhoDiretorio);

                arquivos.Add(pathTemp);
            }

            foreach (var diretorioAux in Directory.GetDirectories(diretorio))
            {
                arquivos.AddRange(ProcessarArquivosDaInstalacao(diretorioAux));
            }

            return arquivos;
        }

        #region Diretorios temporarios

        public string DiretorioTemporarioServidor
        {
            get
            {
                // Path.GetFileName returns null only for a null input, so a missing config value
                // gives an empty string. A value ending in a separator yields "" instead, and the
                // combine then returns the Temp folder itself. Every property in this region
                // follows the same pattern.
                var pasta = Path.GetFileName(ConfiguracaoService.Xml.Servidor);
                if (pasta == null) return string.Empty;
                return Path.Combine(DiretorioTemporario, pasta);                
            }
        }
        public string DiretorioTemporarioSistema
        {
            get
            {
                var pasta = Path.GetFileName(ConfiguracaoService.Xml.Sistema);
                if (pasta == null) return string.Empty;
                return Path.Combine(DiretorioTemporario, pasta);
            }
        }
        public string DiretorioTemporarioTerminalConsulta
        {
            get
            {
                var pasta = Path.GetFileName(ConfiguracaoService.Xml.TerminalConsulta);
                if (pasta == null) return string.Empty;
                return Path.Combine(DiretorioTemporario, pasta);
            }
        }
        public string DiretorioTemporarioMicroTerminal
        {
            get
            {
                var pasta = Path.GetFileName(ConfiguracaoService.Xml.MicroTerminal);
                if (pasta == null) return string.Empty;
                return Path.Combine(DiretorioTemporario, pasta);
            }
        }
        public string DiretorioTemporarioSat
        {
            get
            {
                var pasta = Path.GetFileName(ConfiguracaoService.Xml.Sat);
                if (pasta == null) return string.Empty;
                return Path.Combine(DiretorioTemporario, pasta);
            }
        }
        public string DiretorioTemporarioPostoService
        {
            get
            {
                var pasta = Path.GetFileName(ConfiguracaoService.Xml.PostoService);
                if (pasta == null) return string.Empty;
                return Path.Combine(DiretorioTemporario, pasta);
            }
        }
        public string DiretorioTemporarioEcf
        {
            get
            {
                var pasta = Path.GetFileName(ConfiguracaoService.Xml.Ecf);
                if (pasta == null) return string.Empty;
                return Path.Combine(DiretorioTemporario, pasta);
            }
        }
        public string DiretorioTemporarioDesinstalador
        {
            get
            {
                var pasta = Path.GetFileName(ConfiguracaoService.Xml.Desinstalador);
                if (pasta == null) return string.Empty;
                return Path.Combine(DiretorioTemporario, pasta);
            }
        }
        public string DiretorioTemporarioSincronizador
        {
            get
            {
                var pasta = Path.GetFileName(ConfiguracaoService.Xml.Sincronizador);
                if (pasta == null) return string.Empty;
                return Path.Combine(DiretorioTemporario, pasta);
            }
        }
        public string DiretorioTemporarioCardapio
        {
            get
            {
                var pasta = Path.GetFileName(ConfiguracaoService.Xml.Cardapio);
                if (pasta == null) return string.Empty;
                return Path.Combine(DiretorioTemporario, pasta);
            }
        }
        public string DiretorioTemporarioMongoDB
        {
            get
            {
                var pasta = Path.GetFileName(ConfiguracaoService.Xml.MongoDB);
                if (pasta == null) return string.Empty;
                return Path.Combine(DiretorioTemporario, pasta);
            }
        }
        public string DiretorioTemporarioDevExpress
        {
            get
            {
                var pasta = Path.GetFileName(ConfiguracaoService.Xml.DevExpress);
                if (pasta == null) return string.Empty;
                return Path.Combine(DiretorioTemporario, pasta);
            }
        }
        public string DiretorioTemporarioTuesPechkin
        {
            get
            {
                var pasta = Path.GetFileName(ConfiguracaoService.Xml.TuesPechkin);
                if (pasta == null) return string.Empty;
                return Path.Combine(DiretorioTemporario, pasta);
            }
        }
        public string DiretorioTemporarioNFSe
        {
            get
            {
                var pasta = Path.GetFileName(ConfiguracaoService.Xml.NFSe);
                if (pasta == null) return string.Empty;
                return Path.Combine(DiretorioTemporario, pasta);
            }
        }
        public string DiretorioTemporarioMasterRemote
        {
            get
            {
                string pasta = Path.GetFileName(this.ConfiguracaoService.Xml.MasterRemote);
                if (pasta == null) return string.Empty;
                return Path.Combine(DiretorioTemporario, pasta);
            }
        }



        /// <summary>
        /// Recomputed on every read and passed to CriarDiretorio each time, so each property that
        /// uses it also makes sure the folder exists.
        /// </summary>
        private static string DiretorioTemporario
        {
            get
            {
                var diretorio = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Temp");
                _arquivoService.CriarDiretorio(diretorio);
                return diretorio;
            }
        }

        #endregion
    }
}
