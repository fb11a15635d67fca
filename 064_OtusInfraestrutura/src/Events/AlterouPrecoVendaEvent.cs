/*
 * Event object that carries a ProdutoServicoResumoDto to its subscribers; the DTO is stored as
 * given and stays publicly settable.
 */
using MelriRa.Infrastructure.Crosscutting.Dto.Auxiliares.GestaoEmpresarial;

namespace Otus.Infraestrutura.Events
{
    public class AlterouPrecoVendaEvent
    {
        public AlterouPrecoVendaEvent(ProdutoServicoResumoDto produtoServicoResumo)
        {
            ProdutoServicoResumo = produtoServicoResumo;
        }

        public ProdutoServicoResumoDto ProdutoServicoResumo { get; set; }
    }
}
