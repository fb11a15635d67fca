/*
 * Turns one inventory item into two Sintegra records: a Registro74 for the stock position and a
 * Registro75 describing the product. Both are created by, filled from and added back to the same
 * sintegra.Registro10, so each call appends one of each. The state and the file period come from
 * that Registro10 rather than from the item.
 */
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesEstadual.Percentuais.Interfaces;
using MelriRa.Domain.Main.Services.AuxiliaresSer.ArquivosInventario;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Sintegra.Classes;
using MelriRa.Infrastructure.Crosscutting.Sintegra.ElementosSintegra;
using MelriRa.Infrastructure.Crosscutting.Sintegra.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Sintegra.Types;
using System.Runtime.CompilerServices;

namespace MelriRa.Domain.Main.Services.AuxiliaresSer.ArquivosSintegra
{
    public static class ArquivoSintegraRegistro74
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void GerarRegistro74(this InventarioItem inventarioItem,
            Inventario inventario, SintegraDefault sintegra)
        {
            IRegistro74 registro74;
            IRegistro75 registro75;
            //ARQUIVO SINTEGRA => REGISTRO 74
            registro74 = (IRegistro74)sintegra.Registro10.CriarRegistro74();
            registro74.DataDoInventario = inventario.Data;
            registro74.CodigoDoProduto = inventarioItem.CodigoInterno;
            registro74.Quantidade = inventarioItem.Quantidade;
            registro74.ValorDoProduto = inventarioItem.Total;
            // The possession code is the same for every item: third-party goods held at the
            // company.
            registro74.CodigoDePosseDasMercadoriasInventariadas = IndicadorDePropriedade.MercadoriaDeTerceirosEmEmpresa;
            registro74.UfDoPossuidorProprietario = sintegra.Registro10.UnidadeDaFederacao;
            sintegra.Registro10.AdicionarRegistro74(registro74);
            //ARQUIVO SINTEGRA => REGISTRO 75
            registro75 = (IRegistro75)sintegra.Registro10.CriarRegistro75();
            // Registro75 spans the whole file period of Registro10, not the single inventory date
            // used in Registro74.
            registro75.DataInicial = sintegra.Registro10.DataInicial;
            registro75.DataFinal = sintegra.Registro10.DataFinal;
            registro75.CodigoDoProdutoOuServico = inventarioItem.CodigoInterno;
            registro75.Id = inventarioItem.ProdutoEmpresa.Id.ToString();
            registro75.CodigoNcm = inventarioItem.ProdutoEmpresa.NcmNbs.Codigo;
            registro75.Descricao = inventarioItem.Descricao.RemoverCaracteresNaoImprimiveis();
            registro75.UnidadeDeMedidaDeComercializacao = inventarioItem.UnidadeMedida;
            registro75.CodigoDeBarra = inventarioItem.CodigoBarras;
            registro75.AliquotaDoIcms = inventarioItem.Aliquota;
            registro75.AliquotaDoIpi = inventarioItem.AliquotaIpi;
            // PercentualNaoContrinuinte is converted twice, once as a base-reduction percentage
            // and once as a substitution-tax percentage. A null result from either conversion
            // writes 0 to the matching field.
            var percentualNaoContribuinte = inventarioItem.PercentualNaoContrinuinte.To<IPercentualReducaoBaseCalculo>();
            registro75.PercentualReducaoBaseCalculoIcms = percentualNaoContribuinte == null ? 0 :
                percentualNaoContribuinte.PercentualReducaoBaseCalculo;
            var percentualSubstituicaoTributaria = inventarioItem.PercentualNaoContrinuinte.To<IPercentualSubstituicaoTributaria>();
            registro75.PercentualBaseCalculoIcmsSubstituicaoTributaria = percentualSubstituicaoTributaria == null ? 0 :
                percentualSubstituicaoTributaria.PercentualBaseCalculoSt;
            // Like Registro74, the record is added only after all of its fields are set.
            sintegra.Registro10.AdicionarRegistro75(registro75);
        }
    }
}
