/*
 * Event object that carries a ProdutoServicoResumoDto to its subscribers; the DTO is stored as
 * given and can be reassigned later.
 */
using MelriRa.Infrastructure.Crosscutting.Dto.Auxiliares.GestaoEmpresarial;

namespace Otus.Infraestrutura.Events
{
    public class SolicitouEdicaoItemEvent
    {
        public SolicitouEdicaoItemEvent(ProdutoServicoResumoDto produtoServicoResumo)
        {
            ProdutoServicoResumo = produtoServicoResumo;
        }

        public ProdutoServicoResumoDto ProdutoServicoResumo { get; set; }
    }
}
