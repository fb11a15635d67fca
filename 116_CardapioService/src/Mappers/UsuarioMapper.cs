using System;

namespace CardapioService.Mappers
{
    /// <summary>
    /// Checks the sign-in to the maintenance panel. No user store is part of the program, so no
    /// pair of username and password is accepted.
    /// </summary>
    public class UsuarioMapper
    {
        /// <summary>
        /// The identifier of the user with these credentials, or null when they are not valid.
        /// </summary>
        public static Guid? ValidateUser(string username, string password)
        {
            return null;
        }
    }
}
