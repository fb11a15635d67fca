/*
 * Declares a boolean setting labelled for starting the service minimized. Only the parameterless
 * constructor sets its authenticity to ContaCorrente.
 */
using System;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Tipos;
using System.Diagnostics.CodeAnalysis;
using MelriRa.Infrastructure.Crosscutting.Utils.Enums;
using Enum = System.Enum;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.ConfiguracoesServidor
{
    public class IniciarMinimizado: Boleano
    {
        /// <summary>
        /// Passes the flag and its display label to Boleano and leaves Autenticidade to whatever
        /// the base class sets.
        /// </summary>
        public IniciarMinimizado(bool valor) : base(valor, "Iniciar o serviço minimizado")
        {
        }

        public IniciarMinimizado()
        {
            Autenticidade = AutenticidadeConfiguracao.ContaCorrente;
        }
    }
}
