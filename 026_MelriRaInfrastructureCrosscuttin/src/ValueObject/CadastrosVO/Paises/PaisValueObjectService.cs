using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using MelriRa.Infrastructure.Crosscutting.Dto;
using MelriRa.Infrastructure.Crosscutting.Dto.Cadastros.Paises;
using MelriRa.Infrastructure.Crosscutting.Interfaces;

namespace MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.Paises
{
    /// <summary>
    /// The countries by BACEN code, and their search for the lists of fixed values.
    /// </summary>
    public class PaisValueObjectService : IValueObjectService
    {
        private static IEnumerable<Pais> Dados => ValueObjectService<Pais, PaisValueObjectRepository>.ObterTodos();

        /// <summary>
        /// The country with the BACEN code; null when none has it.
        /// </summary>
        public static Pais ObterPaisPorCodigoBacen(int codigoBacen) => Dados.FirstOrDefault(x => x.CodigoBacen == codigoBacen);

        public Task<PaginaValueObjectDto> PesquisarAsync(string informacao, short pagina, short tamanho) =>
            PesquisaValueObject.PesquisarAsync(Dados, x => x.CodigoBacen, x => x.Nome,
                x => new PaisDto { CodigoBacen = x.CodigoBacen, Nome = x.Nome }, informacao, pagina, tamanho);
    }
}
