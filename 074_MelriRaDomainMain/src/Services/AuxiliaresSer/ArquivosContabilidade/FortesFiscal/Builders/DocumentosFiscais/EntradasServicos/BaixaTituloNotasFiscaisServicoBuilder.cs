/*
 * Hands out one shared builder, created on first use, whose Build takes no inputs and returns a
 * Bes made by Bes.Criar.
 */
using MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.FortesFiscal.Classes.EntradasServicos;

namespace MelriRa.Domain.Main.Services.AuxiliaresSer.ArquivosContabilidade.FortesFiscal.Builders.DocumentosFiscais.EntradasServicos
{
    public class BaixaTituloNotasFiscaisServicoBuilder
    {
        private static BaixaTituloNotasFiscaisServicoBuilder _instance;

        private BaixaTituloNotasFiscaisServicoBuilder() { }

        public static BaixaTituloNotasFiscaisServicoBuilder GetInstance()
        {
            // Creates the instance on the first call only; every later call returns that same
            // object.
            return _instance ?? (_instance = new BaixaTituloNotasFiscaisServicoBuilder());
        }

        public virtual Bes Build()
        {
            return Bes.Criar();
        }
    }
}
