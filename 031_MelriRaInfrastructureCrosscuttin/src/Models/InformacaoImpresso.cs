/*
 * Settable container with no logic. Its dates stay DateTime.MinValue, Senha stays 0 and
 * ImprimirSenhaEtiquetaConsumo stays false until assigned.
 */
using System;

namespace MelriRa.Infrastructure.Crosscutting.Report.Models
{
    public class InformacaoImpresso
    {
        public string Informacao { get; set; }

        public string Referencia { get; set; }

        public string TextoQrCode { get; set; }

        public DateTime PeriodoVigenciaInicial { get; set; }

        public DateTime PeriodoVigenciaFinal { get; set; }

        public bool ImprimirSenhaEtiquetaConsumo { get; set; }

        public int Senha { get; set; }

        public string LarguraBobinaImpressao { get; set; }

        public string NumeroDocumento { get; set; }

        public string MensagemRodapeFichaConsumo { get; set; }
    }
}
