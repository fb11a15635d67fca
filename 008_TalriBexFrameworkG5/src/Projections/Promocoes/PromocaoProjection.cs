/*
 * Keeps promotions whose final validity date is today or later and turns each into a conversion
 * object carrying its header fields and one entry per promotion item.
 */
using TalriBex.Framework.Errors;
using TalriBex.Framework.Models.Cadastros.Promocoes;
using TalriBex.ServiceG5.Objects.Promocoes;
using System;
using System.Collections.Generic;
using System.Linq;

namespace TalriBex.FrameworkG5.Projections.Promocoes
{
    public static class PromocaoProjection
    {
        /// <summary>
        /// Only the date part is compared, so a promotion ending today is kept. The query is lazy,
        /// so today's date is read when the result is enumerated, not when this method is called.
        /// </summary>
        public static IEnumerable<PromocaoConversao> ProjectListModelAsConversao(this IEnumerable<Promocao> promocoes) =>
            promocoes.Where(p => p.DataVigenciaFinal.Date >= DateTime.Now.Date).Select(ProjectModelAsConversao);

        private static PromocaoConversao ProjectModelAsConversao(this Promocao promocao)
        {
            try
            {
                PromocaoConversao promocaoConversao = new PromocaoConversao();

                promocaoConversao.SetarPromocao(promocao.Id, promocao.Ativo, promocao.Descricao, promocao.DataVigenciaInicial, promocao.DataVigenciaFinal);

                foreach (var item in promocao.PromocaoItens)
                {
                    promocaoConversao.AdicionarItemPromocao(item.ProdutoEServicoEmpresaId, item.PrecoPromocional);
                }

                return promocaoConversao;
            }
            catch (Exception ex)
            {
                // The source promotion is logged before rethrowing, and its Id is appended to the
                // new exception's message.
                ErrorInfo.GerarLog(promocao);
                throw new Exception($"{ex.Message} - Id Promoção - {promocao.Id}", ex.InnerException);
            }
        }
    }
}
