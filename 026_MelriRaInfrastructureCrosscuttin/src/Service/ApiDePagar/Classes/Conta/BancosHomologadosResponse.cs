using System.Collections.Generic;

namespace MelriRa.Infrastructure.Crosscutting.Service.ApiDePagar.Classes.Conta
{
    /// <summary>
    /// The banks the platform is integrated with.
    /// </summary>
    public class BancosHomologadosResponse
    {
        public List<integracao> integracoes { get; set; }
    }
}
