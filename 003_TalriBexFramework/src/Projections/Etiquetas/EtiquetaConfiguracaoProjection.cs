/*
 * Builds a domain EtiquetaConfiguracao from an EtiquetaConfiguracaoConversao by nesting builders.
 * The label size and the page layout are each built first and then handed to the configuration
 * builder, and the fields come from CampoEtiquetaProjection.MorfarCollection. The data-origin enum
 * is turned into an origin object only so its Codigo can be read. The company reference comes from
 * the shared InformacaoPadrao state rather than from the input.
 */
using TalriBex.Framework.Models.Enums.Etiquetas;
using TalriBex.Framework.Models.Etiquetas;
using TalriBex.Framework.Services.Dados;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Etiquetas;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Model.OrigensDadosEtiqueta;

namespace TalriBex.Framework.Projections.Etiquetas
{
    public static class EtiquetaConfiguracaoProjection
    {
        public static EtiquetaConfiguracao RetornaObjetoEtiquetaConfiguracao(this EtiquetaConfiguracaoConversao etiquetaConfiguracaoConversao)
        {
            // Etiqueta, Pagina and Campos are dereferenced directly, so a conversion missing any
            // of them fails with NullReferenceException. The same happens if
            // InformacaoPadrao.EmpresaSelecionada is null when this runs.
            var etiquetaConfiguracaoModel = FluentFactory<EtiquetaConfiguracaoFactory>.Init()
                                              .SetarAtivo(etiquetaConfiguracaoConversao.Ativo)
                                              .SetarDescricao(etiquetaConfiguracaoConversao.Descricao)
                                              .SetarCodigoOrigemDado(RetornaOrigemDadosEtiqueta(etiquetaConfiguracaoConversao.OrigemDado).Codigo)
                                              .SetarEtiqueta(FluentFactory<EtiquetaFactory>.Init()
                                                    .SetarAltura(etiquetaConfiguracaoConversao.Etiqueta.Altura)
                                                    .SetarLargura(etiquetaConfiguracaoConversao.Etiqueta.Largura)
                                                    .Criar())
                                              .SetarPagina(FluentFactory<PaginaFactory>.Init()
                                                    .SetarAltura(etiquetaConfiguracaoConversao.Pagina.Altura)
                                                    .SetarLargura(etiquetaConfiguracaoConversao.Pagina.Largura)
                                                    .SetarColunas(etiquetaConfiguracaoConversao.Pagina.Colunas)
                                                    .SetarMargemDireita(etiquetaConfiguracaoConversao.Pagina.MargemDireita)
                                                    .SetarMargemEsquerda(etiquetaConfiguracaoConversao.Pagina.MargemEsquerda)
                                                    .SetarMargemInferior(etiquetaConfiguracaoConversao.Pagina.MargemInferior)
                                                    .SetarMargemSuperior(etiquetaConfiguracaoConversao.Pagina.MargemSuperior)
                                                    .Criar())
                                              .AdicionarCampos(
                                                    CampoEtiquetaProjection.MorfarCollection(etiquetaConfiguracaoConversao.Campos))
                                              .SetarEmpresaReferencia(InformacaoPadrao.EmpresaSelecionada.Id.ToString())
                                              .Criar();

            return etiquetaConfiguracaoModel;
        }

        /// <summary>
        /// Only Pessoa maps to OrigemDadosPessoa, and every other TipoOrigemDado value falls to
        /// OrigemDadosProduto, including any value added to the enum later.
        /// </summary>
        private static OrigemDadosEtiqueta RetornaOrigemDadosEtiqueta(TipoOrigemDado tipoOrigemDado)
        {
            // The cast gives both branches of the conditional the shared OrigemDadosEtiqueta type,
            // which C# needs because the two concrete classes differ.
            return tipoOrigemDado == TipoOrigemDado.Pessoa ? (OrigemDadosEtiqueta) new OrigemDadosPessoa() : new OrigemDadosProduto();
        }
    }
}
