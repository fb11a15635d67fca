/*
 * Base class for read models that copies the object id and the audit fields (inclusion date,
 * version, active flag, description) from a BaseReadDb record.
 */
using TalriBex.Database.Models;
using System;

namespace TalriBex.Framework.Models.Entidades
{
    public abstract class ModelRead : Model
    {
        protected ModelRead(BaseReadDb baseRead) : base()
        {
            // A null record skips both setters. DataInclusao then stays DateTime.MinValue, Versao
            // stays TimeSpan.Zero, Ativo stays false and Descricao stays null.
            if (baseRead == null)
                return;

            SetarEntity((baseRead as BaseDb).ObjectId);
            SetarEntityRead(baseRead.DataInclusao, baseRead.Versao, baseRead.Ativo, baseRead.Descricao);
        }

        private void SetarEntityRead(DateTime dataInclusao, TimeSpan versao, bool ativo, string descricao)
        {
            DataInclusao = dataInclusao;
            Versao = versao;
            Ativo = ativo;
            Descricao = descricao;
        }

        public DateTime DataInclusao { get; private set; }
        public TimeSpan Versao { get; private set; }
        public bool Ativo { get; private set; }
        public string Descricao { get; private set; }
    }
}
