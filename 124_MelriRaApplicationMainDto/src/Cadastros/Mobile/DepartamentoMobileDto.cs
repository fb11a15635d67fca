/*
 * Mobile view of a department made of an id, a description and an active flag. Both strings start
 * empty and refuse null, and every member is virtual so subclasses can override it.
 */
using MelriRa.Infrastructure.Crosscutting.Dto;
using System;

namespace MelriRa.Application.Main.Dto.Cadastros.Mobile
{
    public class DepartamentoMobileDto : BaseDto
    {
        private string _id = string.Empty;
        private string _descricao = string.Empty;

        public virtual string Id { get => _id; set => _id = value ?? throw new ArgumentNullException(nameof(value)); }
        public virtual bool Ativo { get; set; }
        public virtual string Descricao { get => _descricao; set => _descricao = value ?? throw new ArgumentNullException(nameof(value)); }
    }
}
