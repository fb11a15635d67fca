using System.Linq;
using System.Threading.Tasks;
using MelriRa.Infrastructure.Crosscutting.Dto;
using MelriRa.Infrastructure.Crosscutting.Interfaces;

namespace MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.CsSTIPI
{
    /// <summary>
    /// The search of the CSTs of IPI of incoming operations for the lists of fixed values.
    /// </summary>
    public class CSTIPIEntradaValueObjectService : IValueObjectService
    {
        public Task<PaginaValueObjectDto> PesquisarAsync(string informacao, short pagina, short tamanho) =>
            CSTIPIValueObjectService.Pesquisar(CSTIPIValueObjectService.Dados.OfType<CSTIPIEntrada>(), informacao, pagina, tamanho);
    }
}
