/*
 * Builds a catalogue of three fiscal file generators. Each item pairs a key and a display label
 * with a delegate that takes a start and end date and asynchronously returns a file name together
 * with the file's lines. Each generator first fetches a parameter DTO through _service.Canal,
 * overwrites its period on that same object, and then passes it back through Canal to request the
 * lines, so the fetch must come before the line request. File names join a prefix, the logged-in
 * company's name and both dates formatted ddMMyyyy, and every name then goes through
 * SanitizarNomeArquivo.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;
using MelriRa.Application.Main.Dto.Auxiliares.ArquivosFiscais;
using MelriRa.Distributed.Wcf.Main.Contracts.AuxiliaresModulo;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using Otus.Infraestrutura.Interfaces;
using Otus.Infraestrutura.Models;

namespace Otus.Infraestrutura.Services
{
    public class ArquivoFiscalCatalogoService : IArquivoFiscalCatalogoService
    {
        private readonly IWService _service;

        public ArquivoFiscalCatalogoService(IWService service)
        {
            _service = service;
        }

        public IEnumerable<ArquivoFiscalCatalogoItem> ObterItens()
        {
            // A new array is built on every call. The delegates are bound to this instance, so
            // each generator uses the _service passed to the constructor.
            return new[]
            {
                new ArquivoFiscalCatalogoItem("EfdContribuicao", "EFD Contribuições", GerarEfdContribuicao),
                new ArquivoFiscalCatalogoItem("SpedFiscal", "SPED Fiscal", GerarSpedFiscal),
                new ArquivoFiscalCatalogoItem("Sintegra", "Sintegra", GerarSintegra),
            };
        }

        private async Task<ResultadoGeracaoArquivoFiscal> GerarEfdContribuicao(DateTime inicio, DateTime fim)
        {
            // The parameters come from the module service rather than being built here, so any
            // settings it stores carry over and only the period is replaced below.
            var dto = _service.Canal<IGeradorArquivoEfdContribuicaoModuleService, GeradorArquivoEfdContribuicaoDto>(s => s.ObterParametrosArquivoEfdContribuicaoDto());

            dto.DataInicial = inicio;
            dto.DataFinal = fim;

            var conteudo = await _service.Canal<IGeradorArquivoEfdContribuicaoModuleService, Task<IEnumerable<string>>>(s => s.ObterLinhasParaGeracaoDoArquivoAsync(dto));

            var nomeArquivo = $"EfdContribuicao_{DadosSistema.EmpresaLogada.Nome}_{inicio:ddMMyyyy}_{fim:ddMMyyyy}.txt";

            return new ResultadoGeracaoArquivoFiscal(SanitizarNomeArquivo(nomeArquivo), conteudo);
        }

        private async Task<ResultadoGeracaoArquivoFiscal> GerarSpedFiscal(DateTime inicio, DateTime fim)
        {
            var dto = _service.Canal<IGeradorArquivoSpedFiscalModuleService, GeradorArquivoSpedFiscalDto>(s => s.ObterParametrosArquivoSpedFiscalDto());

            dto.DataInicial = inicio;
            dto.DataFinal = fim;
            // The inventory date is always set to the end of the period. The layout version is
            // chosen from the start date alone, so a period that spans a version change follows
            // its start.
            dto.DataInventario = fim;
            dto.VersaoSpedFiscal = VersaoSpedFiscalResolver.Determinar(inicio);

            var conteudo = await _service.Canal<IGeradorArquivoSpedFiscalModuleService, Task<IEnumerable<string>>>(s => s.ObterLinhasParaGeracaoDoArquivoAsync(dto));

            var nomeArquivo = $"SpedFiscal_{DadosSistema.EmpresaLogada.Nome}_{inicio:ddMMyyyy}_{fim:ddMMyyyy}.txt";

            return new ResultadoGeracaoArquivoFiscal(SanitizarNomeArquivo(nomeArquivo), conteudo);
        }

        private async Task<ResultadoGeracaoArquivoFiscal> GerarSintegra(DateTime inicio, DateTime fim)
        {
            var dto = _service.Canal<IGeradorArquivoSintegraModuleService, GeradorArquivoSintegraDto>(s => s.ObterParametrosArquivoSintegraDto());

            dto.DataInicial = inicio;
            dto.DataFinal = fim;

            // The inventory date is set only when the fetched parameters ask for an inventory, and
            // fim.Date drops any time-of-day part.
            if (dto.GerarInventario)
            {
                dto.DataInventario = fim.Date;
            }

            var conteudo = await _service.Canal<IGeradorArquivoSintegraModuleService, Task<IEnumerable<string>>>(s => s.ObterLinhasParaGeracaoDoArquivoAsync(dto));

            var nomeBase = $"Sintegra_{DadosSistema.EmpresaLogada.Nome}_{inicio:ddMMyyyy}_{fim:ddMMyyyy}";

            // The null-conditional lets a missing UFArquivo skip the suffix. A state code of SP
            // adds "_SP" before ".txt", which tells apart files for different states over the same
            // period.
            if (!string.IsNullOrWhiteSpace(dto.UFArquivo?.Sigla))
            {
                nomeBase += $"_{dto.UFArquivo.Sigla}";
            }

            return new ResultadoGeracaoArquivoFiscal(SanitizarNomeArquivo(nomeBase + ".txt"), conteudo);
        }

        /// <summary>
        /// Each character that Path.GetInvalidFileNameChars reports is replaced with '_'. For
        /// example, a company name "A/B" turns into "A_B", so the company name cannot add path
        /// separators to the name.
        /// </summary>
        private static string SanitizarNomeArquivo(string nome)
        {
            foreach (var caractere in Path.GetInvalidFileNameChars())
            {
                nome = nome.Replace(caractere, '_');
            }

            return nome;
        }
    }
}
