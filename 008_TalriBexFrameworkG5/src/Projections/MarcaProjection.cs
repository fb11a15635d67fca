/*
 * Converts Marca models to MarcaConversao objects with Id, active flag and description, and logs
 * and rethrows with the Id on any failure.
 */
using TalriBex.Framework.Errors;
using TalriBex.Framework.Models.Cadastros.Marcas;
using TalriBex.ServiceG5.Objects.Marcas;
using System;
using System.Collections.Generic;
using System.Linq;

namespace TalriBex.FrameworkG5.Projections
{
    public static class MarcaProjection
    {
        public static IEnumerable<MarcaConversao> ProjectModelAsConversao(this IEnumerable<Marca> marcas)
        {
            // Inside the lambda the argument is a single Marca, so overload resolution picks the
            // private method rather than this extension. ToList runs all conversions immediately.
            return marcas.Select(marca => { return ProjectModelAsConversao(marca); }).ToList();
        }

        private static MarcaConversao ProjectModelAsConversao(Marca marca)
        {
            try
            {
                var marcaConversao = new MarcaConversao();

                marcaConversao.SetarMarca(marca.Id, marca.Ativo, marca.Descricao);

                return marcaConversao;
            }
            catch(Exception ex)
            {
                ErrorInfo.GerarLog(marca);
                throw new Exception(string.Format("{0} - Id Marca - {1}", ex.Message, marca.Id), ex.InnerException);
            }
        }
    }
}
