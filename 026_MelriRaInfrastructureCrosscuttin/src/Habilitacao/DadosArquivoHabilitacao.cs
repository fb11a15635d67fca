using System.Collections.Generic;

namespace MelriRa.Infrastructure.Crosscutting.Habilitacao
{
    /// <summary>
    /// What the licence file (info.dat, XML) holds: the serial, the head office and the branches.
    /// </summary>
    public class DadosArquivoHabilitacao
    {
        public string Serial { get; set; }

        public InformacaoEmpresa Matriz { get; set; }

        public List<FilialXml> Filiais { get; set; } = new List<FilialXml>();
    }
}
