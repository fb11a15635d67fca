using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using MelriRa.Infrastructure.Crosscutting.Dto;
using MelriRa.Infrastructure.Crosscutting.Dto.Cadastros.TributacoesFederal.IsPI;
using MelriRa.Infrastructure.Crosscutting.Interfaces;

namespace MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.CsSTIPI
{
    /// <summary>
    /// The CSTs of IPI by code, and their search for the lists of fixed values.
    /// </summary>
    public class CSTIPIValueObjectService : IValueObjectService
    {
        internal static IEnumerable<CSTIPI> Dados => ValueObjectService<CSTIPI, CSTIPIValueObjectRepository>.ObterTodos();

        /// <summary>
        /// The CST with the code; null when none has it.
        /// </summary>
        public static ICSTIPI ObterCSTIPIPorCodigo(int codigo) => Dados.FirstOrDefault(x => x.Codigo == codigo);

        public Task<PaginaValueObjectDto> PesquisarAsync(string informacao, short pagina, short tamanho) => Pesquisar(Dados, informacao, pagina, tamanho);

        internal static Task<PaginaValueObjectDto> Pesquisar(IEnumerable<CSTIPI> dados, string informacao, short pagina, short tamanho) =>
            PesquisaValueObject.PesquisarAsync(dados, x => x.Codigo, x => x.Descricao,
                x => new CSTIPIDto { Codigo = x.Codigo, Descricao = x.Descricao, IsCSTIPITributado = x is ICSTIPITributado, IsCSTIPIOutras = x is ICSTIPIOutras },
                informacao, pagina, tamanho);
    }
}
