/*
 * Builds Sintegra type 70 records from two kinds of freight document: a CTRC movement, described
 * from its issuer's side, and an electronic transport document, described from its service taker's
 * side. Each public extension method asks the register 10 of the given SintegraDefault for a new
 * record, fills it from the document, and adds it back to that same register 10. ICMS base and
 * value fall back to 0.00 when the tax data does not convert to the taxed type. Two private
 * helpers map freight mode and document type to enum values.
 */
using System;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesEstadual.Percentuais.Interfaces;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Entradas.CsTRCs;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.PessoasHistorico;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Model;
using MelriRa.Infrastructure.Crosscutting.Sintegra.Classes;
using System.Runtime.CompilerServices;
using MelriRa.Infrastructure.Crosscutting.Sintegra.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Sintegra.Types;
using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.Municipios;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.ConhecimentosTransporteEletronico;

namespace MelriRa.Domain.Main.Services.AuxiliaresSer.ArquivosSintegra
{
    public static class ArquivoSintegraRegistro70
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void GerarRegistro70(this MovimentacaoCtrc movimentacaoCtrc, SintegraDefault sintegra)
        {
            IRegistro70 registro70 = (IRegistro70)sintegra.Registro10.CriarRegistro70();
            string siglaUf = movimentacaoCtrc.Emissor.EnderecoPrincipal.ObterSiglaUf();

            registro70.Cnpj = movimentacaoCtrc.Emissor.CpfCnpj;
            registro70.InscricaoEstadual = movimentacaoCtrc.Emissor.Ie;

            // Only for an issuer in MG whose IE is present, non-empty and not "ISENTO" in any
            // letter case is the IE passed through PreencherComCaractereEsquerda(13, '0'). In
            // every other case the raw IE is kept, the same value set just above.
            if (siglaUf != null && siglaUf.Equals("MG") && movimentacaoCtrc.Emissor.Ie != null && movimentacaoCtrc.Emissor.Ie.ToUpper() != "ISENTO" && !movimentacaoCtrc.Emissor.Ie.IsNullOrEmpty())
                registro70.InscricaoEstadual = movimentacaoCtrc.Emissor.Ie.PreencherComCaractereEsquerda(13, '0');
            else
                registro70.InscricaoEstadual = movimentacaoCtrc.Emissor.Ie;

            // The UF is read from the municipality's state, not taken from siglaUf, though both
            // come from the main address.
            registro70.UnidadeDaFederacao = movimentacaoCtrc.Emissor.EnderecoPrincipal.Municipio.Uf.Sigla;
            registro70.DataDeEmissaoUtilizacao = movimentacaoCtrc.DataUtilizacao;
            registro70.Modelo = movimentacaoCtrc.Modelo.Modelo;
            registro70.Serie = movimentacaoCtrc.Serie;
            registro70.Subserie = movimentacaoCtrc.Subserie;
            registro70.Numero = movimentacaoCtrc.Numero;
            registro70.Cfop = movimentacaoCtrc.OperacaoFiscal.Cfop.Codigo;
            registro70.ValorTotalDoDocumentoFiscal = movimentacaoCtrc.Total;
            // HelperObject.To runs once for each field. When it yields null, the null-conditional
            // and ?? turn both base and ICMS into 0.00.
            registro70.BaseDeCalculoDoIcms = HelperObject.To<IPercentualTributado>(movimentacaoCtrc.Percentual)?.ValorBaseCalculo ?? 0.00m;
            registro70.ValorDoIcms = HelperObject.To<IPercentualTributado>(movimentacaoCtrc.Percentual)?.Valor ?? 0.00m;
            // Only this CTRC path fills the exempt and other totals and the subseries. The
            // electronic-document path leaves them unset.
            registro70.IsentaOuNaoTributada = movimentacaoCtrc.TotalIsento;
            registro70.Outras = movimentacaoCtrc.TotalOutras;
            registro70.CiffobOutros = movimentacaoCtrc.ModalidadeFrete.ObterModalidadeDoFrete();
            registro70.Situacao = movimentacaoCtrc.Situacao;

            sintegra.Registro10.AdicionarRegistro70(registro70);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static ModalidadeDoFrete ObterModalidadeDoFrete(this CodigoDescricao modalidadeFrete)
        {
            // Code 0 maps to CIF and 1 to FOB. Any other code, such as 2 or 9, maps to Outros.
            int modalidade = modalidadeFrete.Codigo;

            if (modalidade == 0) return ModalidadeDoFrete.CIF;

            if (modalidade == 1) return ModalidadeDoFrete.FOB;

            return ModalidadeDoFrete.Outros;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void GerarRegistro70(this ConhecimentoTransporteEletronico ct, SintegraDefault sintegra)
        {
            IRegistro70 registro70 = (IRegistro70)sintegra.Registro10.CriarRegistro70();
            // Identity fields come from the taker returned by ObterTomador, not the issuer, and
            // its IE is copied without the MG handling.
            PessoaHistorico tomador = ct.ObterTomador();

            registro70.Cnpj = tomador.CpfCnpj;
            registro70.InscricaoEstadual = tomador.Ie;
            registro70.UnidadeDaFederacao = tomador.EnderecoPrincipal.Municipio.Uf.Sigla;
            registro70.DataDeEmissaoUtilizacao = ct.DataHoraEmissao;
            // The model is always "57" here, and Numero is narrowed to int by the cast.
            registro70.Modelo = "57";
            registro70.Serie = ct.Serie;
            registro70.Numero = (int)ct.Numero;
            registro70.Cfop = ct.OperacaoFiscal.Cfop.Codigo;
            registro70.ValorTotalDoDocumentoFiscal = ct.ValorPrestacaoServico;
            registro70.BaseDeCalculoDoIcms = HelperObject.To<ImpostoTributado>(ct.Imposto)?.ValorBaseCalculoIcms ?? 0.00m;
            registro70.ValorDoIcms = HelperObject.To<ImpostoTributado>(ct.Imposto)?.ValorIcms ?? 0.00m;
            // Freight mode is always CIF on this path, unlike the code-based mapping used for
            // CTRCs.
            registro70.CiffobOutros = ModalidadeDoFrete.CIF;
            // A situation code of 4 gives Cancelado regardless of type. Otherwise a Complementar
            // type gives Complementar, and any other type gives Normal.
            registro70.Situacao = ct.Situacao.Codigo == 4 ? SituacaoCtrc.Cancelado : ct.Tipo.ObterSituacao();

            sintegra.Registro10.AdicionarRegistro70(registro70);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static SituacaoCtrc ObterSituacao(this TipoCte tipo) => tipo == TipoCte.Complementar ? SituacaoCtrc.Complementar : SituacaoCtrc.Normal;
    }
}
