using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using MelriRa.Infrastructure.Crosscutting.Dto;
using MelriRa.Infrastructure.Crosscutting.Dto.Cadastros.OrigensMercadoria;
using MelriRa.Infrastructure.Crosscutting.Interfaces;

namespace MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.OrigensMercadoria
{
    /// <summary>
    /// The origins of the goods by code, and their search for the lists of fixed values.
    /// </summary>
    public class OrigemMercadoriaValueObjectService : IValueObjectService
    {
        private static IEnumerable<OrigemMercadoria> Dados => ValueObjectService<OrigemMercadoria, OrigemMercadoriaValueObjectRepository>.ObterTodos();

        /// <summary>
        /// The origin with the code; null when none has it.
        /// </summary>
        public static OrigemMercadoria ObterOrigemMercadoriaPorCodigo(int codigo) => Dados.FirstOrDefault(x => x.Codigo == codigo);

        public Task<PaginaValueObjectDto> PesquisarAsync(string informacao, short pagina, short tamanho) =>
            PesquisaValueObject.PesquisarAsync(Dados, x => x.Codigo, x => x.Descricao,
                x => new OrigemMercadoriaDto { Codigo = x.Codigo, Descricao = x.Descricao }, informacao, pagina, tamanho);
    }
}
