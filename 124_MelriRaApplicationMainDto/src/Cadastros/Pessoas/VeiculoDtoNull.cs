/*
 * Stands in for a missing vehicle. It overrides only the getters, so values written through the
 * inherited setters are stored but never returned. Reads give empty strings, zeros, a new
 * UFDtoNull, Outros and NaoAplicavel. ClassificacaoVeiculo is not overridden, so it keeps the
 * constructor's Caminhao and stays settable.
 */
#region

using NullGuard;
using MelriRa.Infrastructure.Crosscutting.Dto.Cadastros.UFs;
using MelriRa.Infrastructure.Crosscutting.Enum;

#endregion

namespace MelriRa.Application.Main.Dto.Cadastros.Pessoas
{
    [NullGuard(ValidationFlags.ArgumentsAndProperties)]
    public class VeiculoDtoNull : VeiculoDto
    {
        public override string TermoAutorizacaoFretamento => string.Empty;

        public override string NumeroRegistroEstadual => string.Empty;

        public override string Placa => string.Empty;
        public override string Antt => string.Empty;
        /// <summary>
        /// Each read creates a new UFDtoNull, so two reads never return the same reference.
        /// </summary>
        public override UFDto Uf => new UFDtoNull();
        public override string Renavam => string.Empty;
        public override int Tara => 0;
        public override int CapacidadeKg => 0;
        public override int CapacidadeM3 => 0;
        public override TipoRodado TipoRodado => TipoRodado.Outros;
        public override TipoCarroceria TipoCarroceria => TipoCarroceria.NaoAplicavel;
    }
}
