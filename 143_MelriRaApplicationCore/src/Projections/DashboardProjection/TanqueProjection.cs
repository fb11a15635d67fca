/*
 * Projects a fuel tank into the DigiWeb tank payload. Morfar looks up the tank's owning company
 * among the supplied companies and adds up the stock balance reachable through the tank's pumps
 * and nozzles. It then fills the DigiWeb builder with capacity, description, number, current
 * stock, external code, active flag and the company's DigiWeb code.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MongoDB.Bson;
using MelriRa.Domain.Core;


using MelriRa.Domain.Main.Aggregates.CadastrosAgg.PostosCombustiveis;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Juridicas.Emitentes;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Estoques;
using MelriRa.Application.Core.Projections.CadastrosProjection.ProdutosServicos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Produtos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Servicos;




using MelriRa.Infrastructure.Crosscutting.Service.DigiWeb.Classes;

namespace MelriRa.Application.Core.Projections.DashboardProjection
{
    public static class  TanqueProjection
    {
        /// <summary>
        /// Expects empresas to hold the company whose Id equals tank.EmpresaReferencia, because
        /// that company's DigiWebExternalCode becomes the payload's company id.
        /// </summary>
        public static TanqueDigiWeb Morfar(this Tanque tanque, IEnumerable<Emitente> empresas)
        {
            var empresa = empresas.FirstOrDefault(x => x.Id.Equals(tanque.EmpresaReferencia));
            
            // OfType drops nozzles whose product is not a ProdutoEmpresa. Grouping by stock Id and
            // balance makes a stock shared by several nozzles count once: two nozzles on stock A
            // (500) plus one on stock B (300) sum to 800, not 1300.
            var quantidadeEmEstoque = tanque
                .Bombas
                .SelectMany(bomba => bomba.Bicos, (bomba, bico) => bico.ProdutoEmpresa)
                .OfType<ProdutoEmpresa>()
                .Select(produto => produto.Estoque)
                .ToListEmptyWhenNull()
                .GroupBy(g => new
                {
                    g.Id, 
                    g.QuantidadeSaldo
                })
                .Sum(item => item.Key.QuantidadeSaldo);

            // Capacity and current stock pass through TruncarValor with 4 decimal places, and the
            // description through CopiarTexto with a limit of 150.
            return  TanqueDigiWeb.Criar()
                .Comcapacidade(HelperDecimal.TruncarValor(tanque.CapacidadeNominal, 4))
                .Comdescricao(HelperString.CopiarTexto(tanque.Descricao, 150))
                .Comnumero(tanque.Numero)
                .Comestoque_atual(HelperDecimal.TruncarValor(quantidadeEmEstoque, 4))
                .ComExternalCode(tanque.Id.ToStringEmptyWhenDefault())
                .ComAtivo(tanque.Ativo)
                .ComEmpresaId(empresa.DigiWebExternalCode);
            
        }
        
    }
}
