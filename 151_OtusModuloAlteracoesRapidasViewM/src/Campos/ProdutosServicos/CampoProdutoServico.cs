/*
 * Defines the quick-change field for picking several products/services. It registers under the
 * ProdutoServico option and labels itself with that option's enum description. When its selection
 * parameter is used, it turns the chosen DTOs into a summary text and a list of their Ids.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos;
using CamposAlteracoesRapidas = MelriRa.Infrastructure.Crosscutting.Enum.AlteracoesRapidas.CamposAlteracoesRapidas.OpcaoCampoAlteracaoRapida;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Commands;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;

namespace Otus.Modulo.AlteracoesRapidas.ViewModels.Campos.ProdutosServicos
{
    public class CampoProdutoServico : CampoListaEntity
    {
        #region Construtores

        /// <summary>
        /// The field's integer code and its label both come from the same enum member, and true is
        /// passed as the base flag.
        /// </summary>
        public CampoProdutoServico()
            : base((int)CamposAlteracoesRapidas.ProdutoServico,
            HelperEnum.RetornarDescricao(CamposAlteracoesRapidas.ProdutoServico), true)
        { }

        #endregion

        #region Overrides

        public override ISelecaoCommandParameter CommandParameter
        {
            get
            {
                // Each read builds a new parameter object. Its callback receives the chosen
                // sequence of ProdutoServicoEmpresaDto.
                return new SelecaoCommandParameter<IEnumerable<ProdutoServicoEmpresaDto>>("ProdutoServicoListaView",
                    dto =>
                    {
                        // The summary text depends on the count. An empty sequence gives the 'none
                        // selected' message and one item gives the singular form. For example,
                        // three items give "3 produtos/serviços selecionados".
                        Informacao = !dto.Any() ? "Nenhum produto/serviço selecionado" : dto.Count() == 1 ? "1 produto/serviço selecionado" : string.Format("{0} produtos/serviços selecionados", dto.Count());
                        // Replaces Referencias with a new collection of the selected Ids rather
                        // than adding to the previous one.
                        Referencias = new ObservableCollection<string>(dto.Select(produtoServico => produtoServico.Id));
                    }, true);
            }
        }

        #endregion
    }
}
