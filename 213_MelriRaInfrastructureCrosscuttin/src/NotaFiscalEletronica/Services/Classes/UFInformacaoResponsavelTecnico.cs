/*
 * Keeps three lists of UF abbreviations, one each for NFe, MDFe and CTe, and saves them as an XML
 * file in the folder of the running executable. Obter loads that file. It builds the file from
 * defaults when the file is absent or when its UFs list has more than 22 entries. The three Deve
 * methods then answer by a case-insensitive lookup in the matching list.
 */
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.UFs;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;

namespace MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Services.Classes
{
    public class UFInformacaoResponsavelTecnico
    {
        /// <summary>
        /// Resolved on each access from the main module of the current process, so the file sits
        /// beside the executable, not in the working directory.
        /// </summary>
        private static string _caminhoArquivo
        {
            get
            {
                return System.IO.Path.GetDirectoryName(System.Diagnostics.Process.GetCurrentProcess().MainModule.FileName);
            }
        }

        public List<string> UFs { get; set; } = new List<string>();
        public List<string> UFsMdfe { get; set; } = new List<string>();
        public List<string> UFsCte { get; set; } = new List<string>();

        /// <summary>
        /// All three defaults come from the same filter over UFValueObjectRepository.Dados. The
        /// filter keeps entries whose CodigoIbge is 13, 50, 26, 41, 42, 17, 31 or 32 and takes
        /// their Sigla. Changing the default set therefore means editing all three filters.
        /// </summary>
        public UFInformacaoResponsavelTecnico()
        {
            UFs = new UFValueObjectRepository().Dados.Where(x=>x.CodigoIbge==13
            ||x.CodigoIbge==50||x.CodigoIbge==26||x.CodigoIbge==41||x.CodigoIbge==42
            ||x.CodigoIbge==17||x.CodigoIbge==31||x.CodigoIbge==32).Select(x => x.Sigla).ToListEmptyWhenNull<string>();
            UFsMdfe = new UFValueObjectRepository().Dados.Where(x => x.CodigoIbge == 13
            || x.CodigoIbge == 50 || x.CodigoIbge == 26 || x.CodigoIbge == 41 || x.CodigoIbge == 42
            || x.CodigoIbge == 17 || x.CodigoIbge == 31 || x.CodigoIbge == 32).Select(x => x.Sigla).ToListEmptyWhenNull<string>();
            UFsCte = new UFValueObjectRepository().Dados.Where(x => x.CodigoIbge == 13
            || x.CodigoIbge == 50 || x.CodigoIbge == 26 || x.CodigoIbge == 41 || x.CodigoIbge == 42
            || x.CodigoIbge == 17 || x.CodigoIbge == 31 || x.CodigoIbge == 32).Select(x => x.Sigla).ToListEmptyWhenNull<string>();
        }

        public static string Arquivo
        {
            get { return "UFInformacaoResponsavelTecnico.xml"; }
        }

        public static UFInformacaoResponsavelTecnico Obter()
        {
            var caminhoArquivoElementoSoap = System.IO.Path.Combine(_caminhoArquivo, Arquivo);
            if (!System.IO.File.Exists(caminhoArquivoElementoSoap))
            {
                return GerarArquivo(caminhoArquivoElementoSoap);
            }

            var ufInformacaoResponsavelTecnico = HelperXml.Ler(caminhoArquivoElementoSoap, typeof(UFInformacaoResponsavelTecnico)) as UFInformacaoResponsavelTecnico;
            // An existing file whose UFs list holds more than 22 entries is deleted and rebuilt
            // from the constructor defaults. Any other saved content is returned as read.
            if (ufInformacaoResponsavelTecnico.UFs.Count > 22)
            {
                HelperXml.RemoverArquivo(caminhoArquivoElementoSoap);
                return GerarArquivo(caminhoArquivoElementoSoap);
            }

            return ufInformacaoResponsavelTecnico;
        }

        /// <summary>
        /// Writes a fresh default instance to the path and returns that same object, so the caller
        /// gets the lists that were just saved.
        /// </summary>
        private static UFInformacaoResponsavelTecnico GerarArquivo(string caminho)
        {
            var ufInformacaoResponsavelTecnico = new UFInformacaoResponsavelTecnico();
            HelperXml.GerarArquivo<UFInformacaoResponsavelTecnico>(ufInformacaoResponsavelTecnico, caminho);
            return ufInformacaoResponsavelTecnico;
        }

        /// <summary>
        /// Lowercases both sides, so "pr" matches "PR". uf must not be null, because ToLower is
        /// called on it.
        /// </summary>
        public bool DeveGerarInformacoesResponsavelTecnicoDFe(string uf)
        {
            return this.UFs.Any(x => x.ToLower().Equals(uf.ToLower()));
        }

        public bool DeveGerarInformacoesResponsavelTecnicoMDFe(string uf)
        {
            return this.UFsMdfe.Any(x => x.ToLower().Equals(uf.ToLower()));
        }

        public bool DeveGerarInformacoesResponsavelTecnicoCTe(string uf)
        {
            return this.UFsCte.Any(x => x.ToLower().Equals(uf.ToLower()));
        }
    }
}
