/*
 * Text setting for the AEDF-e authorization number, shown to the user with a descriptive label.
 */
using System;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Tipos;
using System.Diagnostics.CodeAnalysis;
using MelriRa.Infrastructure.Crosscutting.Utils.Enums;
using Enum = System.Enum;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.ConfiguracoesServidor
{
    public class NumeroAEDFe: Texto
    {
        /// <summary>
        /// Sends the number and the long label to Texto; Autenticidade comes only from the base
        /// class on this path.
        /// </summary>
        public NumeroAEDFe(string valor) : base(valor, "Número AEDF-e (Autorização para emissão de documentos fiscais eletrônicos)")
        {
        }

        public NumeroAEDFe()
        {
            // Parameterless creation marks the setting with ContaCorrente authenticity.
            Autenticidade = AutenticidadeConfiguracao.ContaCorrente;
        }
    }
}
