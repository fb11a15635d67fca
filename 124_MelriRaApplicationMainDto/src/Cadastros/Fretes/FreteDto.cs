/*
 * Holds a freight entry as a description and a decimal value. FreteDtoNull returns an empty
 * description, a zero value, an inactive flag and minimum-date defaults for use where no freight
 * exists.
 */
using System;
using System.Runtime.Serialization;
using MelriRa.Infrastructure.Crosscutting;
using NullGuard;

namespace MelriRa.Application.Main.Dto.Cadastros.Fretes 
{
    [KnownType(typeof(FreteDtoNull))]
    public class FreteDto : EntityDto
    {
        public virtual string Descricao
        {
            get { return _descricao; }
            set { _descricao = value; }
        }

        public virtual decimal Valor { get; set; }

        [AllowNull] private string _descricao = string.Empty;
    }

    /// <summary>
    /// Only the getters are overridden, so assignments go to the inherited setters but reads keep
    /// returning these constants.
    /// </summary>
    public class FreteDtoNull : FreteDto
    {
        public override string Descricao { get { return string.Empty; } }
        public override decimal Valor { get { return decimal.Zero; } }
        public override string Id { get { return string.Empty; } }
        public override DateTime DataInclusao { get { return DateTime.MinValue; } }
        public override TimeSpan Versao { get { return TimeSpan.Zero; } }
        public override bool Ativo { get { return false; } }
    }
}
