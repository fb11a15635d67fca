using System;

namespace MelriRa.Infrastructure.Crosscutting.Habilitacao
{
    /// <summary>
    /// A company as the licence file describes it.
    /// </summary>
    public class InformacaoEmpresa
    {
        public DateTime DataValidacao { get; set; }

        public DateTime DataLimite { get; set; }
    }
}
