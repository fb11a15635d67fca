/*
 * Entity DTO with one Descricao string that starts empty and rejects null; KnownType registers
 * SetorDtoNull for serialization where SetorDto is declared.
 */
namespace MelriRa.Application.Main.Dto.Cadastros.Setor
{
    using System;
    using System.Runtime.Serialization;

    [KnownType(typeof(SetorDtoNull))]
    public class SetorDto : EntityDto
    {
        private string descricao = string.Empty;
        public virtual string Descricao
        {
            get { return this.descricao; }
            set
            {
                if (value == null)
                    throw new ArgumentNullException("value");

                this.descricao = value;
            }
        }
    }
}
