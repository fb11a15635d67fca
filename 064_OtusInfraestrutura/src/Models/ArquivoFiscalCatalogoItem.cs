/*
 * Pairs a catalog key and description with an asynchronous generator that takes a start and an end
 * DateTime and yields a fiscal file result.
 */
using System;
using System.Threading.Tasks;

namespace Otus.Infraestrutura.Models
{
    public class ArquivoFiscalCatalogoItem
    {
        public ArquivoFiscalCatalogoItem(string chave, string descricao,
            Func<DateTime, DateTime, Task<ResultadoGeracaoArquivoFiscal>> gerar)
        {
            Chave = chave;
            Descricao = descricao;
            Gerar = gerar;
        }

        public string Chave { get; }
        public string Descricao { get; }
        public Func<DateTime, DateTime, Task<ResultadoGeracaoArquivoFiscal>> Gerar { get; }
    }
}
