/*
 * Plain settable data object behind IEcfEspeciePagamento, holding an int Id, the Indice and
 * Descricao strings, a PermiteVinculado flag and a decimal Valor.
 */
using MelriRa.Infrastructure.Crosscutting.Ecf.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Ecf.Types;
using System;

namespace MelriRa.Infrastructure.Crosscutting.Ecf.Classes
{
    public class EcfEspeciePagamento : IEcfEspeciePagamento
    {
        public int Id { get; set; }
        public string Indice { get; set; }
        public string Descricao { get; set; }
        public bool PermiteVinculado { get; set; }
        public decimal Valor { get; set; }

        public EcfEspeciePagamento()
        {
            Id = 0;
            // Both strings start empty rather than null, so reading them on a fresh instance needs
            // no null check.
            Indice = String.Empty;
            Descricao = String.Empty;
            PermiteVinculado = false;
            Valor = 0;
        }
    }
}
