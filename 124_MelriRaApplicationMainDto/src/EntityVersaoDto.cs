/*
 * Adds a TimeSpan Versao to EntityBaseDto, declared virtual for subclasses.
 */
using MelriRa.Infrastructure.Crosscutting.Dto;
using System;

namespace MelriRa.Application.Main.Dto
{
    public abstract class EntityVersaoDto : EntityBaseDto
    {
        public virtual TimeSpan Versao { get; set; }
    }
}
