using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using MelriRa.Infrastructure.Crosscutting.Dto;
using MelriRa.Infrastructure.Crosscutting.Dto.Cadastros.Paises;
using MelriRa.Infrastructure.Crosscutting.Dto.Cadastros.UFs;
using MelriRa.Infrastructure.Crosscutting.Interfaces;

namespace MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.UFs
{
    /// <summary>
    /// The states by abbreviation and IBGE code, as DTOs, and their search for the lists of fixed
    /// values.
    /// </summary>
    public class UFValueObjectService : IValueObjectService
    {
        private static UFValueObjectRepository Repositorio => ValueObjectService<UF, UFValueObjectRepository>.ValueObjectRepository;

        public static UF ObterPorSigla(string sigla) => Repositorio.ObterPorSigla(sigla);

        /// <summary>
        /// The state with the IBGE code; null when none has it.
        /// </summary>
        public static UF ObterPorCodigoIbge(int codigoIbge) => Repositorio.Dados.FirstOrDefault(x => x.CodigoIbge == codigoIbge);

        public static IEnumerable<UFDto> ObterDtos() => Repositorio.Dados.Select(ParaDto).ToList();

        public Task<PaginaValueObjectDto> PesquisarAsync(string informacao, short pagina, short tamanho) =>
            PesquisaValueObject.PesquisarAsync(Repositorio.Dados, x => x.CodigoIbge, x => x.Sigla + " " + x.Nome, ParaDto, informacao, pagina, tamanho);

        private static UFDto ParaDto(UF uf) => new UFDto
        {
            Sigla = uf.Sigla,
            CodigoIbge = uf.CodigoIbge,
            Nome = uf.Nome ?? string.Empty,
            Pais = new PaisDto { CodigoBacen = uf.Pais.CodigoBacen, Nome = uf.Pais.Nome }
        };
    }
}
