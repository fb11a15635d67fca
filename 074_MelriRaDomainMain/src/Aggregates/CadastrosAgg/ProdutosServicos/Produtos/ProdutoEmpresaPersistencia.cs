/*
 * Holds a company-specific product in its stored form, with related records kept as ids and fiscal
 * codes as plain fields. Criar turns it into a ProdutoEmpresa by matching those ids against
 * collections passed in by the caller, and the Preencher methods fill navigation properties on
 * this same instance in the same way. Setters each change one field; only the tax-substitution
 * code setter also recomputes Hash.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MongoDB.Bson;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Localizacoes;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Estoques;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Precos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ChavesPaf;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Impressoras;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesEstadual;
using MelriRa.Infrastructure.Crosscutting.Attribute;
using MelriRa.Infrastructure.Crosscutting.Model.ReferenciasPrecoEtiqueta;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Produtos
{
    public class ProdutoEmpresaPersistencia : ProdutoServicoEmpresa
    {
        public virtual ObjectId TributacaoEstadualReferencia { get; protected set; }

        public virtual ObjectId TributacaoIsReferencia { get; protected set; }
        /// <summary>
        /// Stored as an id and resolved to an Estoque only inside Criar; the attribute names the
        /// index this field is registered under.
        /// </summary>
        [IndexAttribute("EstoqueReferencia")]
        public virtual ObjectId EstoqueReferencia { get; protected set; }

        public virtual Localizacao Localizacao { get; protected set; }

        public virtual string NumeroFichaConteudoImportacao { get; protected set; }

        public virtual ReferenciaPrecoEtiqueta ReferenciaPrecoEtiqueta { get; protected set; }

        public virtual string CodigoEspecificadorSubstituicaoTributaria { get; protected set; }

        public virtual string CodigoBeneficioFiscalUf { get; protected set; }

        public virtual bool SistematicaAtacadista { get; protected set; }

        public virtual string CodigoInformacaoAdicionalUf { get; protected set; }

        public virtual string CodigoItemIndiceParticipacaoMunicipio { get; protected set; }

        public virtual string CodigoBeneficioFiscalCreditoPresumido { get; protected set; }

        public virtual string VasilhameReferencia { get; protected set; }

        public virtual decimal PercentualCreditoPresumido { get; protected set; }

        public virtual decimal Tara { get; protected set; }

        public virtual ObjectId AjusteEInformacaoValorProvenienteDocumentoFiscalReferencia { get; protected set; }

        /// <summary>
        /// Each referenced id is matched with FirstOrDefault against the given collection, so an id
        /// missing from estoques or produtosServicos passes null to the constructor rather than
        /// failing. The matched price gets idTabelaPreco through SetarTabelaPreco before it is
        /// passed on. Arguments not declared here come from ProdutoServicoEmpresa.
        /// </summary>
        public override ProdutoServicoEmpresa Criar(IEnumerable<Estoque> estoques, IEnumerable<Preco> precos, IEnumerable<ProdutoServico> produtosServicos, string idTabelaPreco = null)
        {
            return new ProdutoEmpresa(TributacaoEstadualReferencia, TributacaoIbsCbsReferencia, TributacaoIsReferencia,
                estoques.FirstOrDefault(a => a.Id == EstoqueReferencia) ,
                Localizacao, NumeroFichaConteudoImportacao, ReferenciaPrecoEtiqueta,
                produtosServicos.FirstOrDefault(a => a.Id == ProdutoServicoReferencia), EmpresaReferencia, NcmNbs,
                precos.FirstOrDefault(a => a.Id == PrecoReferencia).SetarTabelaPreco(idTabelaPreco),
                TributacaoFederalReferencia, Tara,
                DataUltimaAlteracaoTributacaoEstadual, DataUltimaAlteracaoTributacaoIbsCbs, DataUltimaAlteracaoTributacaoIs, DisponivelApp,
                AjusteEInformacaoValorProvenienteDocumentoFiscalReferencia, CalculoPrecoCustoReferencia, CalculoPrecoVendaReferencia, MargemLucroAplicada,
                ImpressoraReferencia, CondicaoEspecial, LimiteDesconto, PercentualComissao, CodigoEspecificadorSubstituicaoTributaria, CodigoBeneficioFiscalUf, SistematicaAtacadista,
                CodigoInformacaoAdicionalUf, CodigoItemIndiceParticipacaoMunicipio, CodigoBeneficioFiscalCreditoPresumido,
                PercentualCreditoPresumido, VasilhameReferencia, Vendavel, Versao, Id);
        }

        public virtual TributacaoEstadual TributacaoEstadual { get; protected set; }
        public virtual DateTime DataUltimaAlteracaoTributacaoEstadual { get; protected set; }

        public virtual MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesReformaTributaria.TributacaoIs TributacaoIs { get; protected set; }
        public virtual DateTime DataUltimaAlteracaoTributacaoIs { get; protected set; }

        /// <summary>
        /// Follows the ShouldSerialize naming convention and returns false, so serializers that
        /// honor it leave out the resolved TributacaoEstadual; the stored id and date stay in the
        /// output.
        /// </summary>
        public virtual bool ShouldSerializeTributacaoEstadual() => false;

        /// <summary>
        /// Sets the navigation property to the entry whose Id equals TributacaoEstadualReferencia,
        /// or null if none matches, and returns this so calls can be chained.
        /// </summary>
        public override ProdutoServicoEmpresa PreencherTributacaoEstadual(IEnumerable<TributacaoEstadual> tributacoesEstadual)
        {
            TributacaoEstadual = tributacoesEstadual.FirstOrDefault(a => a.Id == TributacaoEstadualReferencia);

            return this;
        }

        /// <summary>
        /// Same lookup as the state tax fill-in, keyed on TributacaoIsReferencia; no match leaves
        /// TributacaoIs null.
        /// </summary>
        public override ProdutoServicoEmpresa PreencherTributacaoIs(IEnumerable<MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesReformaTributaria.TributacaoIs> tributacoesIs)
        {
            TributacaoIs = tributacoesIs.FirstOrDefault(a => a.Id == TributacaoIsReferencia);

            return this;
        }

        /// <summary>
        /// Resolves the inherited ImpressoraReferencia into Impressora, null when the list has no
        /// such id, and returns this for chaining.
        /// </summary>
        public override ProdutoServicoEmpresa PreencherImpressora(IEnumerable<Impressora> impressoras)
        {
            Impressora = impressoras.FirstOrDefault(a => a.Id == ImpressoraReferencia);

            return this;
        }

        public virtual void AtualizarCodigoEspecificadorSubstituicaoTributaria(string codigoEspecificadorSubstituicaoTributaria)
        {
            // Assigned before the hash is rebuilt from this object, so the new Hash covers the new
            // code; swapping the two lines would leave a hash of the old value.
            CodigoEspecificadorSubstituicaoTributaria = codigoEspecificadorSubstituicaoTributaria;
            Hash = new ChavePaf<ProdutoServicoEmpresa, ChavePafProdutoEmpresaLayout>(this).Hash;
        }

        public virtual void AtualizarCodigoBeneficioFiscalUf(string codigoBeneficioFiscalUf)
        {
            CodigoBeneficioFiscalUf = codigoBeneficioFiscalUf;
        }

        public virtual void AtualizarSistematicaAtacadista(bool sistematicaAtacadista)
        {
            SistematicaAtacadista = sistematicaAtacadista;
        }

        public virtual void AtualizarCodigoInformacaoAdicional(string codigoInformacaoAdicional)
        {
            CodigoInformacaoAdicionalUf = codigoInformacaoAdicional;
        }

        public virtual void AtualizarCodigoItemIndiceParticipacaoMunicipio(string codigoItemIndiceParticipacaoMunicipio)
        {
            CodigoItemIndiceParticipacaoMunicipio = codigoItemIndiceParticipacaoMunicipio;
        }

        public virtual void AtualizarCodigoBeneficioPresumido(string codigoBeneficioPresumido)
        {
            CodigoBeneficioFiscalCreditoPresumido = codigoBeneficioPresumido;
        }

        public virtual void AtualizarPercentualCreditoPresumido(decimal percentualPresumido)
        {
            PercentualCreditoPresumido = percentualPresumido;
        }

        public virtual void AtualizarReferenciaPrecoEtiqueta(ReferenciaPrecoEtiqueta referenciaPrecoEtiqueta)
        {
            // Builds a new value that takes only Codigo from the argument and keeps the current
            // BaseCalculoReferenciaPrecoEtiqueta; any base on the argument is ignored.
            ReferenciaPrecoEtiqueta = ReferenciaPrecoEtiqueta.Criar(referenciaPrecoEtiqueta.Codigo, ReferenciaPrecoEtiqueta.BaseCalculoReferenciaPrecoEtiqueta);
        }

        /// <summary>
        /// Replaces only the base and keeps the current code. Example: code 5 with base 10, called
        /// with 12, becomes code 5 with base 12.
        /// </summary>
        public virtual void AtualizarBaseCalculoReferenciaPrecoEtiqueta(decimal baseCalculoReferenciaPrecoEtiqueta)
        {
            // With nothing set yet there is no code to keep, so code 1 is used: a call with 12
            // yields code 1 and base 12.
            if (ReferenciaPrecoEtiqueta == null) 
            { 
                ReferenciaPrecoEtiqueta = ReferenciaPrecoEtiqueta.Criar(1, baseCalculoReferenciaPrecoEtiqueta); 
                return; 
            }

            // A new instance is created instead of changing the existing one, so the code is read
            // from the current value and carried over.
            ReferenciaPrecoEtiqueta = ReferenciaPrecoEtiqueta.Criar(ReferenciaPrecoEtiqueta.Codigo, baseCalculoReferenciaPrecoEtiqueta);
        }
    }
}
