/*
 * Collects the fields of a referenced fiscal document through chained Setar calls, each of which
 * stores one value and returns the same builder. Criar then picks one of four
 * IDocumentoFiscalReferenciado types based on which fields hold values. Fields that were never set
 * keep their defaults (null, zero, false, default date), and those defaults steer the choice in
 * Criar. State persists after Criar, so reusing one builder for a second document carries over
 * every earlier value.
 */
using System;
using System.Runtime.CompilerServices;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.UFs;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.ModelosDocumentoFiscal;

namespace MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.DocumentosFiscaisReferenciados
{
    public class DocumentoFiscalReferenciadoFactory
    {
        private string _chaveAcesso;
        /// <summary>
        /// Read only when Criar builds a NotaFiscalProdutorRuralReferenciada.
        /// </summary>
        private string _chaveAcessoCte;
        private string _cnpj;
        private string _cpf;
        private DateTime _dataEmissao;
        private string _ie;
        private ModeloDocumentoFiscal _modelo;
        private string _numero;
        private int _numeroCoo;
        private int _numeroEcf;
        private string _serie;
        private UF _uf;
        private string _numeroFabricacao;
        /// <summary>
        /// Passed on only to the rural producer note, and zero when never set.
        /// </summary>
        private decimal _percentualFunrural;
        /// <summary>
        /// Used only when Criar falls through to ChaveAcessoReferenciada.
        /// </summary>
        private bool _chaveAcessoSigilosa;

        /// <summary>
        /// The setters do no validation; the length and range checks live in the constructors that
        /// Criar calls.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        public virtual DocumentoFiscalReferenciadoFactory SetarChaveAcesso(string chaveAcesso)
        {
            _chaveAcesso = chaveAcesso;
            return this;
        }

        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        public virtual DocumentoFiscalReferenciadoFactory SetarChaveAcessoSigilosa(bool chaveAcessoSigilosa)
        {
            _chaveAcessoSigilosa = chaveAcessoSigilosa;
            return this;
        }

        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        public virtual DocumentoFiscalReferenciadoFactory SetarNumeroEcf(int numeroEcf)
        {
            _numeroEcf = numeroEcf;
            return this;
        }

        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        public virtual DocumentoFiscalReferenciadoFactory SetarModelo(ModeloDocumentoFiscal modelo)
        {
            _modelo = modelo;
            return this;
        }

        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        public virtual DocumentoFiscalReferenciadoFactory SetarNumeroCoo(int numeroCoo)
        {
            _numeroCoo = numeroCoo;
            return this;
        }

        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        public virtual DocumentoFiscalReferenciadoFactory SetarUf(UF uf)
        {
            _uf = uf;
            return this;
        }

        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        public virtual DocumentoFiscalReferenciadoFactory SetarDataEmissao(DateTime dataEmissao)
        {
            _dataEmissao = dataEmissao;
            return this;
        }

        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        public virtual DocumentoFiscalReferenciadoFactory SetarCnpj(string cnpj)
        {
            _cnpj = cnpj;
            return this;
        }

        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        public virtual DocumentoFiscalReferenciadoFactory SetarCpf(string cpf)
        {
            _cpf = cpf;
            return this;
        }

        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        public virtual DocumentoFiscalReferenciadoFactory SetarSerie(string serie)
        {
            _serie = serie;
            return this;
        }

        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        public virtual DocumentoFiscalReferenciadoFactory SetarNumero(string numero)
        {
            _numero = numero;
            return this;
        }

        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        public virtual DocumentoFiscalReferenciadoFactory SetarIe(string ie)
        {
            _ie = ie;
            return this;
        }

        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        public virtual DocumentoFiscalReferenciadoFactory SetarChaveAcessoCte(string chaveAcessoCte)
        {
            _chaveAcessoCte = chaveAcessoCte;
            return this;
        }

        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        public virtual DocumentoFiscalReferenciadoFactory SetarNumeroFabricacao(string numeroFabricacao)
        {
            _numeroFabricacao = numeroFabricacao;
            return this;
        }

        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        public virtual DocumentoFiscalReferenciadoFactory SetarPercentualFunrural(decimal percentualFunrural)
        {
            _percentualFunrural = percentualFunrural;
            return this;
        }

        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        public virtual IDocumentoFiscalReferenciado Criar()
        {
            // Order matters: a positive ECF number beats every other field. A builder holding ECF
            // 5 plus a CPF and a CNPJ still yields a CupomFiscalReferenciado.
            if (_numeroEcf > 0)
                return new CupomFiscalReferenciado(_numeroEcf, _numeroCoo, _numeroFabricacao, _dataEmissao);
            // Needs both a non-empty CPF and a model. A CPF without a model falls through to the
            // CNPJ test below.
            if (!string.IsNullOrEmpty(_cpf) && HelperObject.IsNotNull(_modelo))
                return new NotaFiscalProdutorRuralReferenciada(_uf, _dataEmissao, _cnpj, _serie, _numero, _cpf, _ie, _modelo, _chaveAcessoCte, _percentualFunrural);
            // A null, empty or whitespace CNPJ means a key-only reference. If no key was set, null
            // reaches the constructor's 44-length check.
            if (string.IsNullOrWhiteSpace(_cnpj))
                return new ChaveAcessoReferenciada(_chaveAcesso, _chaveAcessoSigilosa);
            // Reached only when the ECF number is at most zero, there is no CPF-and-model pair and
            // the CNPJ is not blank. Any key, IE, model or _chaveAcessoCte that was set is dropped
            // here.
            return new NotaFiscalReferenciada(_uf, _dataEmissao, _cnpj, _serie, _numero);
        }
    }
}
