/*
 * Builds PropriedadeRural instances fluently: each Setar or Adicionar call records a value on the
 * factory and returns it. Criar passes everything collected, together with Ativo, Versao and Id
 * from the base factory, to the PropriedadeRural constructor. Unlike the scalar fields, which are
 * replaced on each call, the Terceiro list accumulates. No value is validated here.
 */
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Enderecos;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.LivroCaixaDigitalProdutorRural.Types;
using MongoDB.Bson;
using System.Collections.Generic;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.PropriedadesRurais
{
    public class PropriedadeRuralFactory : FactoryEntityBase<PropriedadeRuralFactory>
    {
        ObjectId _empresaReferencia;
        string _codigo;
        string _nome;
        /// <summary>
        /// Created once in the constructor and never reassigned, so it is not null when Criar reads
        /// it, even if AdicionarTerceiros was never called.
        /// </summary>
        readonly List<Terceiro> _terceiros;
        string _cafir;
        string _caepf;
        string _inscricaoEstadual;

        Endereco _endereco;
        TipoExploracao _tipoExploracao;
        decimal _participacao;


        #region Contrutores
        public PropriedadeRuralFactory() : base()
        {
            _terceiros = new List<Terceiro>();
        }
        #endregion




        public virtual PropriedadeRuralFactory SetarEmpresaReferencia(string empresaReferencia)
        {
            // The reference arrives as a string and goes through HelperObjectId.TryParseReferencia
            // before being stored as an ObjectId.
            _empresaReferencia = HelperObjectId.TryParseReferencia(empresaReferencia);
            return this;
        }

        public virtual PropriedadeRuralFactory SetarCodigo(string codigo)
        {
            _codigo = codigo;
            return this;
        }

        public virtual PropriedadeRuralFactory SetarCafir(string cafir)
        {
            _cafir = cafir;
            return this;
        }

        public virtual PropriedadeRuralFactory SetarCaepf(string caepf)
        {
            _caepf = caepf;
            return this;
        }

        public virtual PropriedadeRuralFactory SetarInscricaoEstadual(string inscricaoEstadual)
        {
            _inscricaoEstadual = inscricaoEstadual;
            return this;
        }

        public virtual PropriedadeRuralFactory SetarNome(string nome)
        {
            _nome = nome;
            return this;
        }


        public virtual PropriedadeRuralFactory SetarEndereco(Endereco endereco)
        {
            _endereco = endereco;
            return this;
        }

        public virtual PropriedadeRuralFactory SetarTipoExploracao(TipoExploracao tipoExploracao)
        {
            _tipoExploracao = tipoExploracao;
            return this;
        }

        public virtual PropriedadeRuralFactory SetarParticipacao(decimal participacao)
        {
            _participacao = participacao;
            return this;
        }

        /// <summary>
        /// A null argument is ignored; otherwise the items are appended, so two calls with two
        /// items each leave four entries, duplicates included.
        /// </summary>
        public virtual PropriedadeRuralFactory AdicionarTerceiros(IEnumerable<Terceiro> terceiros)
        {
            if (terceiros.IsNull()) return this;
            _terceiros.AddRange(terceiros);
            return this;
        }




        /// <summary>
        /// Argument order must match the constructor: _cafir, _caepf and _inscricaoEstadual come
        /// before _nome. Since all four are strings, a swap would still compile and store values in
        /// the wrong properties.
        /// </summary>
        public virtual PropriedadeRural Criar()
        {
            return new PropriedadeRural(
               _empresaReferencia, _codigo, _cafir, _caepf, _inscricaoEstadual, _nome,
               _endereco, _tipoExploracao, _participacao, _terceiros, this.Ativo, this.Versao, this.Id);
        }
    }
}
