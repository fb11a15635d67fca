/*
 * Holds the settings of one accounting-export configuration, a subclass of ArquivoContabilidade
 * whose type code is 2. Its properties have protected setters, so outside code can read them but
 * only this class or a subclass can assign them. The parameterless constructor gives every
 * property a starting value.
 */
using MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.FortesFiscal.Types;
using MelriRa.Infrastructure.Crosscutting.Enum;
using System;

// ReSharper disable once CheckNamespace
namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.ArquivosContabilidade
{
    public class FortesFiscal : ArquivoContabilidade
    {
        public virtual string Observacao { get; protected set; }
        public virtual string CodigoEstabelecimento { get; protected set; }
        public virtual string NomeEmpresa { get; protected set; }
        public virtual bool EstabelecimentoContribuinteIpi { get; protected set; }
        public virtual bool CalculaFecop { get; protected set; }
        public virtual string NumeroAIDF { get; protected set; }
        public virtual RegimeTributacaoArquivoFortesFiscal RegimeTributario { get; protected set; }
        public virtual DateTime DataInventario { get; protected set; }
        public virtual ValorEscriturarInventario ValorEscriturarInventario { get; protected set; }
        public virtual bool GerarRegistroIiv { get; protected set; }
        public virtual MotivoInventario MotivoInventario { get; protected set; }
        public virtual TipoArquivoFortes TipoArquivo { get; protected set; }
        public virtual bool RegimeAliquotasEspecificas { get; protected set; }
        public virtual GerarRegistroOutrosValoresEFormasPagamento GerarRegistroOutrosValoresEFormasPagamento { get; protected set; }
        public virtual bool GerarSomenteMovimentacoesCompoeTotalFinanceiro { get; protected set; }
        /// <summary>
        /// Fixed for the type rather than stored, so every instance reports 2 whatever its other
        /// values.
        /// </summary>
        public override int Codigo => 2;

        public FortesFiscal()
        {
            // Called before any of the defaults below is assigned.
            RegraValidacaoTamanhoCampos();

            #region Valor Default
            // Strings start empty rather than null. Three flags (EstabelecimentoContribuinteIpi,
            // GerarRegistroIiv, GerarSomenteMovimentacoesCompoeTotalFinanceiro) start true and the
            // other two start false.
            Observacao = string.Empty;
            CodigoEstabelecimento = string.Empty;
            NomeEmpresa = string.Empty;
            EstabelecimentoContribuinteIpi = true;
            CalculaFecop = false;
            NumeroAIDF = string.Empty;
            // For an enum, default(...) is the value 0, whether or not a named member has that
            // value.
            RegimeTributario = default(RegimeTributacaoArquivoFortesFiscal);
            // Read from the local clock at construction, so two objects built at different moments
            // get different inventory dates.
            DataInventario = DateTime.Now;
            ValorEscriturarInventario = default(ValorEscriturarInventario);
            GerarRegistroIiv = true;
            MotivoInventario = default(MotivoInventario);
            TipoArquivo = default(TipoArquivoFortes);
            RegimeAliquotasEspecificas = false;
            GerarRegistroOutrosValoresEFormasPagamento = default(GerarRegistroOutrosValoresEFormasPagamento);
            GerarSomenteMovimentacoesCompoeTotalFinanceiro = true;
            #endregion Valor Default
        }
    }
}
