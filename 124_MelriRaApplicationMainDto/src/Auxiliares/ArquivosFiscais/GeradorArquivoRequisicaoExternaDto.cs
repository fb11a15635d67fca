/*
 * Carries only the date range for an external-request file, with both ends defaulting to
 * DateTime.MinValue.
 */
using System;

namespace MelriRa.Application.Main.Dto.Auxiliares.ArquivosFiscais
{
    public class GeradorArquivoRequisicaoExternaDto
    {
        public DateTime DataInicial { get; set; } = DateTime.MinValue;
        public DateTime DataFinal { get; set; } = DateTime.MinValue;
    }
}
