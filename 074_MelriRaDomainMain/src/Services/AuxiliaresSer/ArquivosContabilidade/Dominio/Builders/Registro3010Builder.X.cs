/*
 * Turns the observation text of the service invoice held in NotaFiscal into Registro3010 records,
 * producing at most one, with the ComInteresseFisco flag set to false.
 */
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Itens;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Saidas;
using MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.Dominio.Classes;
using System.Collections.Generic;

namespace MelriRa.Domain.Main.Services.AuxiliaresSer.ArquivosContabilidade.Dominio.Builders
{
    public partial class Registro3010Builder
    {
        /// <summary>
        /// NotaFiscal must be set through ComNotaFiscal first, because a builder straight from
        /// Criar has a null NotaFiscal and reading Observacao would throw.
        /// </summary>
        public virtual IEnumerable<Registro3010> CriarRegistro3010()
        {
            var registros = new List<Registro3010>();

            // A null or empty Observacao gives an empty list rather than a blank record, but
            // whitespace-only text still produces one.
            if (!string.IsNullOrEmpty(NotaFiscal.Observacao))
            {
                registros.Add(Registro3010.Criar()
                    .ComInteresseFisco(false)
                    .ComDescricao(NotaFiscal.Observacao));
            }

            return registros;
        }
    }
}
