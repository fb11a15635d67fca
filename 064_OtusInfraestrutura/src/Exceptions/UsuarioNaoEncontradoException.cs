/*
 * Two exceptions with parameterless constructors and fixed messages. UsuarioNaoEncontradoException
 * lists what to check when a user is missing from the local database.
 */
using System;

namespace Otus.Infraestrutura.Exceptions
{
    public class UsuarioNaoEncontradoException : Exception
    {
        public UsuarioNaoEncontradoException()
            : base(
                "Usuário não encontrado na base de dados local. Verifique os seguinte itens:\n- Se o nome de usuário está correto\n-Se o usuário está ativo\n- Se o sincronizador está ativo e operando normalmente"
            )
        { }
    }

    /// <summary>
    /// Raised for a token that is expired or was never created; callers cannot supply their own
    /// message.
    /// </summary>
    public class TokenMercadoLivreInvalidoException : Exception
    {
        public TokenMercadoLivreInvalidoException()
            : base("O token do Mercado Livre está expirado ou não foi criado.")
        {}
    }
}
