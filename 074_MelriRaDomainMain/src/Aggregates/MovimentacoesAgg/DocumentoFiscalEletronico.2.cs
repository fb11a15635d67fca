/*
 * Extends the abstract electronic fiscal document with fields read from the access key, tax totals
 * computed on demand from Itens, and rules that decide whether an operation is interstate. The
 * totals pick items by interface type (product, import item, tax treatment carrying a given rate)
 * and count missing amounts as zero. IsInterestadual feeds IndicadorLocalDestinoOperacao, which
 * then falls back to comparing UFs and item operations. The private helpers append text through
 * InsertOutroDetalhamento, each after a guard on matching items or a nonzero percentage. The
 * monophasic summary uses ObterQuantidadeTributada as its base.
 */
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesEstadual;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesEstadual.Percentuais.Interfaces;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.DocumentosFiscaisReferenciados;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.IndicadoresLocalDestinoOperacao;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.IndicadoresPresencaConsumidor;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Itens;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.OrientacoesDanfe;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Saidas;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Model.IndicadoresOperacaoConsumidorFinal;
using System;
using System.Collections.Generic;
using System.Linq;


namespace MelriRa.Domain.Main.Aggregates.MovimentacoesAgg
{
    public abstract partial class DocumentoFiscalEletronico : NotaFiscal, IDocumentoFiscalEletronico, IMovimentacaoIndicadorOperacaoConsumidorFinal, IMovimentacaoIndicadorPresencaComprador
    {
        public virtual string Md5 { get; protected set; }
        /// <summary>
        /// CodigoNotaFiscal and DigitoVerificador are cut from this key, so it must hold at least
        /// 44 characters when set.
        /// </summary>
        public virtual string ChaveAcesso { get; protected set; }
        public virtual IEnumerable<ItemPagamento> ItensPagamentos { get; protected set; }
        public virtual Decimal Troco { get; protected set; }
        public virtual String PrimeiraChaveAcesso { get; protected set; }

        /// <summary>
        /// Characters at indexes 35 to 42 of the key; a non-null key shorter than 43 characters
        /// makes Substring throw.
        /// </summary>
        public virtual String CodigoNotaFiscal
        {
            get
            {
                //CNF com 8 caracters da Chave
                if (ChaveAcesso.IsNull())
                    return String.Empty;
                else
                    return ChaveAcesso.Substring(35, 8);
            }
        }

        /// <summary>
        /// Character at index 43, the one after the CNF; the key needs at least 44 characters.
        /// </summary>
        public virtual String DigitoVerificador
        {
            get
            {
                //DV com 1 caracter da Chave
                if (ChaveAcesso.IsNull())
                    return String.Empty;
                else
                    return ChaveAcesso.Substring(43, 1);
            }
        }
        public virtual OrientacaoDanfe OrientacaoDanfe { get; protected set; }
        public virtual IndicadorPresencaComprador IndicadorPresencaComprador { get; protected set; }
        public virtual String IeSubstitutoTributario { get; protected set; }

        public virtual IEnumerable<String> ListaCpfCnpjAutorizacaoObterXmlDaNfe { get; protected set; }

        public virtual IEnumerable<IDocumentoFiscalReferenciado> DocumentosFiscaisReferenciados { get; protected set; }

        public virtual Infrastructure.Crosscutting.Model.IndicadoresOperacaoConsumidorFinal.IndicadorOperacaoConsumidorFinal IndicadorOperacaoConsumidorFinal { get; protected set; }

        /// <summary>
        /// Returns zero unless the sale is to a final consumer, and skips items with no NCM. It
        /// adds up each remaining NCM's AliquotaTotalImpostos once per item.
        /// </summary>
        public override decimal TotalAproximadoImpostos
        {
            get
            {
                if (!IsVendaConsumidorFinal)
                    return 0M;

                return Itens.Where(x => x.ProdutoServico?.Ncm != null).Select(x => x.ProdutoServico.Ncm).Sum(x => x.AliquotaTotalImpostos);
            }
        }

        /// <summary>
        /// Only items that implement the import interface count, and a null import tax value adds
        /// zero.
        /// </summary>
        public virtual decimal TotalImpostoImportacao => this.Itens.OfType<IItemDocumentoFiscalProdutoImportacao>().Sum(x => x.ImpostoImportacaoValor ?? 0);


        public virtual decimal TotalIpiDevolvido
        {
            get
            {
                // Any purpose other than the one with Id 4 yields zero, and that one defers to the
                // base total.
                if (FinalidadeEmissao.Id != 4)
                    return 0M;

                return base.TotalIpiDevolvido;
            }
        }

        /// <summary>
        /// Adds the fund rate values of the product items whose tax treatment implements
        /// IPercentualFundoCombatePobreza; null values add zero.
        /// </summary>
        public virtual decimal TotalFundoCombatePobrezaUfDestinatario => Itens.OfType<IItemDocumentoFiscalProduto>().Select(x => x.TributacaoEstadual).OfType<IPercentualFundoCombatePobreza>().Sum(x => x.AliquotaValor ?? 0);

        public virtual bool IsInterestadual
        {
            get
            {
                // An in-person sale to a final consumer is never interstate, whatever the
                // addresses say.
                if (IndicadorPresencaComprador.Is<OperacaoPresencial>() && IndicadorOperacaoConsumidorFinal.Is<ConsumidorFinal>())
                    return false;

                if (EmitenteFisico.EnderecoPrincipalCidade.Estado.IsNull())
                    return false;

                var codigoUfOrigem = EmitenteFisico.EnderecoPrincipalCidade.Estado.CodigoIbge;
                // A destination with no state falls back to the origin code, so it counts as
                // internal. Origin 35 and destination 33 give true.
                var codigoUfDestino = DestinatarioFisico.EnderecoPrincipalCidade?.Estado?.CodigoIbge ?? codigoUfOrigem;
                return codigoUfOrigem != codigoUfDestino;
            }
        }

        public virtual IndicadorLocalDestinoOperacao IndicadorLocalDestinoOperacao
        {
            get
            {
                // The checks run in order: interstate first, then matching UFs, then the case
                // where every item has operation Id 7.
                if (IsInterestadual)
                    return new OperacaoInterestadual();

                if (DestinatarioFisico.EnderecoPrincipalCidade.Uf == EmitenteFisico.EnderecoPrincipalCidade.Uf)
                    return new OperacaoInterna();

                if (this.Itens.OfType<IItemDocumentoFiscal>().All(x => x.Operacao.Id == 7))
                    return new OperacaoInterestadual();

                return new OperacaoInterna();
            }
        }

        /// <summary>
        /// Adds up quantities converted to the taxable unit. Quantity 10 with factor 0.5 adds 5,
        /// and with factor 0 or no product it adds 10. A null item adds 0, and an empty list
        /// returns 0.
        /// </summary>
        public virtual decimal ObterQuantidadeTributada(IEnumerable<IItemDocumentoFiscalProduto> itens)
        {
            var total = 0M;

            foreach (var i in itens)
            {
                var quantidade = i?.Quantidade ?? 0;
                var fatorUnidadeMedidaTributavel = i?.ProdutoServico?.FatorUnidadeMedidaTributavel ?? 0;
                var subtotal = fatorUnidadeMedidaTributavel > 0 ? quantidade * fatorUnidadeMedidaTributavel : quantidade;
                total += subtotal;
            }

            return total;
        }

        private void TratarOutrasInformacoesComplementaresInterContribuinte()
        {
            // The query is lazy, so each later Any, Sum and loop runs this filter again over
            // Itens.
            var itens = Itens.OfType<IItemDocumentoFiscalProduto>().Where(
                v => (v.Emitente as EmitenteFisico)?.TipoConcentrador?.Tipo == "ZenriZoDesktop");
            if (!itens.Any())
                return;

            var quantidadeTributada = ObterQuantidadeTributada(itens);
            var valorIcmsMonofasicoProprio = itens.Select(x => x.TributacaoEstadual).OfType<IPercentualMonofasicoRetido>().Sum(x => x.AliquotaQuantidadeValor ?? 0);
            var valorIcmsMonofasicoRetido = itens.Select(x => x.TributacaoEstadual).OfType<IPercentualMonofasicoRetido>().Sum(x => x.RetencaoDiferencaValor ?? 0);
            // Divides each summed amount by the total taxable quantity: 30 over 12 kg gives 2.5. A
            // zero quantity makes decimal division throw.
            var aliquotaPropria = valorIcmsMonofasicoProprio / quantidadeTributada;
            var aliquotaRetida = valorIcmsMonofasicoRetido / quantidadeTributada;

            InsertOutroDetalhamento($"ICMS monofásico próprio: BC {quantidadeTributada.ToString("n4")} kg; Alíquota: {Math.Round(aliquotaPropria, 4)}; ICMS mono: {valorIcmsMonofasicoProprio:c2}; " +
                $"ICMS monofásico sujeito a retenção: BC {quantidadeTributada.ToString("n4")} kg; Alíquota: {Math.Round(aliquotaRetida, 4)}; ICMS mono: {valorIcmsMonofasicoRetido:c2};");
        }

        private void InserirIcmsProdutoAgricola()
        {
            // Adds the deferred note once if at least one product item's tax treatment implements
            // IPercentualMonofasicoDiferido.
            if (!Itens.OfType<IItemDocumentoFiscalProduto>().Where(x => x.TributacaoEstadual is IPercentualMonofasicoDiferido).Any())
                return;

            InsertOutroDetalhamento("ICMS monofásico sobre combustíveis diferido conforme Convênio ICMS 199/2022;");
        }

        private void InserirIcmsProdutoReciclagem()
        {
            // Adds the same kind of note for treatments that implement
            // IPercentualMonofasicoRetidoAnteriormente.
            if (!Itens.OfType<IItemDocumentoFiscalProduto>().Where(x => x.TributacaoEstadual is IPercentualMonofasicoRetidoAnteriormente).Any())
                return;

            InsertOutroDetalhamento("ICMS monofásico sobre combustíveis cobrado anteriormente conforme Convênio ICMS 199/2022;");
        }

        private void InserirIrProdutoRetidoPisCofinsVendaDiretomenteProdutorRural()
        {
            // The recipient's missing or zero withholding percentage skips the note.
            var percentual = DestinatarioFisico.RetencaoImpostoRenda?.Percentual ?? 0M;
            if (percentual == 0M)
                return;

            // Base 1000 at 1.5 percent gives 15. ObterBasePisCofins is called again when the text
            // is built, so both calls must return the same base.
            var total = ObterBasePisCofins() * (percentual / 100);
            if (total == 0M)
                return;

            InsertOutroDetalhamento($"Retenção de IR conforme IN 1.234/2012, BC {ObterBasePisCofins():c2} x {percentual:n2}% = {total:c2}.");
        }

    }
}
