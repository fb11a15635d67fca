/*
 * Writes block P of an EFD-Contribuições file onto a shared file factory. It asks the factory's
 * current version for its block P object, then creates record P001 and after it record P990. This
 * class adds no other records to the block.
 */
using MelriRa.Infrastructure.Crosscutting.EfdContribuicao.Classes;
using MelriRa.Infrastructure.Crosscutting.NetFramework.File;

namespace MelriRa.Domain.Main.Services.AuxiliaresSer.ArquivosEfdContribuicao
{
    public class ArquivoEfdContribuicaoBlocoP
    {
        public static ArquivoEfdContribuicaoBlocoP Init()
        {
            return new ArquivoEfdContribuicaoBlocoP();
        }

        /// <summary>
        /// The caller owns the factory and passes it in, so the records land in the same file as
        /// the other blocks. The method returns this instance so calls can be chained.
        /// </summary>
        public virtual ArquivoEfdContribuicaoBlocoP CriarBlocoP(ArquivoFactory<EfdContribuicaoFactory<EfdContribuicaoArquivoDefault>> efdContribuicao)
        {
            RegistroP001(efdContribuicao);

            RegistroP990(efdContribuicao);

            return this;
        }

        private void RegistroP001(ArquivoFactory<EfdContribuicaoFactory<EfdContribuicaoArquivoDefault>> efdContribuicao)
        {
            efdContribuicao.Arquivo.Versao.BlocoP.CriarRegistroP001();
        }

        private void RegistroP990(ArquivoFactory<EfdContribuicaoFactory<EfdContribuicaoArquivoDefault>> efdContribuicao)
        {
            efdContribuicao.Arquivo.Versao.BlocoP.CriarRegistroP990();
        }
    }
}
