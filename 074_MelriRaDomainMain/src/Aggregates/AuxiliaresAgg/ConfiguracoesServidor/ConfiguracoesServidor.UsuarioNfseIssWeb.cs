/*
 * Text setting for the user name, labelled to tell the user to get it from the city hall.
 */
using System;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Tipos;
using System.Diagnostics.CodeAnalysis;
using MelriRa.Infrastructure.Crosscutting.Utils.Enums;
using Enum = System.Enum;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.ConfiguracoesServidor
{
    public class UsuarioNfseIssWeb: Texto
    {
        /// <summary>
        /// Forwards the user name and label to Texto; Autenticidade is not assigned on this path.
        /// </summary>
        public UsuarioNfseIssWeb(string valor) : base(valor, "Usuário (Entre em contato com a prefeitura para obtê-la)")
        {
        }

        public UsuarioNfseIssWeb()
        {
            // Only parameterless construction marks the setting as ContaCorrente.
            Autenticidade = AutenticidadeConfiguracao.ContaCorrente;
        }
    }
}
