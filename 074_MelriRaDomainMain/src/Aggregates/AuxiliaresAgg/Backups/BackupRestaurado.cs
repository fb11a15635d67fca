/*
 * Records a restored backup with four values, built fluently. Criar returns an empty instance, and
 * each Com method assigns one property on the instance it is called on, then returns a new copy
 * made from all four properties. A chain such as Criar().ComBackup(b).ComDataHora(d) therefore
 * passes through several objects, and each earlier object keeps the values assigned on it.
 */
using System;
using MelriRa.Domain.Core;
using MelriRa.Infrastructure.Crosscutting.Attribute;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Backups
{
    [CollectionName("BackupsRestaurados")]
    public class BackupRestaurado : EntityBase
    {

        private BackupRestaurado()
        {
        }

        private BackupRestaurado(string backup, DateTime datahora, string computador, string nomeUsuario)
        {
            Backup = backup;
            DataHora = datahora;
            Computador = computador;
            NomeUsuario = nomeUsuario;
        }

        public virtual string Backup { get; protected set; }

        public virtual DateTime DataHora { get; protected set; }

        public virtual string Computador { get; protected set; }

        public virtual string NomeUsuario { get; protected set; }

        protected virtual BackupRestaurado Build()
        {
            // Only these four values are handed to the copy, and nothing else held by this object
            // is passed by this call.
            return new BackupRestaurado(Backup, DataHora, Computador, NomeUsuario);
        }

        public static BackupRestaurado Criar()
        {
            return new BackupRestaurado();
        }

        public virtual BackupRestaurado ComBackup(string backup)
        {
            Backup = backup;
            return Build();
        }

        public virtual BackupRestaurado ComDataHora(DateTime datahora)
        {
            DataHora = datahora;
            return Build();
        }

        public virtual BackupRestaurado ComComputador(string computador)
        {
            Computador = computador;
            return Build();
        }

        public virtual BackupRestaurado ComNomeUsuario(string nomeUsuario)
        {
            NomeUsuario = nomeUsuario;
            return Build();
        }

    }
}
