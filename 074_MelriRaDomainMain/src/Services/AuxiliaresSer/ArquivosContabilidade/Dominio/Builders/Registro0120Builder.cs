/*
 * Builds the unit-of-measure records (Registro0120) for one company product. A caller first gets a
 * builder from Criar, attaches the product with ComProdutoServicoEmpresa, and then calls
 * CriarRegistro0120. That method also registers the product's units through Registro0150Builder.
 * It returns one record for the commercial unit, plus a second one for the taxable unit when that
 * unit is present and has a different abbreviation.
 */
using System;
using System.Collections.Generic;
using MelriRa.Domain.Core;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.Dominio.Classes;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.UnidadesMedida;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos;

namespace MelriRa.Domain.Main.Services.AuxiliaresSer.ArquivosContabilidade.Dominio.Builders
{
    public class Registro0120Builder
    {
        public virtual ProdutoServicoEmpresa ProdutoServicoEmpresa { get; protected set; }

        private Registro0120Builder()
        {
            ProdutoServicoEmpresa = new ProdutoServicoEmpresa();
        }

        private Registro0120Builder(ProdutoServicoEmpresa produtoservicoempresa)
        {
            ProdutoServicoEmpresa = produtoservicoempresa;
        }

        /// <summary>
        /// Returns a new builder that shares the same ProdutoServicoEmpresa reference, so the
        /// builder it was called on keeps the assigned product as well.
        /// </summary>
        protected virtual Registro0120Builder Build()
        {
            return new Registro0120Builder(ProdutoServicoEmpresa);
        }

        public static Registro0120Builder Criar()
        {
            return new Registro0120Builder();
        }

        public virtual Registro0120Builder ComProdutoServicoEmpresa(ProdutoServicoEmpresa produtoservicoempresa)
        {
            ProdutoServicoEmpresa = produtoservicoempresa;

            return Build();
        }

        public virtual IEnumerable<Registro0120> CriarRegistro0120()
        {
            // Both units come from ProdutoServico, so that navigation must be populated before
            // this method is called.
            var unidademedida = ProdutoServicoEmpresa.ProdutoServico.UnidadeMedida;
            var unidademedidatributavel = ProdutoServicoEmpresa.ProdutoServico.UnidadeMedidaTributavel;

            // Both units are passed to Registro0150Builder before the null and duplicate check
            // below, so the taxable unit is passed even when it is null or equals the commercial
            // unit.
            Registro0150Builder.Criar().ComUnidadeMedida(unidademedida).AdicionarRegistro0150();
            Registro0150Builder.Criar().ComUnidadeMedida(unidademedidatributavel).AdicionarRegistro0150();
            

            var registros = new List<Registro0120>()
            {
                Registro0120.Criar()
                .ComFatorConversao(1M)
                .ComSiglaUnidadeComercializada(unidademedida.Sigla)
            };

            // For example, commercial "UN" with taxable "UN" gives one record with factor 1, while
            // taxable "CX" with factor 12 adds a second record with factor 12.
            if (unidademedidatributavel.IsNull() || unidademedidatributavel.Sigla.Equals(unidademedida.Sigla))
                return registros;


            registros.Add(
                Registro0120.Criar()
                .ComFatorConversao(ProdutoServicoEmpresa.ProdutoServico.FatorUnidadeMedidaTributavel)
                .ComSiglaUnidadeComercializada(unidademedidatributavel.Sigla)
                );


            return registros;
        }
    }


}
