/*
 * Holds only a user's name.
 */
using System;

namespace CardapioService.Models
{
    public class UsuarioModel
    {
        public String Nome { get; set; }
    }
}
