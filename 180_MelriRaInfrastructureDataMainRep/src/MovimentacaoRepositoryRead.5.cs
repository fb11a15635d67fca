/*
 * Looks up the current company's movements whose document is a fueling document with a reference
 * in a given set, loading each with its first document item's series.
 */
using System;
using System.Linq;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg;
using MelriRa.Infrastructure.Crosscutting.DFe;
using MelriRa.Infrastructure.Data.Core;
using MelriRa.Infrastructure.Data.Core.Interfaces;
using System.Threading.Tasks;

namespace MelriRa.Infrastructure.Data.Main.Repositories
{
    public partial class MovimentacaoRepositoryRead : RepositoryEmpresaRead<Movimentacao>, IMovimentacaoRepositoryRead, IRepositoryRead<Movimentacao>
    {
        /// <summary>
        /// An empty reference list matches no movement, so the result is empty.
        /// </summary>
        public async Task<System.Collections.Generic.IEnumerable<Movimentacao>> ObterMovimentacoesPorAbastecimentos(
            System.Collections.Generic.IEnumerable<string> abastecimentosReferencia)
        {
            // The type filter compares against the enum member's name text, so stored document
            // types must hold that exact name to match.
            return await this.Repo.FindManyAsync(this.EmpresaId,
                    m => abastecimentosReferencia.Contains(m.Documento.Referencia)
                         && m.Documento.Tipo == TipoDocumento.Abastecimento.ToString(),
                    (m, p) => m.Documento.Referencia
                        ,
                    Definitions<Movimentacao>.ProjectionBuilder.Include(p =>
                                            p.Documento.ItensDocumento[0].Serie)
        );
        }
    }
}
