/*
 * Holds the recipient, reply address, body and date for sending an accounting file; Data takes the
 * local time when the object is built.
 */
using System;

namespace MelriRa.Application.Main.Dto.Auxiliares.ArquivosContabilidade
{
    public class GeradorArquivoContabilidadeDto
    {
        public string Email { get; set; } = string.Empty;
        public string EmailResposta { get; set; } = string.Empty;
        public string Corpo { get; set; } = string.Empty;
        public DateTime Data { get; set; } = DateTime.Now;
    }
}
