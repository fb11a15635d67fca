/*
 * Flat record of one consultation for reporting, holding names and a service description as plain
 * strings instead of nested DTOs; strings start empty and dates at DateTime.MinValue.
 */
using System;

namespace MelriRa.Application.Main.Dto.Cadastros.Animais
{
    public class ConsultaRelatorioDto
    {
        public virtual string ProprietarioNome { get; set; } = string.Empty;
        public virtual string AnimalNome { get; set; } = string.Empty;
        public virtual string AnimalReferencia { get; set; } = string.Empty;
        public virtual string VeterinarioNome { get; set; } = string.Empty;
        public virtual string ServicoDescricao { get; set; } = string.Empty;
        /// <summary>
        /// Has no initializer, so ValorServico starts at 0.
        /// </summary>
        public virtual decimal ValorServico { get; set; }
        public virtual DateTime DataConsulta { get; set; } = DateTime.MinValue;
        /// <summary>
        /// Stays at DateTime.MinValue until assigned, the same default as DataConsulta.
        /// </summary>
        public virtual DateTime DataProximaConsulta { get; set; } = DateTime.MinValue;
        public virtual string Anamnese { get; set; } = string.Empty;
        public virtual string SuspeitaClinica { get; set; } = string.Empty;
        public virtual string SinaisClinicos { get; set; } = string.Empty;
        public virtual string Diagnostico { get; set; } = string.Empty;
        public virtual string Tratamento { get; set; } = string.Empty;
        public virtual string Observacao { get; set; } = string.Empty;
        public virtual string ExamesSolicitados { get; set; } = string.Empty;
    }
}
