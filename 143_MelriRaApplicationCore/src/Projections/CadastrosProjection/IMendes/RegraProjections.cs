/*
 * Maps each state-level ICMS rule from the IMendes client to a RegraDto. Numeric fields are copied
 * as they are, and text fields pass through ToStringEmptyWhenNull. The group projection uses the
 * collection method to fill GrupoRegraFiscalDto.Regras, and MorfarRegras later reads these DTOs to
 * build domain rules.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MelriRa.Application.Main.Dto.Cadastros.ConsultasProdutoIMendes;
using MelriRa.Infrastructure.Crosscutting.Helper;
using IMendesClient = MelriRa.Infrastructure.Crosscutting.Service.IMendes.Classes.Retorno.RegrasFiscais;

namespace MelriRa.Application.Core.Projections.CadastrosProjection.IMendes
{
    public static class RegraProjections
    {
        public static RegraDto ProjectedAsDto(this IMendesClient.Regra regra)
        {
            return new RegraDto
            {
                Uf = regra.uf.ToStringEmptyWhenNull(),
                Codigo = regra.codigo,
                PercentualIcms = regra.aliqicms,
                DataInicioVigencia = regra.dtVigIni ?? DateTime.MinValue,
                DataFimVigencia = regra.dtVigFin ?? DateTime.MinValue,
                Antecipado = regra.antecipado.ToStringEmptyWhenNull(),
                CfopCompra = regra.cfopCompra,
                CfopVenda = regra.cfopVenda,
                CodigoBeneficioFiscal = regra.codBenef.ToStringEmptyWhenNull(),
                Csosn = regra.csosn.ToStringEmptyWhenNull(),
                Cst = regra.cst.ToStringEmptyWhenNull(),
                Desonerado = regra.desonerado.ToStringEmptyWhenNull(),
                Excecao = regra.excecao.ToStringEmptyWhenNull(),
                Fcp = regra.fcp,
                IcmsDesonerado = regra.icmsdeson,
                MotivoIcmsDesonarado = regra.motdesicms,
                Iva = regra.iva,
                PercentualDiferimento = regra.pDifer,
                PercentualIcmsPdv = regra.pICMSPDV,
                PercentualIcmsSt = regra.aliqicmsst,
                ReducaoBaseCalculoIcms = regra.reducaobcicms,
                ReducaoBaseCalculoIcmsSt = regra.reducaobcicmsst,
                ReducaoBaseCalculoIcmsEfetivo = regra.pRedBCEfet,
                PercentualIcmsEfetivo = regra.pICMSEfet,
                Cest = regra.cest.ToStringEmptyWhenNull(),
                PercentualIsencao = regra.pIsencao,
                TributacaoEcf = TributacaoPdvHelper.ObterPorSimboloPdv(regra.simbPDV),
                FinalidadeRegraIMendes = regra.estd_finalidade.ToStringEmptyWhenNull(),
                AmparoLegal = regra.AmpLegal.ToStringEmptyWhenNull()
            };
        }

        public static IEnumerable<RegraDto> ProjectedAsCollectionDto(this IEnumerable<IMendesClient.Regra> regras)
        {
            // Only non-empty input reaches Select, whose projection waits until the caller
            // enumerates. The group projection forces it right away by wrapping the result in a
            // List.
            var regrasLista = regras.ToListEmptyWhenNull();

            if (!regrasLista.Any())
                return Enumerable.Empty<RegraDto>();

            return regrasLista.Select(ProjectedAsDto);
        }
    }
}
