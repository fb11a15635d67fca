/*
 * Adds the two fixed registers of block 1, 1001 and then 1990, to the shared EFD-Contribuições
 * file. No fields are set on them here. Init returns a new instance, and CriarBloco1 returns that
 * same instance so the calls can be chained.
 */
using MelriRa.Application.Main.Helpers;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.EfdContribuicao.Classes;
using MelriRa.Infrastructure.Crosscutting.EfdContribuicao.Models.Db;
using MelriRa.Infrastructure.Crosscutting.NetFramework.File;
using MelriRa.Infrastructure.Crosscutting.NetFramework.Log;

namespace MelriRa.Domain.Main.Services.AuxiliaresSer.ArquivosEfdContribuicao
{
    public class ArquivoEfdContribuicaoBloco1
    {
        public static  ArquivoEfdContribuicaoBloco1 Init()
        {
            return new ArquivoEfdContribuicaoBloco1();
        }
        /// <summary>
        /// CriarBloco1 is virtual, so a subclass can change which registers block 1 receives. The
        /// base version creates 1001 before 1990.
        /// </summary>
        public virtual ArquivoEfdContribuicaoBloco1 CriarBloco1(ArquivoFactory<EfdContribuicaoFactory<EfdContribuicaoArquivoDefault>> efdContribuicao)
        {
            CriarRegistro1001(efdContribuicao);
            CriarRegistro1990(efdContribuicao);
            return this;
        }

        private void CriarRegistro1001(ArquivoFactory<EfdContribuicaoFactory<EfdContribuicaoArquivoDefault>> efdContribuicao)
        {
            efdContribuicao.Arquivo.Versao.Bloco1.CriarRegistro1001();
        }

        private void CriarRegistro1990(ArquivoFactory<EfdContribuicaoFactory<EfdContribuicaoArquivoDefault>> efdContribuicao)
        {
            efdContribuicao.Arquivo.Versao.Bloco1.CriarRegistro1990();
        }
    }
}
