/*
 * Holds an option's text and a flag, plus a read-only label derived from that flag.
 */
namespace MelriRa.Application.Main.Dto.Auxiliares.OpcoesNotificacao
{
    using System;

    public class OpcaoNotificacaoDto : EntityBaseDto
    {
        public string Texto
        {
            get => texto;
            set => texto = value ?? throw new ArgumentNullException(nameof(value));
        }

        public bool MostrarQuantidade { get; set; }

        /// <summary>
        /// True yields "Sim" and false yields "Não".
        /// </summary>
        public string MostrarQuantidadeText => MostrarQuantidade ? @"Sim" : @"Não";

        private string texto = string.Empty;
    }
}
