/*
 * Turns each Marca into a MarcaConversao that carries its Id and Descricao. If a conversion fails,
 * the brand is logged and the error is rethrown with its Descricao in the message.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TalriBex.Framework.Errors;
using TalriBex.Framework.Models.Cadastros.Marcas;
using TalriBex.ServiceDbf.Objects.ProdutosEServicos;

namespace TalriBex.FrameworkDbf.Projections
{
    public static class MarcaProjection
    {
        public static IEnumerable<MarcaConversao> ProjectListModelAsConversao(this IEnumerable<Marca> marcas)
        {
            return marcas.Select(ProjectModelAsConversao).ToList();
        }

        private static MarcaConversao ProjectModelAsConversao(Marca marca)
        {
            try
            {
                var marcaConversao = new MarcaConversao();
                // The active flag is fixed at true for every brand.
                marcaConversao.SetarMarca(marca.Id, true, marca.Descricao);

                return marcaConversao;
            }
            catch (Exception ex)
            {
                ErrorInfo.GerarLog(marca);
                // The new message is the caught message followed by " - Descrição Marca - " and
                // the brand description.
                throw new Exception(string.Format("{0} - Descrição Marca - {1}", ex.Message, marca.Descricao), ex.InnerException);
            }
        }
    }
}
