/*
 * Searches the running executable's folder for an XML file named SatTeste followed by a MarcaSat
 * enum name. The first such file found is deserialized into a SatTeste holding two CNPJs, an IE
 * and a signature. ObterInformacoesDeTeste runs the search first and then reads the file,
 * returning null when no file exists.
 */
using System.Xml.Serialization;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Infrastructure.Crosscutting.DFe.CupomFiscalEletronico.Testes
{
    [System.Serializable]
    [XmlRoot(ElementName = "SatTeste")]
    public class SatTeste
    {
        [XmlElement(ElementName = "cnpjSoftwareHouse")]
        public string CnpjSoftwareHouse { get; set; }

        [XmlElement(ElementName = "cnpjEmitente")]
        public string CnpjEmitente { get; set; }

        [XmlElement(ElementName = "signAc")]
        public string SignAc { get; set; }

        [XmlElement(ElementName = "ieEmitente")]
        public string IeEmitente { get; set; }

        public override string ToString()
        {
            return $"CNPJ SW: {CnpjSoftwareHouse} CNPJ Emitente: {CnpjEmitente} IE Emitente: {IeEmitente} Assinatura: {SignAc}";
        }
    }

    public class SatTesteUtil
    {
        /// <summary>
        /// This field is static, so one path is shared by all callers. It is reset to empty at the
        /// start of each search, so a stale path never survives a failed search.
        /// </summary>
        private static string _nomeArquivoTesteCarregado;

        public static SatTeste ObterInformacoesDeTeste()
        {
            CarregarCaminhoArquivoDeTeste();

            if (string.IsNullOrEmpty(_nomeArquivoTesteCarregado))
            {
                return null;
            }

            return (SatTeste)HelperXml.Ler(_nomeArquivoTesteCarregado, typeof(SatTeste));
        }

        private static void CarregarCaminhoArquivoDeTeste()
        {
            _nomeArquivoTesteCarregado = string.Empty;

            var marcasSat = System.Enum.GetValues(typeof(MarcaSat));

            var pathExecutavel = System.IO.Path.GetDirectoryName(System.Diagnostics.Process.GetCurrentProcess().MainModule.FileName);

            // Enum values are tried in their declared order, so when several brand files exist the
            // first matching brand wins and the rest are ignored.
            foreach (var marcaSat in marcasSat)
            {
                var nomeArquivo = $"SatTeste{marcaSat}.xml";
                var pathComArquivo = $@"{pathExecutavel}\{nomeArquivo}";
                if (System.IO.File.Exists(pathComArquivo))
                {
                    _nomeArquivoTesteCarregado = pathComArquivo;
                    return;
                }
            }
        }
    }
}
