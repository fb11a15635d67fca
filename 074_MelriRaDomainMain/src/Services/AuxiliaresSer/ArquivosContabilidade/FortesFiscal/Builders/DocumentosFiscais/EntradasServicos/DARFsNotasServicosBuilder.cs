/*
 * Hands out one shared builder, created on first use, whose Build returns a Des made by Des.Criar.
 */
using MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.FortesFiscal.Classes.EntradasServicos;

namespace MelriRa.Domain.Main.Services.AuxiliaresSer.ArquivosContabilidade.FortesFiscal.Builders.DocumentosFiscais.EntradasServicos
{
    public class DARFsNotasServicosBuilder
    {
        private static DARFsNotasServicosBuilder _instance;

        private DARFsNotasServicosBuilder() { }

        public static DARFsNotasServicosBuilder GetInstance()
        {
            // The first call stores the new builder in _instance, and later calls reuse it.
            return _instance ?? (_instance = new DARFsNotasServicosBuilder());
        }

        public virtual Des Build()
        {
            return Des.Criar();
        }
    }
}
