/*
 * Extends the electronic fiscal document with per-item tax totals, a few observation and reference
 * properties, and its access key. Each total is recomputed on every read by casting the items'
 * PercentualTributado to a tax interface and summing one value, so nothing is cached. The
 * intermediary indicator is likewise derived from whether an IntermediadorTransacao is set.
 * GerarChaveAcesso builds a key from the issuing company, date, model, series, number and emission
 * type, while SetarChaveAcesso takes a key given from outside. Both copy a non-empty key into
 * CodigoBarras.
 */
using MelriRa.Domain.Main.Aggregates.CadastrosAgg;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Itens;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.PessoasHistorico;
using MelriRa.Infrastructure.Crosscutting.Enum.DocumentosFiscaisEletronicos;
using MelriRa.Infrastructure.Crosscutting.Enum.Movimentacoes;
using MelriRa.Infrastructure.Crosscutting.Extensions;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Serialization.Interfaces;
using System;
using System.Linq;
using MelriRa.Infrastructure.Crosscutting.Enum.CadastrosAuxiliares;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesEstadual.Percentuais.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Model.SituacoesMovimentacao;

namespace MelriRa.Domain.Main.Aggregates.MovimentacoesAgg
{
    public abstract partial class DocumentoFiscalEletronico : NotaFiscal, IDocumentoFiscalEletronico, IMovimentacaoIndicadorOperacaoConsumidorFinal, IMovimentacaoIndicadorPresencaComprador
    {
        /// <summary>
        /// OfType already skips null values, so items without a PercentualTributado add nothing
        /// here or in the totals below, and an empty item list sums to 0.
        /// </summary>
        public virtual decimal TotalIcmsUfDestinatario { get { return Itens.OfType<IItemDocumentoFiscalProduto>().Where(x => x.PercentualTributado != null).Select(x => x.PercentualTributado).OfType<IPercentualFundoCombatePobreza>().Sum(x => x.ValorIcmsOperacaoDestinatario); } }
        public virtual decimal TotalIcmsUfRemetente { get { return Itens.OfType<IItemDocumentoFiscalProduto>().Select(x => x.PercentualTributado).OfType<IPercentualFundoCombatePobreza>().Sum(x => x.ValorIcmsOperacaoRemetente); } }
        public virtual decimal ValorTotalFundoCombatePobrezaInterno { get { return Itens.OfType<IItemDocumentoFiscalProduto>().Select(x => x.PercentualTributado).OfType<IPercentualTributado>().Sum(x => x.ValorIcmsFundoCombatePobreza); } }
        public virtual decimal ValorTotalFundoCombatePobrezaStInterno { get { return Itens.OfType<IItemDocumentoFiscalProduto>().Select(x => x.PercentualTributado).OfType<IPercentualSubstituicaoTributaria>().Sum(x => x.ValorIcmsSubstituicaoTributariaFundoCombatePobreza); } }
        public virtual decimal ValorTotalFundoCombatePobrezaRetidoInterno { get { return Itens.OfType<IItemDocumentoFiscalProduto>().Select(x => x.PercentualTributado).OfType<IPercentualCobradoAnteriormentePorSubstituicaoTributaria>().Sum(x => x.ValorIcmsCobradoAnteriormenteFundoCombatePobreza); } }
        public virtual decimal ValorTotalMonofasicoProprioInterno { get { return Itens.OfType<IItemDocumentoFiscalProduto>().Select(x => x.PercentualTributado).OfType<IPercentualMonofasico>().Sum(x => x.ValorIcmsProprioMonofasico); } }
        public virtual decimal ValorTotalMonofasicoRetidoInterno { get { return Itens.OfType<IItemDocumentoFiscalProduto>().Select(x => x.PercentualTributado).OfType<IPercentualMonofasicoRetido>().Sum(x => x.ValorParcelaIcmsRetido); } }
        public virtual decimal ValorTotalMonofasicoRetidoAnteriormenteInterno { get { return Itens.OfType<IItemDocumentoFiscalProduto>().Select(x => x.PercentualTributado).OfType<IPercentualMonofasicoRetidoAnteriormente>().Sum(x => x.ValorParcelaIcmsRetidoAnteriormente); } }
        /// <summary>
        /// An item's percentual counts in every total whose interface it implements, so one item
        /// can add to several of these quantity sums.
        /// </summary>
        public virtual decimal ValorTotalQuantidadeTributadaMonofasico { get { return Itens.OfType<IItemDocumentoFiscalProduto>().Select(x => x.PercentualTributado).OfType<IPercentualMonofasico>().Sum(x => x.QuantidadeTributadaMonofasico); } }
        public virtual decimal ValorTotalQuantidadeTributadaMonofasicoRetidoAnteriormente { get { return Itens.OfType<IItemDocumentoFiscalProduto>().Select(x => x.PercentualTributado).OfType<IPercentualMonofasicoRetidoAnteriormente>().Sum(x => x.QuantidadeTributadaMonofasico); } }
        public virtual decimal ValorTotalQuantidadeTributadaMonofasicoRetido { get { return Itens.OfType<IItemDocumentoFiscalProduto>().Select(x => x.PercentualTributado).OfType<IPercentualMonofasicoRetido>().Sum(x => x.QuantidadeTributadaMonofasico); } }

        public virtual string ObservacaoCalculo { get { return YYMeEufqsvU; } private set { YYMeEufqsvU = value; } }
        public virtual string ObservacaoInteresseFisco { get { return C5weEgXWaml; } protected set { C5weEgXWaml = value; } }
        public virtual MongoDB.Bson.ObjectId SequenciaMovimentacaoReferencia { get { return H1yeES5ubjo; } protected set { H1yeES5ubjo = value; } }
        public virtual string ObservacaoIpiDevolvido { get { return KyAeEZatykK; } protected set { KyAeEZatykK = value; } }
        public virtual IntermediadorTransacao IntermediadorTransacao { get { return FNDeE4WW10Z; } protected set { FNDeE4WW10Z = value; } }

        /// <summary>
        /// Read-only and derived: setting or clearing IntermediadorTransacao switches this value
        /// with no separate field to keep in step.
        /// </summary>
        public virtual IndicadorIntermediador IndicadorIntermediadorTransacao
        {
            get
            {
                if (IntermediadorTransacao != null)
                {
                    return IndicadorIntermediador.OperacaoComIntermediador;
                }
                return IndicadorIntermediador.OperacaoSemIntermediador;
            }
        }

        public virtual void GerarChaveAcesso(int tipoEmissao)
        {
            // An existing key is kept when it already carries this emission type, when the
            // document is in contingency, or when any history entry has IdHistoricoZenrizo 0.
            if (!ChaveAcesso.IsEmptyOrNull())
            {
                // The character at offset 34 is read as the emission type. With two-digit state
                // and model codes, the key built below puts tipoEmissao there: 2+4+14+2+3+9 = 34.
                var tipoEmissaoChave = ChaveAcesso.SubstringSafe(34, 1, true).ToInt();

                if (tipoEmissaoChave.Equals(tipoEmissao))
                {
                    return;
                }

                if (Situacao is Contingencia)
                {
                    return;
                }

                if (Historicos.Any(x => x.IdHistoricoZenrizo == 0))
                {
                    return;
                }
            }

            // Taken from the DataLancamento ticks, so regenerating for the same launch date yields
            // the same numeric code rather than a random one.
            var codigoNumerico = DataLancamento.Ticks.ToString().Right(8);

            // Fixed-width fields keep the digit positions stable. For example, Serie "1" becomes
            // "001", Numero 123 becomes "000000123", and the masked CNPJ is stripped and
            // left-padded to 14 digits. The company is read through EmpresaHistorico to get its
            // Cnpj.
            var chaveSemDigito = string.Concat(Empresa.Endereco.Municipio.Estado.Codigo, DataLancamento.ToString("yyMM"), HelperObject.To<EmpresaHistorico>(Empresa).Cnpj.ClearMask().PadLeft(14, '0'), Modelo.Codigo, Serie.ToInt().ToString("000"), Numero.ToString("000000000"), tipoEmissao, codigoNumerico);

            // The check digit is computed over the whole key without it and appended as the last
            // character.
            ChaveAcesso = string.Concat(chaveSemDigito, chaveSemDigito.ModuleEleven());

            // Only the first generated key is kept as the original. A later regeneration, for
            // example with another emission type, changes ChaveAcesso but not ChaveAcessoOriginal.
            if (string.IsNullOrWhiteSpace(ChaveAcessoOriginal))
            {
                ChaveAcessoOriginal = ChaveAcesso;
            }

            CodigoBarras = ChaveAcesso;
        }

        /// <summary>
        /// Stores the given key as is, even when it is null or blank. ChaveAcessoOriginal is never
        /// touched here.
        /// </summary>
        public virtual void SetarChaveAcesso(string chaveAcesso)
        {
            ChaveAcesso = chaveAcesso;

            // A blank key leaves CodigoBarras holding whatever it held before, so the two can then
            // differ.
            if (string.IsNullOrWhiteSpace(ChaveAcesso))
            {
                return;
            }

            CodigoBarras = ChaveAcesso;
        }
    }
}
