/*
 * Builds composition records (Registro0130) for a company product. Only products of type
 * ComposicaoEmpresa produce records, one for each component whose referenced product can be
 * resolved. The builder is prepared with Criar and ComProdutoServicoEmpresa before
 * CriarRegistro0130 is called.
 */
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Produtos;
using MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.Dominio.Classes;
using MelriRa.Infrastructure.Crosscutting.Helper;
using System.Collections.Generic;
using System.Linq;

namespace MelriRa.Domain.Main.Services.AuxiliaresSer.ArquivosContabilidade.Dominio.Builders
{
    public class Registro0130Builder
    {
        public virtual ProdutoServicoEmpresa ProdutoServicoEmpresa { get; protected set; }

        private Registro0130Builder()
        {
            ProdutoServicoEmpresa = new ProdutoServicoEmpresa();
        }

        private Registro0130Builder(ProdutoServicoEmpresa produtoservicoempresa)
        {
            ProdutoServicoEmpresa = produtoservicoempresa;
        }

        protected virtual Registro0130Builder Build()
        {
            return new Registro0130Builder(ProdutoServicoEmpresa);
        }

        public static Registro0130Builder Criar()
        {
            return new Registro0130Builder();
        }

        public virtual Registro0130Builder ComProdutoServicoEmpresa(ProdutoServicoEmpresa produtoservicoempresa)
        {
            ProdutoServicoEmpresa = produtoservicoempresa;

            return Build();
        }

        public virtual IEnumerable<Registro0130> CriarRegistro0130()
        {
            // Any product that is not a composition yields an empty sequence rather than null.
            if (ProdutoServicoEmpresa.IsNot<ComposicaoEmpresa>())
                return Enumerable.Empty<Registro0130>();

            // Each component's product is looked up through the ArquivoDominioBuilder singleton,
            // and components whose lookup returns null are dropped. The loss percentage is fixed
            // at zero, validity starts at the composite's inclusion date, and no end date is set.
            var query =
                            from c in ProdutoServicoEmpresa.To<ComposicaoEmpresa>().Composicao.Componentes
                            let p = ArquivoDominioBuilder.GetInstance().ActionObterProdutoServicoPorId(c.ProdutoReferencia)
                            where !p.IsNull()
                            select Registro0130.Criar()
                                .ComCodigoProduto(p.CodigoInterno)
                                .ComQuantidade(c.Quantidade)
                                .ComSiglaUnidadeMedida(p.UnidadeMedida.Sigla)
                                .ComPercentualPerda(0M)
                                .ComDataInicioVigencia(ProdutoServicoEmpresa.DataInclusao)
                                .ComDataFimVigencia(null);

            // Materializing the results runs each lookup once, here, rather than again each time
            // the caller enumerates the sequence.
            return query.ToList();
        }
    }
}
