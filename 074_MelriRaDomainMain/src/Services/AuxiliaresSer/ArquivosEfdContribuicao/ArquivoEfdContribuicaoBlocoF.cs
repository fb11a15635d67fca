/*
 * Creates block F of the file held by the factory by asking the BlocoF object under Arquivo.Versao
 * for record F001 and then record F990, with no records in between. The class keeps no state.
 */
using MelriRa.Infrastructure.Crosscutting.EfdContribuicao.Classes;

namespace MelriRa.Domain.Main.Services.AuxiliaresSer.ArquivosEfdContribuicao
{
    public class ArquivoEfdContribuicaoBlocoF
    {
        #region Init
        /// <summary>
        /// Gives a new instance so callers can chain Init().CriarBlocoF(...).
        /// </summary>
        public static ArquivoEfdContribuicaoBlocoF Init()
        {
            return new ArquivoEfdContribuicaoBlocoF();
        }
        #endregion

        #region Functions
        /// <summary>
        /// Returns this for chaining; a null factory, Arquivo, Versao or BlocoF throws
        /// NullReferenceException on the first call.
        /// </summary>
        public virtual ArquivoEfdContribuicaoBlocoF CriarBlocoF(Infrastructure.Crosscutting.NetFramework.File.ArquivoFactory<EfdContribuicaoFactory<EfdContribuicaoArquivoDefault>> efdContribuicao)
        {
            CriarRegistrosF001(efdContribuicao);
            CriarRegistroF990(efdContribuicao);
            return this;
        }

        private void CriarRegistrosF001(Infrastructure.Crosscutting.NetFramework.File.ArquivoFactory<EfdContribuicaoFactory<EfdContribuicaoArquivoDefault>> efdContribuicao)
        {
            efdContribuicao.Arquivo.Versao.BlocoF.CriarRegistroF001();
        }

        private void CriarRegistroF990(Infrastructure.Crosscutting.NetFramework.File.ArquivoFactory<EfdContribuicaoFactory<EfdContribuicaoArquivoDefault>> efdContribuicao)
        {
            efdContribuicao.Arquivo.Versao.BlocoF.CriarRegistroF990();
        }
        #endregion
    }
}
