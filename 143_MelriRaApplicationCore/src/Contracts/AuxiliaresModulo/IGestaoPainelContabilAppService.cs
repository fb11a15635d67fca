/*
 * Declares accounting-panel operations. It offers an asynchronous search of
 * ObjetoZenrizoContabilDto by inclusion date range, a synchronous reset of items to
 * not-synchronized by reference, and saving and listing the user's history of generated files.
 */
using MelriRa.Application.Main.Dto.Auxiliares.GestaoPainelContabil;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace MelriRa.Application.Core.Contracts.AuxiliaresModulo
{
    public interface IGestaoPainelContabilAppService
    {
        Task<IEnumerable<ObjetoZenrizoContabilDto>> PesquisarPorDataInclusao(DateTime dataInicial, DateTime dataFinal, IUsuarioIdentity usuarioIdentity);
        /// <summary>
        /// Takes plain reference strings and no user identity, unlike the other members.
        /// </summary>
        void SetarNaoSincronizado(IEnumerable<string> referencias);
        Task SalvarHistoricoArquivo(ArquivoZenrizoContabilDto arquivoZenrizoContabilDto, IUsuarioIdentity usuarioIdentity);
        Task<IEnumerable<ArquivoZenrizoContabilDto>> ObterHistoricoArquivos(IUsuarioIdentity usuarioIdentity);
    }
}
