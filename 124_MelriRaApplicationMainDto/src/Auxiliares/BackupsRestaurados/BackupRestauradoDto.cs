/*
 * Describes a restored backup on top of the EntityBaseDto fields: machine, user name, backup text
 * and a timestamp. The strings start empty and their setters reject null. KnownType registers the
 * empty variant for DataContract serialization.
 */
using System;
using System.Runtime.Serialization;

namespace MelriRa.Application.Main.Dto.Auxiliares.BackupsRestaurados
{
    [KnownType(typeof(BackupRestauradoDtoNull))]
    public class BackupRestauradoDto : EntityBaseDto
    {
        private string computador = string.Empty;
        public virtual string Computador
        {
            get => computador;
            set => computador = value ?? throw new ArgumentNullException(nameof(value));
        }

        private string nomeUsuario = string.Empty;
        public virtual string NomeUsuario
        {
            get => nomeUsuario;
            set => nomeUsuario = value ?? throw new ArgumentNullException(nameof(value));
        }

        private string backup = string.Empty;
        public virtual string Backup
        {
            get => backup;
            set => backup = value ?? throw new ArgumentNullException(nameof(value));
        }

        /// <summary>
        /// Defaults to DateTime.MinValue, which is the same value the empty variant always returns.
        /// </summary>
        public virtual DateTime DataHora { get; set; } = DateTime.MinValue;
    }
}
