using TalriBex.Framework.Errors;
using TalriBex.Framework.Models.Cadastros.Marcas;
using TalriBex.ServicesSic.Objects.Produtos;
using System.Collections.Generic;
using System.Linq;

namespace TalriBex.FrameworkSic.Projections
{
    /// <summary>
    /// Converts brands into the import model, and every brand is exported with the flag true.
    /// </summary>
    public static class MarcaProjection
    {
        /// <summary>
        /// Retorna a lista de marcas convertidas para o modelo JSON.
        /// </summary>
        /// <param name="marcas"></param>
        /// <returns></returns>
        public static IEnumerable<MarcaConversao> ProjectModelAsConversao(this IEnumerable<Marca> marcas)
        {
            return marcas.Select(marca => ProjectModelAsConversao(marca)).ToList();
        }

        /// <summary>
        /// Retorna a marca convertida para o modelo JSON.
        /// </summary>
        /// <param name="marca"></param>
        /// <returns></returns>
        private static MarcaConversao ProjectModelAsConversao(Marca marca)
        {
            try
            {
                MarcaConversao marcaConversao = new MarcaConversao();
                marcaConversao.SetarMarca(marca.Id, true, marca.Descricao);

                return marcaConversao;
            }
            catch (System.Exception ex)
            {
                // Unlike the other projections, a failure here is logged and then rethrown with
                // the brand id, so one bad brand aborts the whole list.
                ErrorInfo.GerarLog(marca);
                throw new System.Exception($"{ex.Message} - Id Marca - {marca.Id}", ex.InnerException);
            }
        }
    }
}
