/*
 * Collects a label layout piece by piece. SetarEtiquetaConfiguracao fills the header,
 * SetarEtiqueta and SetarPagina each replace a size object, and AdicionarCampo appends one
 * CampoEtiqueta per call. The setters can run in any order, and the label and page stay their Null
 * objects until they are set.
 */
using System.Collections.Generic;
using TalriBex.Framework.Models.Enums.Etiquetas;
using TalriBex.Framework.Models.Etiquetas.Objects;

namespace TalriBex.Framework.Models.Etiquetas
{
    /// <summary>
    /// A label layout: the label's and the page's sizes, where its data comes from (a TipoOrigemDado
    /// number) and its fields.
    /// </summary>
    public class EtiquetaConfiguracaoConversao
    {
        public void SetarEtiquetaConfiguracao(int id, bool ativo, string descricao, int origemDado)
        {
            Id = id;
            Ativo = ativo;
            Descricao = descricao;
            // The cast to TipoOrigemDado checks nothing, so a number with no matching member is
            // kept unchanged.
            OrigemDado = (TipoOrigemDado) origemDado;
        }

        public void SetarEtiqueta(decimal altura, decimal largura)
        {
            // Each call builds a new Etiqueta that replaces the current one, so only the last
            // call's sizes remain.
            Etiqueta = new Etiqueta(altura, largura);
        }

        public void SetarPagina(decimal altura, decimal largura, int colunas, decimal margemDireita, decimal margemEsquerda,
            decimal margemInferior, decimal margemSuperior)
        {
            Pagina = new Pagina(altura, largura, colunas, margemDireita, margemEsquerda, margemInferior, margemSuperior);
        }

        public void AdicionarCampo(byte[] imagem, string texto, string fonte, decimal tamanhoFonte, string cor, bool negrito,
            bool quebraLinha, int angulo, string alinhamento, decimal largura, decimal altura, decimal posicaoX, decimal posicaoY,
            int tipoDoCampo, string padraoBarras, int casasDecimais, float opacidade, string orientacaoCodigoBarra)
        {
            // Fields are appended in call order and are never merged, so two calls with the same
            // values give two fields.
            Campos.Add(new CampoEtiqueta(imagem, texto, fonte, tamanhoFonte, cor, negrito, quebraLinha, angulo, alinhamento, largura,
                altura, posicaoX, posicaoY, tipoDoCampo, padraoBarras, casasDecimais, opacidade, orientacaoCodigoBarra));
        }

        public int Id { get; private set; }
        public bool Ativo { get; private set; }
        public string Descricao { get; private set; }
        public TipoOrigemDado OrigemDado { get; private set; }
        /// <summary>
        /// Starts as a Null object, so the label can be read before SetarEtiqueta runs; Pagina
        /// works the same way.
        /// </summary>
        public Etiqueta Etiqueta { get; private set; } = new EtiquetaNull();
        public Pagina Pagina { get; private set; } = new PaginaNull();
        /// <summary>
        /// The list object itself is never replaced; it starts empty and only grows.
        /// </summary>
        public IList<CampoEtiqueta> Campos { get; } = new List<CampoEtiqueta>();
    }
}
