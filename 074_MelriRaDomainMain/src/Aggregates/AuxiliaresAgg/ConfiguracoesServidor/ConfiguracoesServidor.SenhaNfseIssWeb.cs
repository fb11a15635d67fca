/*
 * Password setting whose label tells the user to get the value from the city hall.
 */
using System;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Tipos;
using System.Diagnostics.CodeAnalysis;
using MelriRa.Infrastructure.Crosscutting.Utils.Enums;
using Enum = System.Enum;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.ConfiguracoesServidor
{
    public class SenhaNfseIssWeb: Senha
    {
        /// <summary>
        /// Forwards the password and that label to Senha without setting Autenticidade here.
        /// </summary>
        public SenhaNfseIssWeb(string valor) : base(valor, "Senha (Entre em contato com a prefeitura para obtê-la)")
        {
        }

        public SenhaNfseIssWeb()
        {
            // Only the empty constructor tags it as ContaCorrente.
            Autenticidade = AutenticidadeConfiguracao.ContaCorrente;
        }
    }
}
