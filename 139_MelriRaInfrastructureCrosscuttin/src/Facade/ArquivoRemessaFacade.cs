using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using MelriRa.Infrastructure.Crosscutting.Boleto.Arquivo;
using MelriRa.Infrastructure.Crosscutting.Enum;

namespace MelriRa.Infrastructure.Crosscutting.Boleto.Facade
{
    /// <summary>
    /// Writes the remittance file of a list of slips of one account into a folder and gives its
    /// path. The name is CB, the day and month and the day's sequence, with the .REM extension.
    /// Only the CNAB 240 layout is written.
    /// </summary>
    public class ArquivoRemessaFacade
    {
        public string GerarArquivoRemessa(IEnumerable<IBoletoFacade> boletos, string diretorioArquivo, TipoArquivo tipoArquivo, int sequenciaRemessaDiaria, int numeroArquivoRemessa)
        {
            if (tipoArquivo != TipoArquivo.CNAB240)
                throw new Exception("Leiaute de arquivo de remessa não implementado: " + tipoArquivo);

            var lista = boletos.Select(x => x.Boleto).ToList();
            if (lista.Count == 0)
                throw new Exception("Nenhum boleto para gerar o arquivo de remessa.");

            var agora = DateTime.Now;
            Directory.CreateDirectory(diretorioArquivo);
            var caminho = Path.Combine(diretorioArquivo, $"CB{agora:ddMM}{sequenciaRemessaDiaria:00}.REM");
            using (var arquivo = System.IO.File.Create(caminho))
            {
                new ArquivoRemessaCNAB240().GerarArquivoRemessa(lista[0].Banco, lista, arquivo, numeroArquivoRemessa, agora);
            }

            return caminho;
        }
    }
}
