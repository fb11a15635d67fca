/*
 * Abstract base that adds a string Id and an inclusion timestamp to BaseDto.
 */
using MelriRa.Infrastructure.Crosscutting.Dto;
using System;

namespace MelriRa.Application.Main.Dto
{
    public abstract class EntityBaseDto : BaseDto
    {
        private string _id = string.Empty;
        public virtual string Id
        {
            get { return _id; }
            set { _id = value; }
        }

        /// <summary>
        /// Set from the local clock when the object is constructed.
        /// </summary>
        public virtual DateTime DataInclusao { get; set; } = DateTime.Now;

        public virtual bool IsTransient()
        {
            // Compares by value with the empty string, so a null Id yields false here.
            return Id == string.Empty;
        }
    }
}
