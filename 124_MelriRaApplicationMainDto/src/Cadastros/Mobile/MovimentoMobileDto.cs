/*
 * Mobile account-movement record whose members are all virtual and default to empty text, zero, or
 * true for Credito.
 */
using System;
using NullGuard;

namespace MelriRa.Application.Main.Dto.Cadastros.Mobile
{
    public class MovimentoMobileDto
    {
        public virtual string Id { get; set; } = string.Empty;
        /// <summary>
        /// Stamped from the local clock when the object is constructed, kept to the minute without
        /// seconds.
        /// </summary>
        public virtual string Data { get; set; } = DateTime.Now.ToString("dd/MM/yyyy HH:mm");
        public virtual string Historico { get; set; } = string.Empty;
        public virtual decimal Valor { get; set; }
        public virtual bool Credito { get; set; } = true;
        public virtual string NomeEmpresa { get; set; } = string.Empty;
        public virtual string DescricaoConta { get; set; } = string.Empty;
    }
}
