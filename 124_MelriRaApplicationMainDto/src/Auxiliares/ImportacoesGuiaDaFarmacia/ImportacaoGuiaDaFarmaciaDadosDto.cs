/*
 * Holds two string-to-string maps for a Guia da Farmácia import, one for federal and one for state
 * taxation entries. Both start as empty Dictionary instances and their setters reject null, so
 * callers can enumerate or look up entries without checking for null first.
 */
using System;
using System.Collections.Generic;

namespace MelriRa.Application.Main.Dto.Auxiliares.ImportacoesGuiaDaFarmacia
{
    public class ImportacaoGuiaDaFarmaciaDadosDto
    {
        public IDictionary<string, string> TributacoesFederais
        {
            get => this.tributacoesFederaisField;
            set
            {
                if (value == null)
                    throw new ArgumentNullException("value"); 
                this.tributacoesFederaisField = value;
            }
        }

        public IDictionary<string, string> TributacoesEstaduais
        {
            get => this.tributacoesEstaduaisField;
            set
            {
                if (value == null)
                    throw new ArgumentNullException("value"); 
                this.tributacoesEstaduaisField = value;
            }
        }

        /// <summary>
        /// The setter keeps the caller's dictionary reference rather than copying it, so later
        /// changes made through that reference show here.
        /// </summary>
        private IDictionary<string, string> tributacoesFederaisField = new Dictionary<string, string>();

        private IDictionary<string, string> tributacoesEstaduaisField = new Dictionary<string, string>();
    }
}
