using System.Net;
using MelriRa.Infrastructure.Crosscutting.Service.ApiIfood.Exceptions;

namespace MelriRa.Infrastructure.Crosscutting.Service.ApiIfood.Classes.V1_0.Categories
{
    /// <summary>
    /// The API refused the change because it conflicts with what it holds (409), such as a
    /// category name already in use.
    /// </summary>
    public class ExceptionIfoodConflict : ApiException
    {
        public ExceptionIfoodConflict(string conteudo) : base(HttpStatusCode.Conflict, conteudo)
        {
        }
    }
}
