/*
 * Combo box setting for the order-ticket status, with no value mapping of its own.
 */
using System;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Tipos;
using System.Diagnostics.CodeAnalysis;
using MelriRa.Infrastructure.Crosscutting.Utils.Enums;
using Enum = System.Enum;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.ConfiguracoesServidor
{
    public class StatusComanda : ComboBox
    {
        public StatusComanda()
        {
            // Its authenticity is RestauranteLojaAnfitria, unlike the server settings in the
            // sibling classes.
            Autenticidade = AutenticidadeConfiguracao.RestauranteLojaAnfitria;
        }
    }
}
