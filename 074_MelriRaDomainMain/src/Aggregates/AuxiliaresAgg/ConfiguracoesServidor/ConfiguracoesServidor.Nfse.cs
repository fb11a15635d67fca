/*
 * Text setting that holds the NFS-e login.
 */
using System;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Tipos;
using System.Diagnostics.CodeAnalysis;
using MelriRa.Infrastructure.Crosscutting.Utils.Enums;
using Enum = System.Enum;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.ConfiguracoesServidor
{
    public class LoginNfse: Texto
    {
        /// <summary>
        /// Hands the login and its display label to Texto; this path does not set Autenticidade
        /// here.
        /// </summary>
        public LoginNfse(string valor) : base(valor, "Login NFS-e")
        {
        }

        public LoginNfse()
        {
            // Only the empty constructor tags the setting as ContaCorrente.
            Autenticidade = AutenticidadeConfiguracao.ContaCorrente;
        }
    }
}
