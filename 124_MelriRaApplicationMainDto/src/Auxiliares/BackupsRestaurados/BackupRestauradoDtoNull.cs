/*
 * Empty variant whose getters, including the inherited Id, ToText and DataInclusao, always return
 * string.Empty or DateTime.MinValue, whatever was assigned.
 */
using System;

namespace MelriRa.Application.Main.Dto.Auxiliares.BackupsRestaurados
{
    public class BackupRestauradoDtoNull : BackupRestauradoDto
    {
        public override string Backup => string.Empty;
        public override DateTime DataHora => DateTime.MinValue;
        public override string Computador => string.Empty;
        public override string NomeUsuario => string.Empty;
        public override string Id => string.Empty;
        public override string ToText => string.Empty;
        public override DateTime DataInclusao => DateTime.MinValue;
    }
}
