/*
 * Declares the pre-sale movement contract over MovimentacaoDto. It adds next-number generation,
 * lookup of a waiting pre-sale by number, expired pre-sales at day close and at day opening,
 * merging, and listing waiting ones. Every member added here takes the user identity, and
 * synchronous and Task-returning members are mixed.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using MelriRa.Application.Main.Dto.Auxiliares.Restaurantes;
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Infrastructure.Crosscutting.Interfaces;

namespace MelriRa.Application.Core.Contracts.CadastrosModulo
{
    public interface IPreVendaAppService : IMovimentacaoAppService<MovimentacaoDto>, IAdicionarMovimentacaoEmpresaAppService<MovimentacaoDto>, IAtualizarMovimentacaoEmpresaAppService<MovimentacaoDto>, IEfetivarMovimentacaoEmpresaAppService<MovimentacaoDto>
    {
        long ProximoNumeroPreVenda(IUsuarioIdentity usuarioIdentity);
        Task<MovimentacaoDto> PesquisarPreVendaAguardandoPorNumero(long numero, IUsuarioIdentity usuarioIdentity);
        Task<IEnumerable<MovimentacaoDto>> ObterPrevendasExpiradasNoFechamentoDoDia(IUsuarioIdentity usuarioIdentity, DateTime dataMovimento);
        Task<IEnumerable<MovimentacaoDto>> ObterPrevendasExpiradasNaAberturaDia(IUsuarioIdentity usuarioIdentity, DateTime dataMovimento);
        /// <summary>
        /// Takes string identifiers, not the long numbers used by the merge and existence checks
        /// below.
        /// </summary>
        IEnumerable<MovimentacaoDto> ObterPreVendasPorNumero(IEnumerable<string> idsPreVendasMescladas, IUsuarioIdentity usuarioIdentity);
        /// <summary>
        /// Takes the pre-sale numbers to merge as long values and returns a sequence of
        /// MovimentacaoDto rather than a single movement.
        /// </summary>
        IEnumerable<MovimentacaoDto> MesclarPreVendas(bool isPaf, IEnumerable<long> numeroPreVendas, IUsuarioIdentity usuarioIdentity);
        bool VerificarExistenciaPreVendaAguardando(IEnumerable<long> numeroPreVendas, IUsuarioIdentity usuarioIdentity);
        /// <summary>
        /// The items are ItemPreVendaDto from the Auxiliares.Restaurantes namespace, which is why
        /// that namespace is imported.
        /// </summary>
        IEnumerable<ItemPreVendaDto> ObterPreVendasAguardando(IUsuarioIdentity usuarioIdentity);
    }
}
