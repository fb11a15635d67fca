/*
 * Creates an iFood option group for a company product only when that product has none with the
 * same iFood id yet, with one method for the regular catalog and one for the quick menu. Each
 * method looks up the product's existing groups, checks them for a matching IdIfood and, if none
 * matches, builds a new group with a fluent factory and adds it asynchronously. The result is true
 * only when a group was added.
 */
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Cardapios;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.MenusRapido;
using MelriRa.Infrastructure.Crosscutting.Service.ApiIfood.Classes.V1_0.Categories;
using MongoDB.Bson;
using System;
using System.Linq;
using System.Threading.Tasks;
using MelriRa.Domain.Core;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Enum;

namespace MelriRa.Domain.Main.Services.MovimentacoesSer
{
    public partial class ApiIfoodRemapeamento
    {
        public async Task<bool> CriarGrupoOption(string idIfood, ObjectId produtoEmpresa, bool adicional)
        {
            // The lookup is limited to groups of this product, so the same iFood id under another
            // product does not stop creation.
            if (!RgQXr7qPZg
                .Find(IfoodOptionGroupSpecifications.PorProdutoEmpresaReferencia(
                    EntityBaseSpecification<IfoodOptionGroup>.All(), produtoEmpresa)).Any(x => x.IdIfood == idIfood))
            {
                await a56Xy25uQ5.AddAsync(
                    FluentFactory<IfoodOptionGroupFactory>.Init()
                        .SetarIdIfood(idIfood)
                        .SetarProdutoEmpresaReferencia(produtoEmpresa)
                        .Criar(adicional));
                return true;
            }
            return false;
        }

        public async Task<bool> CriarGrupoOptionRapido(string idIfood, ObjectId produtoEmpresa, bool adicional)
        {
            if (!eEnXewPH7x
                .Find(IfoodOptionGroupMenuRapidoSpecifications.PorProdutoEmpresaReferencia(
                    EntityBaseSpecification<IfoodOptionGroupMenuRapido>.All(), produtoEmpresa)).Any(x => x.IdIfood == idIfood))
            {
                await e3nXIsmKoo.AddAsync(
                    FluentFactory<IfoodOptionGroupMenuRapidoFactory>.Init()
                        .SetarIdIfood(idIfood)
                        .SetarProdutoEmpresaReferencia(produtoEmpresa)
                        .Criar(adicional ? TipoGrupoMenu.Adicional : TipoGrupoMenu.Complementos));
                return true;
            }
            return false;
        }

    }
}
