/*
 * Declares the kit service contract by combining generic CRUD with the company-scoped reference
 * update contract. It adds lookups by reference and by internal code, plus an identifier check.
 */
using MelriRa.Application.Main.Dto.Cadastros.Kits;
using MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using System.Collections.Generic;

namespace MelriRa.Application.Core.Contracts.CadastrosModulo
{
    public interface IKitAppService : ICrudAppService<KitDto>, IReferenciaAtualizarEmpresaAppService<KitDto>
    {
        IEnumerable<KitDto> ObterKit(string kitReferencia, IUsuarioIdentity usuarioIdentity);
        KitDto ObterPorCodigoInterno(string codigoInterno, IUsuarioIdentity usuarioIdentity);
        /// <summary>
        /// Returns nothing, so callers learn about a rejected identifier only through whatever the
        /// implementation raises.
        /// </summary>
        void ValidarIdentificador(string idKit, string identificador);
        /// <summary>
        /// Yields the same ProdutoServicoGeradorArquivoBalancaDto type used for products, scoped by
        /// the caller's identity and a price table identifier.
        /// </summary>
        IEnumerable<ProdutoServicoGeradorArquivoBalancaDto> ObterKitsParaBalanca(IUsuarioIdentity usuarioIdentity, string idTabelaPreco);
    }
}
