/*
 * Lists the four built-in charge kinds, each with a fixed id. Because the ids are fixed, the same
 * record is identified the same way every time the list is built.
 */
using MelriRa.Infrastructure.Crosscutting;
using System.Collections.Generic;

namespace MelriRa.Domain.Main.Aggregates.IndustriasAgg.IncidenciasEncargoSocial
{
    public class IncidenciaEncargoSocialPadrao
    {
        #region [ Propriedades ]

        /// <summary>
        /// The expression body runs each time Itens is read. Every access builds a new set of four
        /// new entities through the factory, so callers never share instances.
        /// </summary>
        public static IEnumerable<IncidenciaEncargoSocial> Itens => new HashSet<IncidenciaEncargoSocial>
        {
            FluentFactory<IncidenciaEncargoSocialFactory>.Init()
                .SetarDescricao("INSS")
                .SetarId("5b72e8e5c1546a2cacd76a15")
                .Criar(),

            FluentFactory<IncidenciaEncargoSocialFactory>.Init()
                .SetarDescricao("FGTS")
                .SetarId("5b72e8fec1546a2cacd76a16")
                .Criar(),

            FluentFactory<IncidenciaEncargoSocialFactory>.Init()
                .SetarDescricao("Férias")
                .SetarId("5b72e904c1546a2cacd76a17")
                .Criar(),

            FluentFactory<IncidenciaEncargoSocialFactory>.Init()
                .SetarDescricao("Insalubridade")
                .SetarId("5b72e90bc1546a2cacd76a18")
                .Criar()
        };

        #endregion [ Propriedades ]
    }
}
