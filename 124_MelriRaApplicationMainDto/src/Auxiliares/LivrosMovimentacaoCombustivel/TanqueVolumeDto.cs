/*
 * Holds one tank's reading for a fuel-movement record: a reference, a number, a description and
 * two decimal volumes, plus a text label built from number and description. The string properties
 * start empty and refuse null, so callers can read them without null checks.
 */
using MelriRa.Infrastructure.Crosscutting.Dto;
using System;

namespace MelriRa.Application.Main.Dto.Auxiliares.LivrosMovimentacaoCombustivel
{
    public class TanqueVolumeDto : BaseDto
    {
        string tanqueReferencia = string.Empty;
        /// <summary>
        /// Setting null throws ArgumentNullException; the getter throws InvalidOperationException
        /// only if the field were somehow null.
        /// </summary>
        public string TanqueReferencia { get => tanqueReferencia ?? throw new System.InvalidOperationException("[NullGuard] Return value of property 'System.String MelriRa.Application.Main.Dto.Auxiliares.LivrosMovimentacaoCombustivel.TanqueVolumeDto::TanqueReferencia()' is null."); set => tanqueReferencia = value ?? throw new System.ArgumentNullException("value", "[NullGuard] Cannot set the value of property 'System.String MelriRa.Application.Main.Dto.Auxiliares.LivrosMovimentacaoCombustivel.TanqueVolumeDto::TanqueReferencia()' to null."); }
        public int Numero { get; set; }
        string descricao = string.Empty;
        public string Descricao { get => descricao ?? throw new System.InvalidOperationException("[NullGuard] Return value of property 'System.String MelriRa.Application.Main.Dto.Auxiliares.LivrosMovimentacaoCombustivel.TanqueVolumeDto::Descricao()' is null."); set => descricao = value ?? throw new System.ArgumentNullException("value", "[NullGuard] Cannot set the value of property 'System.String MelriRa.Application.Main.Dto.Auxiliares.LivrosMovimentacaoCombustivel.TanqueVolumeDto::Descricao()' to null."); }
        public decimal Volume { get; set; }
        public decimal VolumeFinal { get; set; }

        /// <summary>
        /// Overrides the base ToText label: Numero 3 with Descricao "Diesel" gives "3 - Diesel".
        /// </summary>
        public override string ToText { get => $"{Numero} - {Descricao}" ?? throw new System.InvalidOperationException("[NullGuard] Return value of property 'System.String MelriRa.Application.Main.Dto.Auxiliares.LivrosMovimentacaoCombustivel.TanqueVolumeDto::ToText()' is null."); }
    }
}
