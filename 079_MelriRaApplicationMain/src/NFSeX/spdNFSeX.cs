// The NFS-e component (an outside COM component, not in this repository) as
// NotaFiscalServicoEletronicaV2AppService drives it: created from its CLSID and reached through
// IDispatch, each member bound by its name, with the members the service calls. Where the
// component is not installed, creating it fails and the service reports "Componente da NFS-e não
// instalado!".
namespace NFSeX
{
    using System.Runtime.InteropServices;

    [
    ComImport(),
    Guid("00020400-0000-0000-C000-000000000046"),
    InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface spdNFSeX
    {
        Ambiente Ambiente { get; set; }

        string Arquivos { get; set; }

        int TimeOut { get; set; }

        string Cidade { get; set; }

        bool ConexaoSegura { get; set; }

        string HttpLibs { get; set; }

        string NomeCertificado { get; set; }

        string LogoTipoEmitente { get; set; }

        string CNPJ { get; set; }

        string InscricaoMunicipal { get; set; }

        string DiretorioLog { get; set; }

        string DiretorioLogErro { get; set; }

        string ParametrosExtras { get; set; }

        IspdListRet RetornoWS { get; }

        string UltimoLogEnvio { get; }

        string UltimoLogResposta { get; }

        void ConfigurarSoftwareHouse(string cnpjSoftwareHouse, string tokenSoftwareHouse);

        void AtualizarArquivos();

        void Enviar(string arquivo);

        void Consultar(string numero, string numeroRps, string serieRps, string tipoRps, string protocolo);

        void CancelarNota(string chaveCancelamento);

        void ExportarImpressaoParaPDF(string xml, string rps, string tx2, string arquivoPdf);
    }
}
