/*
 * List view model for CFOP/return relations, specialising ListaReferencia with the DTO, the row
 * view model, the service contract and RelacaoCfopDevolucao. The constructor passes the base the
 * session, the names of the add and update views, the service, and the active and inactive entity
 * sources. The class also exposes the search tooltip text.
 */
using MelriRa.Application.Main.Dto.Cadastros.RelacoesCfopDevolucao;
using MelriRa.Distributed.Wcf.Main.Contracts.CadastrosModulo;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Module;
using Otus.Infraestrutura.Interfaces;
using Otus.Infraestrutura.ViewModels;
using Otus.Infraestrutura.ViewModels.Options;
using Otus.Modulo.RelacoesCfopDevolucao.Views;

namespace Otus.Modulo.RelacoesCfopDevolucao.ViewModels
{
    public class RelacaoCfopDevolucaoListaViewModel :
        ListaReferencia
            <RelacaoCfopDevolucaoDto, RelacaoCfopDevolucaoViewModel, IRelacaoCfopDevolucaoModuleService
                , RelacaoCfopDevolucao>
    {
        /// <summary>
        /// The add and update view names are taken with typeof(...).Name, the same keys
        /// RelacaoCfopDevolucaoModulo.Initialize registers. The views and the registration
        /// therefore stay in step when a class is renamed.
        /// </summary>
        public RelacaoCfopDevolucaoListaViewModel(
            ISessao sessao, IWService service, IEntityAtivos<RelacaoCfopDevolucaoDto, IRelacaoCfopDevolucaoModuleService> ativos,
            IEntityInativos<RelacaoCfopDevolucaoDto, IRelacaoCfopDevolucaoModuleService> inativos)
            : base(sessao, typeof (RelacaoCfopDevolucaoFichaAdicionarView).Name, typeof (RelacaoCfopDevolucaoFichaAtualizarView).Name,
                service, ativos, inativos)
        {
        }

        /// <summary>
        /// Constant text, rebuilt on each get; it describes the search to the user but is not read
        /// by any query code shown here.
        /// </summary>
        public string ToolTipPesquisa
        {
            get
            {
                return
                    "Aqui você pode pesquisar por: " +
                    "\nQualquer palavra da descrição da conta ou espécie";
            }
        }
    }
}
