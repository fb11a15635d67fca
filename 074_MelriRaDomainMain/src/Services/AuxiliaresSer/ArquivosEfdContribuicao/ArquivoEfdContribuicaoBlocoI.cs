using MelriRa.Infrastructure.Crosscutting.EfdContribuicao.Classes;
using MelriRa.Infrastructure.Crosscutting.NetFramework.File;

namespace MelriRa.Domain.Main.Services.AuxiliaresSer.ArquivosEfdContribuicao
{
    public class ArquivoEfdContribuicaoBlocoI
    {
        #region Init
        /// <summary>
        /// Gives a new instance so callers can chain Init().CriarBlocoI(...).
        /// </summary>
        public static ArquivoEfdContribuicaoBlocoI Init()
        {
            return new ArquivoEfdContribuicaoBlocoI();
        }
        #endregion

        #region Functions
        public virtual ArquivoEfdContribuicaoBlocoI CriarBlocoI(ArquivoFactory<EfdContribuicaoFactory<EfdContribuicaoArquivoDefault>> efdContribuicao)
        {
            //I001-ABERTURA DO BLOCO I
            CriarRegistrosI001(efdContribuicao);

            //I990-ENCERRAMENTO DO BLOCO I
            CriarRegistroI990(efdContribuicao);


            // Returns this for chaining; the opening record is requested first so the closing
            // record follows it.
            return this;
        }

        private void CriarRegistrosI001(ArquivoFactory<EfdContribuicaoFactory<EfdContribuicaoArquivoDefault>> efdContribuicao)
        {
            efdContribuicao.Arquivo.Versao.BlocoI.CriarRegistroI001();
        }

        private void CriarRegistroI990(ArquivoFactory<EfdContribuicaoFactory<EfdContribuicaoArquivoDefault>> efdContribuicao)
        {
            efdContribuicao.Arquivo.Versao.BlocoI.CriarRegistroI990();
        }
        #endregion
    }
}
