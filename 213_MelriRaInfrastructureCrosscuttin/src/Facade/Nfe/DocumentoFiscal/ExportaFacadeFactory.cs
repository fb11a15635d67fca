/*
 * Fluent builder that stores a UF and two place names, the names after LimparEspacos, and passes
 * them to ExportaBaseFacade when Criar is called. Each setter returns the same instance for
 * chaining.
 */
using MelriRa.Infrastructure.Crosscutting.Facade.Nfe.DocumentoFiscal;
using MelriRa.Infrastructure.Crosscutting.Helper; 

namespace MelriRa.Infrastructure.Crosscutting.DFe.Facade.Nfe.DocumentoFiscal
{
    public class ExportaFacadeFactory
    {
        private string _ufSaidaPais;
        private string _localExportacao;
        private string _localDespacho;

        public ExportaFacadeFactory SetarUfSaidaPais(string uf)
        {
            // Stored as passed; neither this builder nor the facade alters this value.
            _ufSaidaPais = uf;

            return this;
        }

        public ExportaFacadeFactory SetarLocalExportacao(string localExportacao)
        {
            _localExportacao = HelperString.LimparEspacos(localExportacao);

            return this;
        }

        public ExportaFacadeFactory SetarLocalDespacho(string local)
        {
            _localDespacho = HelperString.LimparEspacos(local);

            return this;
        }

        public IExportaFacade Criar() =>
            new ExportaBaseFacade(_ufSaidaPais, _localExportacao, _localDespacho);
    }
}
