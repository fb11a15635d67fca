using System.Linq;
using System.Threading.Tasks;
using MelriRa.Infrastructure.Crosscutting.Dto;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.CsSTPISCOFINS.Saidas;
using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.CsSTPISCOFINS.Entradas;

namespace MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.CsSTPISCOFINS
{
    /// <summary>
    /// The search of the CSTs of PIS and COFINS of outgoing operations for the lists of fixed
    /// values.
    /// </summary>
    public class CSTPISCOFINSSaidaValueObjectService : IValueObjectService
    {
        public Task<PaginaValueObjectDto> PesquisarAsync(string informacao, short pagina, short tamanho) =>
            CSTPISCOFINSValueObjectService.Pesquisar(CSTPISCOFINSValueObjectService.Dados.Where(x => x is ICSTPISCOFINSSaida), informacao, pagina, tamanho);
    }
}
